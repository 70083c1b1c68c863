/*
 * Serves a string as a token source with a cursor. LookAt peeks ahead of the cursor without moving
 * it and returns '\0' once past the end. ReadOne returns the character at the cursor, advances by
 * one and raises AlreadReadOne after each read. Substring returns the text from an earlier
 * position up to the cursor.
 */
using System;

namespace MelroVan.StringUtility.Tokenizer
{
    /// <summary>
    /// Source Reader From A String
    /// </summary>
    class StringSource : ISourceReader, ISourceScanner
    {
        private int _pos = 0;
        string _data;
        public event EventHandler AlreadReadOne;

        public StringSource(string text)
        {
            _data = text;
        }

        #region ISourceReader Members

        public int Count
        {
            get { return _data.Length; }
        }

        public char LookAt(int count)
        {
            //if the position is at the end of the string, return \0, do not throw exception
            if (_pos + count >= _data.Length) return '\0';
            return _data[_pos + count];
        }

        public char ReadOne()
        {
            // Unlike LookAt, reading past the end here throws IndexOutOfRangeException.
            char ch = _data[_pos++];
            if (AlreadReadOne != null) AlreadReadOne(this, EventArgs.Empty);
            return ch;
        }

        public string Substring(int lastPos)
        {
            // For example, with lastPos 2 and Position 5 this returns the three characters at 2, 3
            // and 4.
            return _data.Substring(lastPos, Position - lastPos);
        }

        public int Position
        {
            get { return _pos; }
        }

        public void ResetPosition()
        {
            _pos = 0;
        }
        #endregion
    }
}
