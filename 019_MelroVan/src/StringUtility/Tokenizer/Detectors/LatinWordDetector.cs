/*
 * Detects word tokens that begin with an ASCII letter or underscore and continue through letters,
 * digits, '.', '_' and '-'.
 */
namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class LatinWordDetector : StandardTokenDetector
    {
        private CharsSequence _startes;

        public LatinWordDetector()
            : base(DetectorType.LatinWord)
        {
            _startes = new CharsSequence(true);
            _startes.AddRange("_asdfghjklqwertyuiopzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM".ToCharArray());
        }

        public override bool CanActivateWith(char ch)
        {
            return _startes.Contains(ch);
        }

        public override MatchResult Match(MelroVan.StringUtility.Tokenizer.ISourceScanner stream, int line, int column)
        {
            int len = 0;
            int i = 0;
            CommonUtil.Increament(ref i, ref len);
            CharsSequence valids = new CharsSequence("1234567890._-".ToCharArray(), true);
            while (true)
            {
                char ch = stream.LookAt(i);
                // char.IsLetter accepts any Unicode letter, so after the first character non-Latin
                // letters also extend the word. A space, or any symbol other than '.', '_' or '-',
                // ends it.
                if (char.IsLetter(ch) || valids.Contains(ch))
                    CommonUtil.Increament(ref i, ref len);
                else
                    break;
            }

            return new MatchResult(true, len, line, column);
        }
    }
}
