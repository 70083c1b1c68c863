/*
 * Contract for fetching data for a named cache, reporting success.
 */
namespace Common.LoadData
{
    public interface IDataLoader
    {
        bool Fetch(string chacheName);
    }
}
