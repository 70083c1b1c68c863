/*
 * Source address that carries a view definition through a get-only property.
 */
using EnterpriseFramework.Security.View;

namespace EnterpriseFramework.Security.Registry
{
    public interface IViewAddress : ISourceAddress
    {
        IViewDefinition Definition { get; }
    }
}
