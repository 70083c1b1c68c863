/*
 * Caption languages; values start at 1, so 0 names no language.
 */
namespace EnterpriseFramework.Entity.Common.Base
{
    public enum LanguageType
    {
        Persian = 1,
        English = 2,
        Arabic = 3
    }
}
