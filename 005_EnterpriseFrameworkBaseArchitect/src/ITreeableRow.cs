/*
 * Read-only contract for tree rows: a nullable TreeParentKey and a TreeLinage string.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public interface ITreeableRow
    {
        long? TreeParentKey { get; }
        string TreeLinage { get; }
    }
}
