/*
 * Internal contract for fetching an entity by condition and object graph.
 */
namespace Common
{
    internal interface IServiceFinderFactory
    {
        S GetEntity<T, S>(string condition, ObjectGraphDesc g);
    }
}
