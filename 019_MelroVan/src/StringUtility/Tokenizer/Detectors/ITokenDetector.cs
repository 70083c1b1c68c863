/*
 * Detector contract: CanActivateWith screens a first character, then Match measures the token at
 * the scanner's position.
 */
using MelroVan.StringUtility.Tokenizer.Detectors;
using System.Text.RegularExpressions;

namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public interface ITokenDetector
    {
        string Alias { get; set; }
        bool CanActivateWith(char ch);
        MatchResult Match(ISourceScanner stream, int line, int column);
    }
}
