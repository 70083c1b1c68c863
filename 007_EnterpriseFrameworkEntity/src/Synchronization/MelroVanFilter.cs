/*
 * Evaluates a filter expression string against a BindableEntity, using a MelroVan variable
 * container and expression evaluator. Initialize registers the entity variable with a null value;
 * it is named "me" unless BindableEntityVariableName is changed. Validate places each entity in
 * that variable and computes the filter, so Initialize must run first and again after a rename.
 * Other registered variables and types stay in the shared container and are visible to every later
 * filter.
 */
namespace EnterpriseFramework.Entity.Synchronization
{
    using System;

    public class MelroVanFilter : IDataSourceFilter
    {
        private string _me = "me";
        private MelroVan.VariableContainer _vc;

        public MelroVanFilter()
        {
            this._vc = new MelroVan.VariableContainer();
        }

        public void ClearVariables()
        {
            this._vc.RemoveAll();
        }

        public void Initialize()
        {
            if (this._vc.Exists(this.BindableEntityVariableName))
            {
                this._vc.Remove(this.BindableEntityVariableName);
            }
            this._vc.RegisterVariable(this.BindableEntityVariableName, new MelroVan.VariableData(null, typeof(BindableEntity)));
        }

        public void RegisterType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            this._vc.RegisterVariable(type.Name, new MelroVan.VariableData(type, typeof(Type)));
        }

        /// <summary>
        /// The value's type must equal type exactly, so a subclass instance is rejected. A null
        /// value is accepted for any type.
        /// </summary>
        public void RegisterVariable(string variableName, object value, Type type)
        {
            if ((variableName == null) || (type == null))
            {
                throw new ArgumentException("variableName or type can not be null");
            }
            if ((value != null) && (value.GetType() != type))
            {
                throw new ArgumentException("value must be a type of " + type.FullName);
            }
            this._vc.RegisterVariable(variableName, new MelroVan.VariableData(value, type));
        }

        public bool Validate(BindableEntity obj, string filter)
        {
            this._vc.GetVariableData(this.BindableEntityVariableName).Value = obj;
            // The result is unboxed to bool, so a filter that does not produce a bool throws.
            return (bool) MelroVan.ExpEval.Default.Compute(this._vc, filter);
        }

        public string BindableEntityVariableName
        {
            get
            {
                return this._me;
            }
            set
            {
                this._me = value;
            }
        }
    }
}
