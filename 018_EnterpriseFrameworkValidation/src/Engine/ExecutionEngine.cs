/*
 * Runs validation in two passes over the same rule tree: first the consistency visitor, then the
 * executor, each given the same target and value context. A structural error stops the run with an
 * exception before any rule executes. The latest result is kept in Validated, and the executor's
 * log collection is exposed through CollectExecutionLogs.
 */
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    /// <summary>
    /// Validate etmekle görevli visitor
    /// </summary>
    public class ExecutionEngine
    {
        private IValidationRuleVisitor _executer;
        private IValidationRuleVisitor _consistency;

        private ExceptionContext _exceptionContext;

        /// <summary>
        /// By default pairs DefaultRuleExecutor with DefaultRuleConsistencyCheck.
        /// </summary>
        public ExecutionEngine()
            : this(new DefaultRuleExecutor(), new DefaultRuleConsistencyCheck())
        { }


        public IRuleExecutionResultCollection CollectExecutionLogs()
        {
            // The logs belong to the executor instance and build up across Validate calls on the
            // same engine, because nothing here clears them.
            return _executer.Logs;
        }

        private bool _isValidated = false;

        public ExecutionEngine(IValidationRuleVisitor executer, IValidationRuleVisitor consistencyChecker)
        {
            _exceptionContext = new ExceptionContext();
            _consistency = consistencyChecker;
            _executer = executer;
        }

        public ExceptionContext ExceptionContext
        {
            get { return _exceptionContext; }
        }
        /// <summary>
        /// returns true the given context is validated
        /// </summary>
        public bool Validated
        {
            get { return _isValidated; }
        }
        /// <summary>
        /// Validation target object.
        /// </summary>
        /// <param name="target">target to be validated.</param>
        /// <param name="value">contextual value source</param>
        /// <param name="ruleSource">value source rule</param>
        public bool Validate(object target, ValueAccessContext value, IAggregatedRule ruleSource)
        {
            // Both properties must be set before visiting, since the range consistency check and
            // the leaf execution read them.
            _consistency.ValueContext = value;
            _consistency.Target = target;
            //check all rules consistency
            if (!_consistency.Visit(ruleSource))
                throw new RuleConsistencyException(ruleSource as ValidationRule, "Rule consistency is broken.");

            _executer.ValueContext = value;
            _executer.Target = target;
            // Overwritten on each run; if the consistency pass throws, Validated keeps its
            // previous value, which is false before the first run.
            _isValidated = _executer.Visit(ruleSource);
            return _isValidated;
        }
    }
}
