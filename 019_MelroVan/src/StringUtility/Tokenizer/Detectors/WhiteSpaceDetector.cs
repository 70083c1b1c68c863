/*
 * Detects runs of spaces and tabs; line breaks are not part of the run and end it.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class WhiteSpaceDetector : StandardTokenDetector
    {
        private CharsSequence _starters;

        public WhiteSpaceDetector()
            : base(DetectorType.WhiteSpace)
        {
            _starters = new CharsSequence(new char[] { ' ', '\t' }, false);
        }

        public override bool CanActivateWith(char ch)
        {
            return _starters.Contains(ch);
        }

        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            int len = 1;
            int i = 0;
            while (true)
            {
                // Offset 0 counts without being read. For two spaces, a tab and then 'x', len
                // reaches 3 and the 'x' stops the loop.
                char ch = stream.LookAt(++i);
                if (ch == '\t' || ch == ' ')
                {
                    len++;
                }
                else
                    break;
            }

            return new MatchResult(true, len, line, column);
        }
    }
}
