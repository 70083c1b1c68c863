/*
 * Token categories a detector reports; LatinWord is 0 and the rest follow in order.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public enum DetectorType
    {
         LatinWord=0,
         Number,
         QuotedString, 
         WhiteSpace,
         Symbol ,
         Unknown,
         Keyword,
         Patterned,
         EOL,
         EOF,
         Customized
    }
}
