/*
 * Evaluates one expression text against a variable container in a single pass. The constructor
 * splits the whole text into tokens that end with an End token. Parse then walks them through
 * parseOr, parseAnd, parseNot, parseComparison, parsePrimary and parsePath, each moving the shared
 * _pos forward. Names resolve against the container, members through reflection and
 * TypeDescriptor, and calls through tryInvoke and bind, which choose a method by argument types.
 * Syntax and lookup failures throw an exception whose message carries the 1-based position and the
 * full expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace MelroVan.Expression
{
    /// <summary>
    /// Recursive-descent parser that computes while it reads. Each rule takes eval: the right side
    /// of an and/or whose result is already known is read with eval false, so it is checked but
    /// nothing in it is looked up or called.
    /// </summary>
    class ExprParser
    {
        /// <summary>
        /// End is the sentinel appended after the last real token, so peek always has a token to
        /// read.
        /// </summary>
        private enum Kind { Number, Text, Name, Symbol, End }

        private class Token
        {
            public Kind Kind;
            public string Text;
            /// <summary>
            /// Value is the parsed int, long or decimal of a Number, or the unescaped string of a
            /// Text; Text keeps the raw source, quotes included, for messages.
            /// </summary>
            public object Value;
            /// <summary>
            /// At is the 0-based offset of the token's first character; error reports it plus one.
            /// </summary>
            public int At;
        }

        private IVariableContainer _vars;
        private string _expr;
        private List<Token> _tokens;
        /// <summary>
        /// _pos indexes the next unread token; it only moves forward and never passes End.
        /// </summary>
        private int _pos;

        public ExprParser(IVariableContainer variables, string expression)
        {
            _vars = variables;
            _expr = expression;
            // Because tokenizing happens here, a bad character or an unterminated string throws
            // from the constructor, before any variable is read.
            _tokens = tokenize(expression);
        }

        public object Parse()
        {
            object value = parseOr(true);
            // Leftover tokens are rejected: in a = 1 b the stray b is reported.
            if (peek().Kind != Kind.End)
                throw error("unexpected '" + peek().Text + "'", peek());
            return value;
        }

        #region rules
        private object parseOr(bool eval)
        {
            object left = parseAnd(eval);
            while (accept("or", "||"))
            {
                // known is true when the left side has already decided the or; with a true left, a
                // or b reads b with eval false, so b is never looked up.
                bool known = eval && toBool(left);
                object right = parseAnd(eval && !known);
                // With eval false, left keeps parseAnd's result, which is null or a literal, and
                // no bool check is made.
                if (eval) left = known || toBool(right);
            }
            return left;
        }

        private object parseAnd(bool eval)
        {
            object left = parseNot(eval);
            while (accept("and", "&&"))
            {
                // go is false once the left side is false, so in false and x the x is only
                // syntax-checked and the result stays false.
                bool go = eval && toBool(left);
                object right = parseNot(go);
                if (eval) left = go && toBool(right);
            }
            return left;
        }

        private object parseNot(bool eval)
        {
            // not sits above comparison, so not a = 1 negates the comparison's result; the
            // recursion allows !!x.
            if (accept("not", "!"))
            {
                object value = parseNot(eval);
                return eval ? (object)!toBool(value) : null;
            }
            return parseComparison(eval);
        }

        private object parseComparison(bool eval)
        {
            object left = parsePrimary(eval);
            Token op = peek();
            // Only one operator is taken, so in 1 < 2 < 3 the second < is left unread and Parse
            // reports it.
            if (op.Kind == Kind.Symbol && Array.IndexOf(new string[] { "=", "==", "!=", "<>", "<", "<=", ">", ">=" }, op.Text) != -1)
            {
                _pos++;
                object right = parsePrimary(eval);
                // With eval false the operands are still parsed, but compare is skipped, so no
                // conversion or null check runs.
                return eval ? (object)compare(op, left, right) : null;
            }
            return left;
        }

        private object parsePrimary(bool eval)
        {
            Token t = next();
            if (t.Kind == Kind.Number || t.Kind == Kind.Text)
                return t.Value;
            if (isSymbol(t, "("))
            {
                // A parenthesis restarts at the loosest rule, so (a or b) and c groups as written.
                object value = parseOr(eval);
                expect(")");
                return value;
            }
            if (isSymbol(t, "-"))
            {
                // The minus applies to one primary, so -a.b negates the path's value and - -1
                // gives 1.
                object value = parsePrimary(eval);
                return eval ? negate(value, t) : null;
            }
            if (t.Kind == Kind.Name)
            {
                // Keywords match in any case, so TRUE and Null are literals, and a variable with
                // one of these names cannot be reached here.
                switch (t.Text.ToLowerInvariant())
                {
                    case "true": return true;
                    case "false": return false;
                    case "null": return null;
                }
                return parsePath(t, eval);
            }
            throw error("unexpected '" + t.Text + "'", t);
        }

        /// <summary>
        /// name ( '.' name | '(' args ')' )*, e.g. me.Customer.Name or me.Lines.Contains(x).
        /// </summary>
        private object parsePath(Token first, bool eval)
        {
            string path = first.Text;
            object current;
            if (isSymbol(peek(), "("))
            {
                // A name directly followed by ( is a bare call, which callOnVariables searches for
                // on the variables' values.
                object[] args = parseArgs(eval);
                current = eval ? callOnVariables(first, args) : null;
            }
            else
                current = eval ? resolveName(first) : null;

            while (accept("."))
            {
                Token member = next();
                if (member.Kind != Kind.Name)
                    throw error("a member name is expected after '.'", member);
                if (isSymbol(peek(), "("))
                {
                    object[] args = parseArgs(eval);
                    // With eval false the member must still be a name and its arguments are
                    // parsed, but nothing is read or called.
                    current = eval ? call(current, path, member, args) : null;
                }
                else
                    current = eval ? getMember(current, path, member) : null;
                // path records the dotted text read so far, used only for messages such as
                // 'me.Customer' is null.
                path = path + "." + member.Text;
            }
            return current;
        }

        private object[] parseArgs(bool eval)
        {
            expect("(");
            List<object> args = new List<object>();
            if (!accept(")"))
            {
                do
                {
                    // Each argument is a full expression, so f(a = 1, not b) passes two bools.
                    args.Add(parseOr(eval));
                } while (accept(","));
                expect(")");
            }
            return args.ToArray();
        }
        #endregion

        #region names, members and calls
        private object resolveName(Token name)
        {
            // A variable name wins over any member of the same name.
            if (_vars.Exists(name.Text))
                return _vars.GetVariableValue(name.Text);
            object value;
            // Values are searched in GetVariableList order and the first hit wins; null and Type
            // values are skipped, so statics need an explicit path such as Math.Max.
            foreach (string variable in _vars.GetVariableList())
            {
                object owner = _vars.GetVariableValue(variable);
                if (owner != null && !(owner is Type) && tryGetMember(owner, name.Text, out value))
                    return value;
            }
            throw error("unknown variable or member '" + name.Text + "'", name);
        }

        private object getMember(object obj, string path, Token member)
        {
            if (obj == null)
                throw error(string.Format("'{0}' is null, so its member '{1}' can not be read", path, member.Text), member);
            object value;
            if (!tryGetMember(obj, member.Text, out value))
                throw error(string.Format("'{0}' ({1}) has no member '{2}'", path, obj.GetType().FullName, member.Text), member);
            return value;
        }

        /// <summary>
        /// A Type gives its static properties and fields (enum values among them) first. Then
        /// properties come through TypeDescriptor, so a record that describes its own properties
        /// is read as it shows them, and last public fields.
        /// </summary>
        private static bool tryGetMember(object obj, string name, out object value)
        {
            value = null;
            Type type = obj as Type;
            if (type != null)
            {
                BindingFlags statics = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                PropertyInfo sp = type.GetProperty(name, statics);
                // Indexed properties are skipped because they cannot be read without arguments.
                if (sp != null && sp.GetIndexParameters().Length == 0)
                {
                    value = sp.GetValue(null, null);
                    return true;
                }
                // Enum values are public static fields, so a variable holding typeof(DayOfWeek)
                // gives DayOfWeek.Monday.
                FieldInfo sf = type.GetField(name, statics);
                if (sf != null)
                {
                    value = sf.GetValue(null);
                    return true;
                }
            }
            // Find with ignoreCase false makes property names case-sensitive.
            PropertyDescriptor pd = TypeDescriptor.GetProperties(obj).Find(name, false);
            if (pd != null)
            {
                value = pd.GetValue(obj);
                return true;
            }
            // Only public instance fields are read; nonpublic ones count as missing.
            FieldInfo f = obj.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (f != null)
            {
                value = f.GetValue(obj);
                return true;
            }
            return false;
        }

        private object call(object obj, string path, Token method, object[] args)
        {
            if (obj == null)
                throw error(string.Format("'{0}' is null, so its method '{1}' can not be called", path, method.Text), method);
            object result;
            Type type = obj as Type;
            // On a Type its static methods are tried first; only when none bind are the instance
            // methods of the object's own runtime type tried.
            if (type != null && tryInvoke(type, null, method, args, out result))
                return result;
            if (tryInvoke(obj.GetType(), obj, method, args, out result))
                return result;
            throw error(string.Format("'{0}' ({1}) has no method '{2}' taking {3} argument(s) of these types", path, obj.GetType().FullName, method.Text, args.Length), method);
        }

        private object callOnVariables(Token method, object[] args)
        {
            object result;
            foreach (string variable in _vars.GetVariableList())
            {
                object owner = _vars.GetVariableValue(variable);
                if (owner != null && !(owner is Type) && tryInvoke(owner.GetType(), owner, method, args, out result))
                    return result;
            }
            throw error("unknown method '" + method.Text + "'", method);
        }

        private object invoke(MethodInfo m, object target, object[] args, Token method)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the method throws, so it is unwrapped here and the
                // message names the method while keeping the inner exception. Other reflection
                // exceptions pass through unchanged.
                throw new MelroVanException(string.Format("'{0}' threw: {1}", method.Text, ex.InnerException.Message), ex.InnerException);
            }
        }

        /// <summary>
        /// target null means a static method of type. Methods whose parameters take the arguments
        /// as they are win over those that need them converted.
        /// </summary>
        private bool tryInvoke(Type type, object target, Token method, object[] args, out object result)
        {
            result = null;
            // Statics include inherited ones through FlattenHierarchy; a non-null target selects
            // instance methods only.
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            // Pass 0 binds only arguments that already fit and pass 1 allows conversion; within a
            // pass the first fitting method in GetMethods order is called. Max(1, 2) with two ints
            // binds Max(int, int) on pass 0.
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (MethodInfo m in type.GetMethods(flags))
                {
                    // Open generic methods cannot be invoked, so they are skipped.
                    if (m.Name != method.Text || m.ContainsGenericParameters)
                        continue;
                    object[] bound = bind(m.GetParameters(), args, pass == 1);
                    if (bound == null)
                        continue;
                    result = invoke(m, target, bound, method);
                    return true;
                }
            }
            return false;
        }

        private static object[] bind(ParameterInfo[] ps, object[] args, bool convert)
        {
            // Counts must match exactly, so optional parameters and params arrays are never filled
            // in.
            if (ps.Length != args.Length)
                return null;
            object[] bound = new object[args.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                // A ref or out parameter rejects the method.
                if (pt.IsByRef)
                    return null;
                object arg = args[i];
                if (arg == null)
                {
                    // null binds only to reference types and Nullable types.
                    if (pt.IsValueType && Nullable.GetUnderlyingType(pt) == null)
                        return null;
                }
                else if (!pt.IsInstanceOfType(arg))
                {
                    if (!convert)
                        return null;
                    try
                    {
                        // For a Nullable parameter the argument is converted to the underlying
                        // type; a conversion that throws only rejects this method.
                        arg = ConvertHelper.ChangeType(arg, Nullable.GetUnderlyingType(pt) ?? pt);
                    }
                    catch
                    {
                        return null;
                    }
                }
                bound[i] = arg;
            }
            return bound;
        }
        #endregion

        #region values
        /// <summary>
        /// Numbers compare by value whatever their types; otherwise the right side is converted to
        /// the left side's type. Strings order by ordinal.
        /// </summary>
        private bool compare(Token op, object left, object right)
        {
            if (op.Text == "=" || op.Text == "==")
                return equal(left, right);
            if (op.Text == "!=" || op.Text == "<>")
                return !equal(left, right);

            // Equality accepts null on either side, but ordering does not.
            if (left == null || right == null)
                throw error("null can not be compared with '" + op.Text + "'", op);
            int c;
            if (ConvertHelper.IsNumber(left) && ConvertHelper.IsNumber(right))
                c = ConvertHelper.CompareNumbers(left, right);
            else
            {
                IComparable comparable = left as IComparable;
                if (comparable == null)
                    throw error(left.GetType().FullName + " can not be ordered", op);
                // The right side is converted only when it is not already of the left side's type;
                // anything ConvertHelper.ChangeType throws here is not caught.
                object other = left.GetType().IsInstanceOfType(right) ? right : ConvertHelper.ChangeType(right, left.GetType());
                // Ordinal order compares char codes, so "a" < "B" is false because 'B' (66) sorts
                // before 'a' (97).
                c = left is string ? string.CompareOrdinal((string)left, (string)other) : comparable.CompareTo(other);
            }
            switch (op.Text)
            {
                case "<": return c < 0;
                case "<=": return c <= 0;
                case ">": return c > 0;
                // Only < <= > >= reach this switch, so the default case is >=.
                default: return c >= 0;
            }
        }

        private static bool equal(object left, object right)
        {
            if (left == null || right == null)
                return left == null && right == null;
            // Numbers accepted by ConvertHelper.IsNumber go through CompareNumbers rather than
            // Equals, which would call a boxed int 22 and a long 22 unequal.
            if (ConvertHelper.IsNumber(left) && ConvertHelper.IsNumber(right))
                return ConvertHelper.CompareNumbers(left, right) == 0;
            if (left.Equals(right))
                return true;
            try
            {
                // Otherwise the right side is converted to the left side's type, and a failed
                // conversion counts as not equal.
                return left.Equals(ConvertHelper.ChangeType(right, left.GetType()));
            }
            catch
            {
                return false;
            }
        }

        private bool toBool(object value)
        {
            // null and non-bool values both throw, with the whole expression in the message.
            if (!(value is bool))
                throw new MelroVanException(string.Format("'{0}' is not a bool, in expression: {1}", value ?? "null", _expr));
            return (bool)value;
        }

        private object negate(object value, Token at)
        {
            // int, long, double and float keep their type, and any other number becomes a negated
            // decimal. The literal 2147483648 is a long, so -2147483648 is a long too.
            if (value is int) return -(int)value;
            if (value is long) return -(long)value;
            if (value is double) return -(double)value;
            if (value is float) return -(float)value;
            if (value != null && ConvertHelper.IsNumber(value)) return -Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            throw error("'-' needs a number", at);
        }
        #endregion

        #region tokens
        private Token peek()
        {
            return _tokens[_pos];
        }

        private Token next()
        {
            Token t = _tokens[_pos];
            // Stopping at End lets callers read past the end repeatedly and get the End token each
            // time.
            if (t.Kind != Kind.End) _pos++;
            return t;
        }

        private static bool isSymbol(Token t, string text)
        {
            return t.Kind == Kind.Symbol && t.Text == text;
        }

        /// <summary>
        /// Words (and, or, not) match in any case, symbols exactly.
        /// </summary>
        private bool accept(params string[] texts)
        {
            Token t = peek();
            foreach (string text in texts)
            {
                if ((t.Kind == Kind.Symbol && t.Text == text) ||
                    (t.Kind == Kind.Name && string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase)))
                {
                    _pos++;
                    return true;
                }
            }
            return false;
        }

        private void expect(string symbol)
        {
            if (!accept(symbol))
                throw error("'" + symbol + "' is expected", peek());
        }

        private MelroVanException error(string msg, Token at)
        {
            // Positions are 1-based: a ')' at offset 4 is reported at 5.
            return new MelroVanException(string.Format("{0} at {1} in expression: {2}", msg, at.At + 1, _expr));
        }

        private List<Token> tokenize(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char ch = s[i];
                if (char.IsWhiteSpace(ch))
                {
                    i++;
                    continue;
                }
                Token t = new Token();
                t.At = i;
                if (char.IsDigit(ch))
                {
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                    // A dot belongs to the number only when a digit follows, so 1.5 is one token
                    // while in 1.x the dot becomes a symbol.
                    if (i + 1 < s.Length && s[i] == '.' && char.IsDigit(s[i + 1]))
                    {
                        i++;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    t.Kind = Kind.Number;
                    t.Text = s.Substring(t.At, i - t.At);
                    t.Value = parseNumber(t.Text);
                }
                else if (char.IsLetter(ch) || ch == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    t.Kind = Kind.Name;
                    t.Text = s.Substring(t.At, i - t.At);
                }
                else if (ch == '"' || ch == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length)
                            throw new MelroVanException(string.Format("unterminated string at {0} in expression: {1}", t.At + 1, s));
                        // Text ends only at the same quote kind that opened it, so the other kind
                        // is plain content, as in "it's".
                        if (s[i] == ch)
                        {
                            // A doubled quote stands for one quote inside the text.
                            if (i + 1 < s.Length && s[i + 1] == ch)
                            {
                                sb.Append(ch);
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    t.Kind = Kind.Text;
                    t.Text = s.Substring(t.At, i - t.At);
                    t.Value = sb.ToString();
                }
                else
                {
                    // Two-character symbols are tried first so that <= is not read as < then =; a
                    // lone & or | throws.
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (Array.IndexOf(new string[] { "==", "!=", "<>", "<=", ">=", "&&", "||" }, two) != -1)
                        t.Text = two;
                    else if ("().,=<>!-".IndexOf(ch) != -1)
                        t.Text = ch.ToString();
                    else
                        throw new MelroVanException(string.Format("unexpected '{0}' at {1} in expression: {2}", ch, i + 1, s));
                    t.Kind = Kind.Symbol;
                    i += t.Text.Length;
                }
                list.Add(t);
            }
            Token end = new Token();
            end.Kind = Kind.End;
            end.Text = "end of expression";
            // The End token sits at the text's length, so errors at the end report the length plus
            // one.
            end.At = s.Length;
            list.Add(end);
            return list;
        }

        private static object parseNumber(string text)
        {
            int i;
            // Whole numbers become int, or long when too big for int; a text with a dot, or one
            // beyond long, fails both TryParse calls and becomes decimal, so 1.5 is 1.5m.
            if (int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out i)) return i;
            long l;
            if (long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out l)) return l;
            return decimal.Parse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
