/*
 * Group node of type NotOperation; it adds no members to BinaryGroupRule.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class NotOperation : BinaryGroupRule
    {
        public NotOperation()
            : base()
        {}
    }
}
