/*
 * Base for a class that loads one strategy of type TPLUG from configuration. The constructor
 * builds a DynamicStrategyManager, which reads the section straight away. A subclass's
 * CreateStrategy calls LoadStrategyByAttribute, and the result is read from LoadedStrategy. Errors
 * are gathered in ExceptionContext and rethrown unless its Mode is Silent.
 */
using System;

namespace EnterpriseFramework.StrategyFramework
{
    public abstract class BaseSingleConfigurableStrategy<TPLUG>
    {
        private TPLUG _loaded;
        DynamicStrategyManager _ctx;
        ExceptionContext _exceptionContext;

        public abstract void CreateStrategy();


        public BaseSingleConfigurableStrategy(bool needsEnabledAttribute, StrategyContext loadContext)
        {
            _ctx = new DynamicStrategyManager(needsEnabledAttribute, loadContext);
            _exceptionContext = _ctx.ExceptionContext;
        }

        protected DynamicStrategyManager StrategyManager
        {
            get { return _ctx; }
        }

        protected void LoadStrategyByAttribute(string attributeName)
        {
            try
            {
                // When the section must carry an enabled flag and that flag is false, nothing is
                // loaded and LoadedStrategy keeps its default value.
                if (_ctx.LoadContext.EnabledRequired && !_ctx.LoadContext.Enabled)
                    return;

                _ctx.CreationContext.Load(attributeName);
                LoadStrategyByType(_ctx.CreationContext.Value);
            }
            catch (Exception ex)
            {
                _exceptionContext.AddException(ex);
                if (_exceptionContext.Mode == ExceptionMode.Throw)
                    throw;
            }
        }

        protected void LoadStrategyByType(string typeName)
        {
            TypeStrategyCreator<TPLUG> creator = new TypeStrategyCreator<TPLUG>(_ctx.LoadContext.StrategyContext.DefaultNamespace, typeName);
            creator.ExceptionContext = new ExceptionContext(_exceptionContext);
            creator.CreateObjectHandler();
            _loaded = creator.Strategy;
            // The base's context becomes a copy of the creator's, holding the earlier errors plus
            // any the creator added; from here on it is no longer the manager's object.
            _exceptionContext = new ExceptionContext(creator.ExceptionContext);
        }

        public TPLUG LoadedStrategy
        {
            get { return _loaded; }
        }

        public ExceptionContext ExceptionContext
        {
            get { return _exceptionContext; }
        }
    }
}
