/*
 * Detects runs of line breaks: a token may start with a carriage return (CR) or line feed (LF),
 * and Match consumes every consecutive break while advancing the line number. A CR directly
 * followed by LF counts as one break in both Match and the static Count helper.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class EndOfLineDetector : StandardTokenDetector
    {
        private CharsSequence _startes;

        public EndOfLineDetector()
            : base(DetectorType.EOL)
        {
            _startes = new CharsSequence(true);
            _startes.AddRange("\r\n".ToCharArray());
        }

        public override bool CanActivateWith(char ch)
        {
            return _startes.Contains(ch);
        }

        internal static int Count(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int start, int end)
        {
            int count = 0;
            // Counts breaks from start to end inclusive. For "a CR LF b LF" over offsets 0 to 4,
            // the CR LF counts once at 1 and the LF once at 4, giving 2. The pair check may read
            // one offset past end.
            for (int i = start; i <= end; ++i)
            {
                char ch = stream.LookAt(i);
                if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && stream.LookAt(i + 1) == '\n')
                    {
                        ++count;
                        ++i;
                    }
                    else
                        ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// For CR LF LF the loop gives len 3, line plus 2 and column 1. If offset 0 is no break,
        /// Match returns a successful result of length 0 with line and column unchanged.
        /// </summary>
        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            int len = 0; //> len to be returned
            int i = 0; //> index of last matched char
            while (true)
            {
                char ch = stream.LookAt(i);
                if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && stream.LookAt(i + 1) == '\n') //> deal with \r\n
                    {
                        line++;
                        i++;
                        len++;
                    }
                    else
                        line++;
                    column = 1;
                    len++;
                }
                else
                    break;

                i++;
            }

            return new MatchResult(true, len, line, column);
        }
    }
}
