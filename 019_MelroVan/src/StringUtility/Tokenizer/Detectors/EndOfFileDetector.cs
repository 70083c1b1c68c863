/*
 * Matches the '\0' that StringSource.LookAt returns past the end of the text. The match succeeds
 * with length zero, so it consumes nothing and returns line and column unchanged.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    /// <summary>
    /// Detect the end of a file, using the notation \0
    /// </summary>
    public class EndOfFileDetector : StandardTokenDetector
    {
        public EndOfFileDetector()
            : base(DetectorType.EOF)
        { }

        public override bool CanActivateWith(char ch)
        {
            return ch == '\0';
        }

        public override MatchResult Match(ISourceScanner stream, int line, int column)
        {
            int length = 0;
            int pos = 0;
            return new MatchResult(true, length, line, column);
        }
    }
}
