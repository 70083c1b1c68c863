/*
 * Chooses the detector for the next token by trying the detectors in list order against the
 * character at the current position.
 */
using System.Collections.Generic;
using MelroVan.StringUtility.Tokenizer.Detectors;

namespace MelroVan.StringUtility.Tokenizer
{
    /// <summary>
    /// A list of keyword detector, for match the keyword throw a keyword reader object
    /// </summary>
    class TokenDetectorList : List<ITokenDetector>
    {
        internal MatchResult HasKeyword(ISourceReader stream, int line, int column, out ITokenDetector detector)
        {
            detector = null;
            char ch = stream.LookAt(0);
            foreach (ITokenDetector detect in this)
            {
                // The first detector that both accepts the character and reports a successful
                // match wins, so detectors placed after one that accepts every character are never
                // reached. If none succeeds, detector is null and MatchResult.False is returned.
                if (detect.CanActivateWith(ch))
                {
                    MatchResult result = detect.Match(stream, line, column);
                    if (result.Result)
                    {
                        detector = detect;
                        return result;
                    }
                    else
                        detector = null;
                }
            }
            return MatchResult.False;
        }
    }
}
