/*
 * Detects numeric tokens that start with a digit and continue through digits with at most one
 * decimal point.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class NumberDetector : StandardTokenDetector
    {
        private CharsSequence _startes;

        public NumberDetector()
            : base(DetectorType.Number)
        {
            _startes = new CharsSequence(true);
            _startes.AddRange("1234567890".ToCharArray());
        }

        public override bool CanActivateWith(char ch)
        {
            return _startes.Contains(ch);
        }

        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            bool hasDot = false;
            int len = 1;
            int i = 0;
            while (true)
            {
                // Offset 0 counts as the first digit without being read. For "12.3.4", the second
                // '.' stops the token at "12.3", length 4. "5." keeps its trailing dot, length 2.
                char ch = stream.LookAt(++i);
                if (char.IsDigit(ch))
                    len++;
                else if (ch == '.' && !hasDot)
                {
                    hasDot = true;
                    len++;
                }
                else
                    break;
            }

            return new MatchResult(true, len, line, column);
        }
    }
}
