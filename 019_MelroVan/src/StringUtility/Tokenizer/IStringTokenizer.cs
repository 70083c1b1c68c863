/*
 * Tokenizer contract: Next yields one token, Tokenize returns all tokens.
 */
using MelroVan.StringUtility.Tokenizer.Detectors;
namespace MelroVan.StringUtility.Tokenizer
{
    public interface IStringTokenizer
    {
        StringToken Next();
        StringToken[] Tokenize();
    }
    
}
