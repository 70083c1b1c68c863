namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    /// <summary>
    /// A char detector that can read anything and put it in a char node
    /// </summary>
    public class GeneralCharDetector : StandardTokenDetector
    {
        /// <summary>
        /// Accepts any character, so it must be the last detector in the list or it hides every
        /// detector after it.
        /// </summary>
        public GeneralCharDetector()
            : base(DetectorType.Unknown)
        { }

        public override bool CanActivateWith(char ch)
        {
            //if all the detectors are unable to read data, then just return true, it will be the last
            //detector to be call
            return true;
        }

        /// <summary>
        /// Always matches exactly one character at the current position.
        /// </summary>
        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            int length = 0;
            int pos = 0;
            CommonUtil.Increament(ref pos, ref length);
            return new MatchResult(true, length, line, column);
        }
    }
}
