namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp
{
    /// <summary>
    /// نوع خطا را نشان می دهد
    /// </summary>
    public enum ExceptionEnum
    {
        /// <summary>
        /// Values are powers of two, so they can be combined as flags.
        /// </summary>
        BusinessExp = 1,
        ConfirmationExp = 2,
        ValidationExp = 4,
        UnKnownExp = 8,
        All = 16
    }
}
