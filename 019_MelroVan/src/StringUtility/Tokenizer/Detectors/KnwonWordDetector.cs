using System;

namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class KnwonWordDetector : StandardTokenDetector
    {
        private string _text;
        internal bool _skipSpace;
        internal bool _skipNewLine;
        internal bool _caseSensitive;
        private CharsSequence _ends;

        /// <summary>
        /// pattern must not be empty, because CanActivateWith reads pattern[0].
        /// </summary>
        public KnwonWordDetector(string pattern, bool skipSpace, bool skipNewLine, bool caseSensitive)
            : base(DetectorType.Keyword)
        {
            _ends = new CharsSequence(@"=+-/,.*~!@#$%`^&(){}[]:;<>?|\".ToCharArray(), caseSensitive);
            _text = pattern;
            _skipNewLine = skipNewLine;
            _skipSpace = skipSpace;
            _caseSensitive = caseSensitive;
        }

        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            // When skipping is on, whitespace in the input may appear between pattern chars. For
            // example, pattern "endif" matches "end if" with length 6.
            int len = 0; //> len to be returned
            int i = 0; //> number of whites pace that we hit
            int j = 0; //> index of last matched char
            int k = 0; //> the number of chars that has been matched

            while (j < stream.Count - stream.Position && k != _text.Length)
            {
                char ch = stream.LookAt(j);
                if ((Char.IsWhiteSpace(ch) && _skipSpace) ||
                    ((ch == '\r' || ch == '\n') && _skipNewLine))
                {
                    // A skipped line end moves the reported position to column 1 of the next line.
                    if (ch == '\r' || ch == '\n')
                    {
                        line++;
                        column = 1;
                    }
                    i++;
                }
                else
                {
                    // j - i is the index into the pattern once the skipped chars are discounted.
                    if (!CharsSequence.CompareChar(ch, _text[j - i], !_caseSensitive))
                        return MatchResult.False;
                    k++;
                }
                j++;
            }

            len = _text.Length + i;

            return validateEnd(stream, len) ? new MatchResult(true, len, line, column) : MatchResult.False;
        }

        /// <summary>
        /// Rejects a match that runs into more word chars, so "if" is not taken from the front of
        /// "ifdef x". A symbol, whitespace or the end of input after the match is accepted.
        /// </summary>
        private bool validateEnd(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int length)
        {
            return _ends.Contains(stream.LookAt(length)) ||
                stream.Position + length + 1 >= stream.Count || _ends.Contains(stream.LookAt(length + 1)) ||
                Char.IsWhiteSpace(stream.LookAt(length));
        }

        public override bool CanActivateWith(char ch)
        {
            return CharsSequence.CompareChar(_text[0], ch, !_caseSensitive);
        }
    }
}
