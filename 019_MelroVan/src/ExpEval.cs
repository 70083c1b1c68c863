/*
 * Evaluates expression strings against an IVariableContainer by delegating Compute to an
 * IEvalEngine that is created by reflection from an assembly file and a type name. ExpEvalDefault
 * uses a fixed assembly and type, while ExpEvalLoader takes them from its caller. Both store the
 * engine through the protected EvalEngine property.
 */
namespace MelroVan
{
    public abstract class ExpEval
    {
        /// <summary>
        /// Because this field is thread-static, each thread lazily builds and keeps its own
        /// ExpEvalDefault the first time it reads Default.
        /// </summary>
        [System.ThreadStatic]
        private static ExpEval _default;
        private IEvalEngine _ee;

        public abstract object Compute(IVariableContainer variables, string expression);

        public static ExpEval Default
        {
            get
            {
                if (_default == null)
                    _default = new ExpEvalDefault();
                return _default;
            }
        }

        protected IEvalEngine EvalEngine
        {
            get { return _ee; }
            set { _ee = value; }
        }
    }

    class ExpEvalCreator
    {
        internal static IEvalEngine Create(string assemblyName, string typeName)
        {
            // CreateInstanceFrom loads the assembly from the given path and returns a handle, and
            // Unwrap yields the object. The cast throws InvalidCastException if that object does
            // not implement IEvalEngine.
            object obj = System.Activator.CreateInstanceFrom(assemblyName, typeName).Unwrap();
            return (IEvalEngine)obj;
        }
    }

    class ExpEvalLoader : ExpEval
    {
        public ExpEvalLoader(string assemblyName, string typeName)
        {
            EvalEngine = ExpEvalCreator.Create(assemblyName, typeName);
        }

        public override object Compute(IVariableContainer variables, string expression)
        {
            return EvalEngine.Compute(variables, expression);
        }
    }

    public class ExpEvalDefault : ExpEval
    {
        const string DEF_ASMMBLY = "MelroVan.Core.Expr.dll";
        const string DEF_TYPE = "MelroVan.Expression.EvalEngine";

        public ExpEvalDefault()
        {
            EvalEngine = ExpEvalCreator.Create(DEF_ASMMBLY, DEF_TYPE);
        }

        public override object Compute(IVariableContainer variables, string expression)
        {
            return EvalEngine.Compute(variables, expression);
        }
    }
}
