/*
 * Advances a scan position and the matched length together by one.
 */
namespace MelroVan.StringUtility
{
    class CommonUtil
    {
        internal static void Increament(ref int pos, ref int length)
        {
            pos++;
            length++;
        }
    }
}
