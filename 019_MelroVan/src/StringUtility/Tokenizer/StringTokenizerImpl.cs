/*
 * Turns a string into tokens. It asks a TokenDetectorList which detector matches at the current
 * position, consumes that many characters, and wraps the text in a StringToken. Each ReadOne
 * raises AlreadReadOne, which advances the column. Matches that span lines hand back their final
 * line and column. Tokenize repeats Next until an EOF token appears.
 */
using System;
using System.Collections.Generic;
using MelroVan.StringUtility.Tokenizer.Detectors;
namespace MelroVan.StringUtility.Tokenizer
{
    class StringTokenizerImpl:IStringTokenizer
    {
        int _line;
        int _column;
        ISourceReader _source;
        TokenDetectorList _lstKeyword;
        void _data_AlreadReadOne(object sender, EventArgs e)
        {
            _column++;
        }
        public StringTokenizerImpl(string data,ITokenDetector[] detectors)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (detectors == null) throw new ArgumentNullException("detectors");
            _source = new StringSource(data);
            // createToken derives start columns from the column this handler advances, so it must
            // be attached before any read.
            _source.AlreadReadOne += new EventHandler(_data_AlreadReadOne);
            _lstKeyword = new TokenDetectorList();
            _lstKeyword.AddRange(detectors);
            Reset();
        }
        private void Reset()
        {
            _line = 1;
            _column = 1;
            _source.ResetPosition();
        }
        private StringToken createToken(ITokenDetector detector, DetectorType kind, string value)
        {
            // _column already points past the token, so the start is _column - length; for
            // example, "abc" read from column 1 leaves _column at 4, giving 1.
            return new StringToken(detector, kind, value, _line, _column - value.Length);
        }
        public StringToken Next()
        { 
            char ch = _source.LookAt(0);

            ITokenDetector detector = null;
            //test for keyword
            MatchResult result = _lstKeyword.HasKeyword(_source, _line, _column, out detector);
            if (result.Result)
            {
                // On a same-line match, the detector's column is adopted before reading. A
                // multi-line token keeps its start line, and the reported line and column apply
                // only after reading.
                if (_line == result.Line)
                    _column = result.Column;
                StringToken token = readKeyword(detector, result.Length);
                if (_line != result.Line)
                { _line = result.Line; _column = result.Column; }
                return token;
            }
            // Null means no detector matched here; Tokenize turns that into a FormatException.
            return null;
        }
        private StringToken readKeyword(ITokenDetector detector, int length)
        {
            int lastPos =  _source.Position ;
            for (int i = 0; i < length; i++)
                _source.ReadOne();
            // Detectors that are not StandardTokenDetector have no Type, so their tokens are
            // tagged Customized.
            DetectorType type =DetectorType.Customized  ;
            if (detector is StandardTokenDetector)
                type = (detector as StandardTokenDetector).Type ;
            return createToken(detector, type, _source.Substring(lastPos));
        }
        public StringToken[] Tokenize()
        {
            _source.ResetPosition();
            List<StringToken> list = new List<StringToken>();
            StringToken token;
            do
            {
                token = Next();
                if (token == null)
                    throw new FormatException(string.Format("Unrecognized character at line {0}, column {1}.", _line, _column));
                list.Add(token);
            } while (token.DetectorType != DetectorType.EOF);
            return list.ToArray();
        }
    }
}
