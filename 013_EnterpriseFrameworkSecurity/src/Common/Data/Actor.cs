/*
 * Base data type for the three kinds of actor (user, group and role), carrying the ID, names and
 * description that projection maps. The constructor fixes Type from the runtime subclass, and
 * Accept routes the actor to the validator overload for that subclass.
 */
using System;
using System.Web.Script.Serialization;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public abstract class Actor : IValidatableObject
    {
        /// <summary>
        /// This runs before any subclass constructor body, yet the is-checks already see the final
        /// runtime type, so a RoleHierarchy gets Role. Any other subclass makes construction throw.
        /// </summary>
        public Actor()
        {
            if (this is User)
                Type = ActorType.User;
            else if (this is Group)
                Type = ActorType.Group;
            else if (this is Role)
                Type = ActorType.Role;
            else
                throw new Exception("Invalid type of actor");
        }

        [ProjectionMap("ActorID")]
        public Guid ID { get; set; }

        [ProjectionMap][ScriptIgnore]
        public string Description { get; set; }

        /// <summary>
        /// for user inherited items, it maybe equals to handler and for other items
        /// identifies other unique representation 
        /// </summary>
        [ProjectionMap]
        public string QualifiedName { get; set; }


        [ProjectionMap]
        public string Name { get; set; }

        public ActorType Type { get; set; }


        public void Accept(IApplicationRepositoryValidator validator)
        {
            if (this is User)
                validator.Validate((User)this);
            else if (this is Group)
                validator.Validate((Group)this);
            else if (this is Role)
                validator.Validate((Role)this);
        }

        public override string ToString()
        {
            // With no ID and no QualifiedName the object's type name is returned; otherwise
            // QualifiedName "admin" gives "QualifiedName=admin; ID=<guid>".
            if (ID == Guid.Empty && QualifiedName == null)
                return base.ToString();
            return string.Format("QualifiedName={1}; ID={0}", ID, this.QualifiedName);
        }
    }
}
