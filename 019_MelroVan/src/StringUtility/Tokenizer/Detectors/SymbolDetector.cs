/*
 * Detects symbol tokens from a configurable character set; the default set is the same as
 * StringTokenizerBuilder.DefaultSymbolsString.
 */
using System;

namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class SymbolDetector : StandardTokenDetector
    {
        private CharsSequence _startes;

        public SymbolDetector()
            : this(@"=+-/,.*~!@#$%`^&(){}[]:;<>?|\".ToCharArray())
        { }

        public SymbolDetector(char[] symbols)
            : base(DetectorType.Symbol)
        {
            if (symbols == null)
                throw new ArgumentNullException("symbols");
            _startes = new CharsSequence(true);
            _startes.AddRange(symbols);
        }

        public override bool CanActivateWith(char ch)
        {
            return _startes.Contains(ch);
        }

        /// <summary>
        /// Never reads the stream, so every symbol token has the same length whatever follows it,
        /// and multi-character operators get no special handling.
        /// </summary>
        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            int len = 0;
            int i = 0;
            CommonUtil.Increament(ref i, ref len);
            return new MatchResult(true, len, line, column);
        }
    }
}
