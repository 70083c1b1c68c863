/*
 * Per-field hook DescriptionHelper applies to rewrite a caption for a language.
 */
using EnterpriseFramework.Entity.Common.Base;

public interface IFieldTranslator
{
    string FieldName { get; }
    string GetTranslate(LanguageType language, string translated);
}
