/*
 * Match kinds: full match, containment, or no match.
 */
namespace Common
{
    public enum EnmMatchType
    {
        FullMatch = 1,
        Contain = 2,
        NoMatch = 3
    }
}
