/*
 * Group node of type AndOperation; it adds no members to BinaryGroupRule.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class AndOperation : BinaryGroupRule
    {
        public AndOperation()
            : base()
        { 
        }
    }
}
