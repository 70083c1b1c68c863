using System;

namespace MelroVan.Expression
{
    /// <summary>
    /// The engine that ExpEval loads from MelroVan.Core.Expr.dll. An expression is a comparison or
    /// a logic over values: literals (numbers, "text" or 'text' with a doubled quote for a quote,
    /// true, false, null), the container's variables, member paths on them (a.b.c) and method calls
    /// (a.Method(x, 1)). A name that is no variable is looked up as a member of the variables'
    /// values, so the fields of a record variable can be named alone (ProductID=22). A variable
    /// holding a Type gives that type's static members (Math.Max(a, b)).
    /// Operators, loosest first: or ||, and &amp;&amp;, not !, then one of = == != &lt;&gt; &lt;
    /// &lt;= &gt; &gt;=; a leading - negates a number, and ( ) groups.
    /// </summary>
    public class EvalEngine : IEvalEngine
    {
        public object Compute(IVariableContainer variables, string expression)
        {
            if (variables == null) throw new ArgumentNullException("variables");
            if (expression == null) throw new ArgumentNullException("expression");
            return new ExprParser(variables, expression).Parse();
        }
    }
}
