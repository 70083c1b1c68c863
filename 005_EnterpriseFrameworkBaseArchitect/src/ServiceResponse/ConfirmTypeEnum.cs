namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse
{
    /// <summary>
    /// نوع سوال تاییدیه
    /// </summary>
    public enum ConfirmTypeEnum
    {
        /// <summary>
        /// The kind of confirmation question being asked.
        /// </summary>
        YesNo,
        Other
    }
}
