/*
 * Passes when Regex.IsMatch finds Pattern anywhere in the string. For example, \d+ accepts ab12,
 * while ^\d+$ rejects it.
 */
using System.Text.RegularExpressions;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public class PatternRule:ValueBasedRule<string>
    {
        public string Pattern
        {
            get; set;
        }

        private bool IsMatch(string value)
        {
            bool rs = Regex.IsMatch(value, Pattern);
            return rs;
        }

        public override bool Execute(string value)
        {
            return IsMatch(value);
        }
    }
}
