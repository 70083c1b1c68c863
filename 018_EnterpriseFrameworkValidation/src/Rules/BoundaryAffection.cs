/*
 * Ways a range boundary can be treated: ignored, inclusive or exclusive.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public enum BoundaryAffection
    {
        Ignore,
        Inclusive,
        Exclusive
    }
}
