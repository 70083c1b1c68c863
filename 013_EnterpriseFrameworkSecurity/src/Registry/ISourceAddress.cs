namespace EnterpriseFramework.Security.Registry
{
    /// <summary>
    /// The common base of the addresses of secured sources (class, method, view, workflow).
    /// </summary>
    public interface ISourceAddress
    {
    }
}
