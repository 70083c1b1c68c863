/*
 * Metadata that identifies a rule; log entries keep this reference, and the result collection
 * matches on its Id and Name.
 */
namespace EnterpriseFramework.Validation.Rules
{
    /// <summary>
    /// Common readonly properties of rule
    /// </summary>
    public interface IRuleModelReference
    {
        string Name { get; }
        string Id { get; }
        bool Enabled { get; }
        string OwnedBy { get; }
        int Priority { get; }
        int ErrorCode { get; set; }

        /// <summary>
        /// Numeric bounds and comparison flags; unlike the identity members above, these can be
        /// set.
        /// </summary>
        long Minimum { get; set; }
        long Maximum { get; set; }
        long GreaterThan { get; set; }
        bool orEqualUper { get; set; }
        long smallerthan { get; set; }
        bool orEqualLower { get; set; }
    }
}
