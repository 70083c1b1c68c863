/*
 * Holds one token produced by a detector: its text, kind, source line and column, and the detector
 * itself. Value reads the QuotedStringDetector's shared _removeQuote flag to decide whether to
 * strip quotes. The static helpers drop tokens by kind or glue token texts back together.
 * joinOrConcat clears that flag while reading each quoted token, so the rebuilt text keeps its
 * quotes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelroVan.StringUtility.Tokenizer.Detectors;

namespace MelroVan.StringUtility.Tokenizer
{
    public class StringToken
    {
        private int _line;
        private int _column;
        private string _value;
        private DetectorType _kind;
        private ITokenDetector _detector;

        public StringToken(ITokenDetector detector, DetectorType type, string value, int line, int column)
        {
            _detector = detector;
            _kind = type;
            _value = value;

            _line = line;
            _column = column;
        }

        public int Column
        {
            get { return _column; }
        }

        public ITokenDetector Detector
        {
            get { return _detector; }
        }

        public DetectorType DetectorType
        {
            get { return _kind; }
        }

        public int Line
        {
            get { return _line; }
        }

        public string Value
        {
            get 
            { 
                // Quoted tokens must carry a QuotedStringDetector, because its _removeQuote flag
                // decides the result. When the flag is set, the opening and closing quotes are
                // stripped, so "\"ab\"" becomes "ab". A string left open at end of input has no
                // closing quote: after its opening quote it ends in an even run of quotes, each
                // pair an escaped quote, so "\"ab" becomes "ab".
                if(_kind == DetectorType.QuotedString)
                {
                    QuotedStringDetector det = Detector as QuotedStringDetector;
                    if (det._removeQuote)
                    {
                        // quotes counts the run of '"' at the end, after the first character. For
                        // the 6-character text "a""b", the trimmed rest is 4 long and quotes is 1.
                        // The result is a""b, with the doubled quote kept.
                        int quotes = _value.Length - 1 - _value.Substring(1).TrimEnd('"').Length;
                        return _value.Substring(1, _value.Length - (quotes % 2 == 1 ? 2 : 1));
                    }
                    else
                        return _value;
                }
                return _value; 
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Value: {0}\r\n", Value);
            sb.AppendFormat("Line: {0}\r\n", Line);
            sb.AppendFormat("Column: {0}\r\n", Column);
            return sb.ToString();
        }

        /// <summary>
        /// Returns the tokens whose DetectorType is not among types, in their original order; a
        /// null types array throws ArgumentNullException.
        /// </summary>
        public static StringToken[] Filter(StringToken[] all, params DetectorType[] types)
        {
            if (types == null)
                throw new ArgumentNullException("types");

            List<StringToken> lst = new List<StringToken>();
            foreach (StringToken token in all)
            {
                if (Array.IndexOf(types, token.DetectorType) != -1)
                    continue;

                lst.Add(token);
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Keeps only the tokens that are not end-of-file, end-of-line or whitespace.
        /// </summary>
        public static StringToken[] FilterEmpty(StringToken[] args)
        {
            return Filter(args, DetectorType.EOF, DetectorType.EOL, DetectorType.WhiteSpace);
        }

        public static string Concat(StringToken[] all)
        {
            return Concat(all, 0, all.Length);
        }

        public static string Concat(StringToken[] all, int startIndex)
        {
            return Concat(all, startIndex, all.Length);
        }

        public static string Concat(StringToken[] all, int startIndex, int count)
        {
            return joinOrConcat(null, all, startIndex, count);
        }

        public static string Join(string separator, StringToken[] all)
        {
            return Join(separator, all, 0, all.Length);
        }

        public static string Join(string separator, StringToken[] all, int startIndex)
        {
            return Join(separator, all, startIndex, all.Length);
        }

        public static string Join(string separator, StringToken[] all, int startIndex, int count)
        {
            return joinOrConcat(separator, all, startIndex, count);
        }

        private static string joinOrConcat(string separator, StringToken[] all, int startIndex, int count)
        {
            StringBuilder sb = new StringBuilder();
            // count works as an exclusive end index, not a length: Join(",", t, 2, 4) joins t[2]
            // and t[3]. This is why the shorter overloads pass all.Length.
            for (int i = startIndex; i < count; i++)
            {
                StringToken token = all[i];
                QuotedStringDetector det = token.Detector as QuotedStringDetector;
                // A detector's state is shared by every token it produced, so the flag is saved,
                // cleared for this read and put back afterwards; Value then returns the text with
                // its quotes.
                bool lastQuote = false;
                if (det != null)
                {
                    lastQuote = det._removeQuote;
                    det._removeQuote = false;
                }
                sb.Append(token.Value);
                // No separator goes after index count - 1, so joining a, b and c with ", " gives
                // "a, b, c".
                if (separator != null && i < count - 1)
                    sb.Append(separator);
                if (det != null)
                    det._removeQuote = lastQuote;
            }
            return sb.ToString();
        }
    }
}
