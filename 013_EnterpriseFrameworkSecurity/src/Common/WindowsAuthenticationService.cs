namespace EnterpriseFramework.Security.Common
{
    public partial class WindowsAuthenticationService : IAuthenticationService
    {
    }
}
