namespace EnterpriseFramework.Validation.Rules
{
    //more or less, for readiableness
    public interface IRuleBuilder
    {
        /// <summary>
        /// Groups the rule factories under one entry point.
        /// </summary>
        IAggregateFactory Group { get; }
        IValueBasedFactory ValueBase { get; }
        IFactFactory Fact { get; }
    }
}
