namespace Common
{
    /// <summary>
    /// Accounting is 0, so it is also the default value of this enum.
    /// </summary>
    public enum FiscalPeriodSystem
    {
        Accounting=0,
        /// <summary>
        /// انبار
        /// </summary>
        Inventory =1,
        /// <summary>
        /// بهای تمام شده
        /// </summary>
        CostAccouting=2
    }
}
