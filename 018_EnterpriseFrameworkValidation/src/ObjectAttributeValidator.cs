/*
 * Validates an object member by member. It lists public property and field names, skips names
 * registered as exceptions, and builds a value link and model source for each remaining member.
 * Members whose provider allows validation go through the shared ValidateCore. A member marked
 * with IncludeObjectGraphAttribute that holds a value has that value validated by this same
 * instance, so the exception names and the Validated event apply at every depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Validation.Modeler;
using EnterpriseFramework.Validation.Rules;
using System.Reflection;
using EnterpriseFramework.Validation.ValueLinks;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Validation
{
    public class ObjectAttributeValidator:ValidatorBase
    {
        private IList<string> _exceptions = new List<string>();
        private ReadOnlyCollection<string> _col;
        
        public ReadOnlyCollection<string> MemberExceptions
        {
            get
            {
                // Created once over the live list, so names added later through AddMemberException
                // also appear in it.
                if (_col == null) _col = new ReadOnlyCollection<string>(_exceptions);
                return _col;
            }
        }
        public void AddMemberException(string[] membersName)
        {
            // A null array adds nothing, and a name already present is skipped, so each name is
            // stored once.
            if (membersName == null) return;
            foreach (string name in membersName)
            { 
                if(_exceptions.Contains(name))continue;
                _exceptions.Add(name);
            }
        }
        public override bool Validate(object target)
        {
            string[] membersName  = creatMemberList(target);
            bool result = Validate(target, membersName);
            return result;
        }

        public bool Validate(object target,string[] members)
        { 
            bool rs = true;
            foreach (string name in members)
            {
                if (_exceptions.Contains(name)) continue;
                IMemberValueRetriever retriever = ValueLinkFactory.RetreiveMember(target, name, null, null);
                IModelSourceProvider modeler = ModelSourceFactory.CreateModelSourceByAttribute(target, retriever);
                if (modeler == null) throw new Exception(string.Format("IModelSourceProvider for the member named '{0}' can not be null", name));
                //不符合執行條件
                if (!modeler.CanBeValidated(retriever)) { continue; }

                // e is null when no root rule applies. Otherwise, for a marked member with a
                // value, the nested object is validated first and its result is ANDed with the
                // member's own. For example, a failing Customer.Name makes Order.Customer false,
                // and that makes Order false.
                ValidationEventArgs e = ValidateCore(target, modeler.GetModelSource(retriever), retriever);
                
                //e maybe null even CanBeValidated returned true.
                if (e != null && validObjectGraph(e, retriever)) e.ValidationResult = Validate(e.ValidatedValue) && e.ValidationResult != false;
                if (e!=null && e.ValidationResult == false) rs = false;
            }
            return rs;
        }

        private bool validObjectGraph(ValidationEventArgs e, IMemberValueRetriever retiever)
        {
            // The member is looked up again by name as a property or field. Recursion needs both
            // the attribute and a non-null value.
            MemberInfo member = MemberInfoUtil.Find(e.TargetObject, e.ValidatedMemberName, null);
            if (member.GetCustomAttributes(typeof(IncludeObjectGraphAttribute), true).Length > 0)
                return e.ValidatedValue != null;
            return false;
        }

        private string[] creatMemberList(object target)
        {
            List<string> list = new List<string>();
            // GetProperties and GetFields without flags return public instance and static members;
            // properties are listed before fields.
            PropertyInfo[] infos = target.GetType().GetProperties();
            foreach (PropertyInfo pi in infos) list.Add(pi.Name);
            FieldInfo[] fis = target.GetType().GetFields();
            foreach (FieldInfo fi in fis) list.Add(fi.Name);
            return list.ToArray();
        }
    }
}
