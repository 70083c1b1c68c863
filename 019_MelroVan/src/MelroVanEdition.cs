/*
 * The three edition values Express, Professional and Enterprise, numbered 0 to 2 by default.
 */
namespace MelroVan
{
    public enum MelroVanEdition
    {
        Express,
        Professional,
        Enterprise
    }
}
