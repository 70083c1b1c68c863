namespace EnterpriseFramework.Validation
{
    /// <summary>
    /// Error codes the rule attributes give (RuleModelAttribute.ErrorCode), read back from the
    /// execution log through IRuleModelReference.ErrorCode.
    /// </summary>
    public static class RuleErrorCode
    {
        public const int VALIDATION_NOT_EMPTY = 101;
        public const int VALIDATION_NOT_NULLABLE = 100;
        public const int VALIDATION_EQUALITY_ERROR = 102;
        public const int VALIDATION_BOUNDAERY_ERROR = 103;
        public const int VALIDATION_SMALLER_THAN = 104;
        public const int VALIDATION_GREATER_THAN = 105;
        public const int VALIDATION_BETWEEN = 106;
        public const int VALIDATION_MATCH_PATTERN_ERROR = 107;
        public const int VALIDATION_COMPLETE_INFO = 110;
    }
}
