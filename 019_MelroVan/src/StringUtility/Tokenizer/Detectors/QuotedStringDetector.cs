/*
 * Matches a double-quoted string starting at the scanner's current position and returns its
 * length, counting both quotes. Match steps through the text with LookAt offsets without consuming
 * it, and treats two quotes in a row as an escaped quote. It counts line breaks inside the string,
 * and stops at the closing quote or at the end of input, which still counts as a match.
 */
using System;
using System.Collections.Generic;

namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    /// <summary>
    /// A detector used for finding a quoted string in a input string
    /// </summary>
    public class QuotedStringDetector : StandardTokenDetector
    {
        private CharsSequence _startes;
        internal bool _removeQuote;

        public QuotedStringDetector(bool removeQuote)
            : base(DetectorType.QuotedString)
        {
            _removeQuote = removeQuote;
            _startes = new CharsSequence(true);
            _startes.AddRange("\"".ToCharArray());
        }

        public override bool CanActivateWith(char ch)
        {
            return _startes.Contains(ch);
        }

        public override MatchResult Match(ISourceScanner stream, int line, int column)
        {
            int length = 0;
            int pos = 0;
            // Counts the opening quote, which CanActivateWith already saw at offset zero.
            CommonUtil.Increament(ref pos, ref length);
            //now read all the string
            while (true)
            {
                char ch = stream.LookAt(pos);
                if (ch == '\0')
                {
                    break;
                }
                if (ch == '\r')
                {
                    CommonUtil.Increament(ref pos, ref length);
                    // A "\r\n" pair advances two characters but only one line.
                    if (stream.LookAt(pos) == '\n')
                        CommonUtil.Increament(ref pos, ref length);
                    line++;
                    // The returned column is 1 after a break inside the string; otherwise it is
                    // the starting column, because the characters read do not advance it.
                    column = 1;
                    continue;
                }
                else if (ch == '\n')
                {
                    CommonUtil.Increament(ref pos, ref length);
                    line++;
                    column = 1;
                    continue;
                }
                else if (ch == '"')
                {
                    CommonUtil.Increament(ref pos, ref length);
                    // For example, the text "a""b" is matched whole with length 6, while "a"
                    // followed by b stops at length 3, leaving the b unread.
                    if (stream.LookAt(pos) != '"')
                    {
                        break;
                    }
                    else //if this is the escaped char
                    {
                        CommonUtil.Increament(ref pos, ref length);
                    }
                }
                else CommonUtil.Increament(ref pos, ref length);
            }
            return new MatchResult(true, length, line, column);
        }
    }
}
