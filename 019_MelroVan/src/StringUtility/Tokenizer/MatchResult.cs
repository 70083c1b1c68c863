/*
 * Immutable outcome of a detector's Match: whether it matched, the token length, and the line and
 * column the detector hands back.
 */
namespace MelroVan.StringUtility.Tokenizer
{
    public class MatchResult
    {
        private int _line;
        private int _column;
        private int _len;
        private bool _res;

        /// <summary>
        /// Builds a new failed result, with -1 in every numeric field, on each access.
        /// </summary>
        public static MatchResult False
        {
            get { return new MatchResult(false, -1, -1, -1); }
        }

        public MatchResult(bool res, int length, int line, int column)
        {
            _len = length;
            _res = res;
            _line = line;
            _column = column;
        }

        public int Length
        {
            get { return _len; }
        }

        public bool Result
        {
            get { return _res; }
        }

        public int Column
        {
            get { return _column; }
        }

        public int Line
        {
            get { return _line; }
        }
    }
}
