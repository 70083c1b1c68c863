/*
 * Source address pointing at a MethodBase, which covers both methods and constructors.
 */
using System.Reflection;
namespace EnterpriseFramework.Security.Registry
{
    public interface IMethodAddress : ISourceAddress
    {
        MethodBase Method { get; }
    }
}
