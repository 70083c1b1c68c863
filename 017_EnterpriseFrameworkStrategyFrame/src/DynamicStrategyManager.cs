/*
 * Reads one named configuration section into a Hashtable when constructed and serves it through
 * two explicit interface views, LoadContext and CreationContext, both of which return this object.
 * When the enabled check is requested, the section must hold an 'enabled' value that parses as a
 * bool. Callers then pass an attribute name to CreationContext.Load, which checks the attribute
 * and remembers it so that Name and Value refer to it.
 */
using System;
using System.Collections;

namespace EnterpriseFramework.StrategyFramework
{
    public class DynamicStrategyManager : IStrategyCreationContext, IStrategyLoadContext
    {
        private const string AttributeEnabled = "enabled";        
        private Hashtable _hash;
        private string _loaded;
        private bool _findEnabled;
        private bool _enabled;
        private StrategyContext _loadContext;

        public ExceptionContext ExceptionContext { get; set; }

        public DynamicStrategyManager(bool foceFindEnabled, StrategyContext loadContext)
        {
            ExceptionContext = new ExceptionContext();
            _findEnabled = foceFindEnabled;
            _loadContext = loadContext;
            readConfig();
        }
        
        //from IStrategyLoadContext
        public IStrategyLoadContext LoadContext
        {
            get { return this; }
        }

        StrategyContext IStrategyLoadContext.StrategyContext
        {
            get { return _loadContext; }
        }

        bool IStrategyLoadContext.EnabledRequired
        {
            get { return _findEnabled; }
        }

        bool IStrategyLoadContext.Enabled
        {
            get { return _enabled; }
        }





        /// <summary>
        /// Runs from the constructor right after a fresh ExceptionContext is made, so Mode is Throw
        /// here and any failure leaves the constructor as an exception.
        /// </summary>
        private void readConfig()
        {
            try 
            {
                _hash = _loadContext.GetValueTable();
                if (_findEnabled)
                {
                    validate(AttributeEnabled);
                    string val = _hash[AttributeEnabled].ToString();
                    // bool.TryParse accepts only 'true' or 'false', ignoring case, so a value such
                    // as '1' or 'yes' is rejected.
                    if (!bool.TryParse(val, out _enabled))
                        throw new StrategyException(string.Format("'{0}' attribute has invalid value of '{1}'", AttributeEnabled, val));
                }
            }
            catch (Exception ex)
            {
                ExceptionContext.AddException(ex);
                if (ExceptionContext.Mode == ExceptionMode.Throw)
                    throw ex;
            }

        }

        string IStrategyCreationContext.Load(string attribute)
        {
            validate(attribute);
            _loaded = attribute;
            return CreationContext.Value;
        }

        private void validate(string attribute)
        {
            // An attribute counts as missing when it is absent or when its value's text is empty.
            if (!_hash.Contains(attribute) || string.IsNullOrEmpty(_hash[attribute].ToString()))
                throw createRequiredAttributeException(attribute);
        }

        private Exception createRequiredAttributeException(string attr)
        {
            return new StrategyException(string.Format("'{0}' attribute is required for element '{1}'", attr, _loadContext.StrategyName));
        }


        public IStrategyCreationContext CreationContext
        {
            get { return this; }
        }

        string IStrategyCreationContext.Name
        {
            get { return _loaded; }
        }

        string IStrategyCreationContext.Value
        {
            // Must follow Load: before it the key is null, which Hashtable rejects.
            get { return _hash[_loaded].ToString(); }
        }
    }
}
