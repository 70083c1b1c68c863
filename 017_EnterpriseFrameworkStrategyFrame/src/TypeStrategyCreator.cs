/*
 * Creates one instance of a type named in configuration and casts it to T. The name is resolved
 * through TypeResolver and the type is built with Activator.CreateInstance. Any failure is
 * recorded in ExceptionContext; in Throw mode it is rethrown wrapped in a StrategyException,
 * otherwise Strategy stays unset.
 */
using System;

namespace EnterpriseFramework.StrategyFramework
{
    public class TypeStrategyCreator<T>
    {
        private string _defaultNamespace;
        private T _strategy;
        private string _type;

        public static TypeStrategyCreator<T> Create(DynamicStrategyManager manager, string attributeName)
        {
            string defaultNamespace = manager.LoadContext.StrategyContext.DefaultNamespace;
            // Load checks the attribute before the creator exists, so a missing or empty attribute
            // throws StrategyException here, outside ExceptionContext.
            string val = manager.CreationContext.Load(attributeName);
            return new TypeStrategyCreator<T>(defaultNamespace, val);
        }

        public ExceptionContext ExceptionContext { get; set; }

        public TypeStrategyCreator(string defaultNamespace, string type)
        {
            ExceptionContext = new ExceptionContext();
            this._defaultNamespace = defaultNamespace;
            this._type = type;
        }

        public void CreateObjectHandler()
        {
            try
            {
                //check for full name (with assembly)
                //if not found check for defautl namespace if supplied.
                Type t = TypeResolver.GetType(_defaultNamespace, _type);
                if (t == null)
                    throw new Exception(string.Format("Type {0} can not be found to be used as {1}", _type, typeof(T).FullName));


                // Needs a public parameterless constructor; its absence, or an exception thrown by
                // the constructor, is caught below like any other failure.
                object obj = Activator.CreateInstance(t);
                try
                {
                    _strategy = (T)obj;
                }
                catch (Exception exConv) { throw new InvalidCastException("Could convert object to '" + typeof(T).FullName + "'", exConv); }

                if (_strategy == null)
                    throw new Exception(string.Format("Could not create an {1} object from type '{0}'. This type must implement interface {1}", _type, typeof(T).FullName));
            }
            catch (Exception ex)
            {
                ExceptionContext.AddException(ex);
                if (ExceptionContext.Mode == ExceptionMode.Throw)
                    throw new StrategyException(string.Format("Could not load '{0}'", _type), ex);
            }
        }

        public T Strategy 
        { 
            get { return _strategy; } 
        }
    }
}
