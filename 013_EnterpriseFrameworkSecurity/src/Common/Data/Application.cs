/*
 * Application record whose ID, name, namespace, description and version are mapped by projection
 * and tracked for changes; DefaultScope has neither attribute. Accept hands the whole object to
 * the validator's Application overload.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Application : IValidatableObject
    {
        
        /// <summary>
        /// Maps to the ApplicationID column name rather than ID.
        /// </summary>
        [ProjectionMap("ApplicationID")]
        [PropertyChangeTrack]
        public int ID { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Name { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Namespace { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Description { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Version { get; set; }

        public Scope DefaultScope { get; set; }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            validator.Validate(this);
        }
    }
}
