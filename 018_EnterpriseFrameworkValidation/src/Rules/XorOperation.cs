/*
 * Group node of type XorOperation; it adds no members to BinaryGroupRule.
 */
using EnterpriseFramework.Validation.Engine;

namespace EnterpriseFramework.Validation.Rules
{
    public class XorOperation : BinaryGroupRule
    {
        public XorOperation()
            : base()
        { 
        }
    }
}
