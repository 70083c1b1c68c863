/*
 * Group node of type OrOperation; it adds no members to BinaryGroupRule.
 */
using EnterpriseFramework.Validation.Engine;

namespace EnterpriseFramework.Validation.Rules
{
    public class OrOperation : BinaryGroupRule
    {
        public OrOperation()
            :base()
        { 
        }
    }
}
