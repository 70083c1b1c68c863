/*
 * Detects tokens that open with starter characters and run to end characters, and reports them as
 * Patterned. In concrete mode, starter and end are exact adjacent sequences, the token includes
 * the end sequence, and it may span lines. In non-concrete mode, a starter character activates it,
 * and the token runs up to but not including the first end character, or to the end of input.
 * Comparisons fold case unless caseSensitive is set.
 */
using System;

namespace MelroVan.StringUtility.Tokenizer.Detectors
{
    public class KnwonStarterEndDetector : StandardTokenDetector
    {
        bool _caseSensitive;
        bool _concrete=false;
        CharsSequence _starters;
        CharsSequence _ends;
        public KnwonStarterEndDetector(CharsSequence starters,CharsSequence endsWith,bool caseSensitive,bool concrete)
            : base(DetectorType.Patterned)
        {
            _caseSensitive = caseSensitive;
            _starters =starters ;
            _ends = endsWith;
            _concrete = concrete;
        }
        public KnwonStarterEndDetector(string start, string end,bool caseSensitive,bool concrete)
            : this(new CharsSequence(start.ToCharArray(),!caseSensitive), new CharsSequence(end.ToCharArray(),!caseSensitive), caseSensitive,concrete)
        {
        }
        protected CharsSequence EndsWith
        {
            get { return _ends; }
            set { _ends = value; }
        }
        public bool CompareChar(char ch1, char ch2)
        {
            if (_caseSensitive)
                return ch1 == ch2;
            else return Char.ToLower(ch1) == Char.ToLower(ch2);
        }

        public override MatchResult Match(ISourceScanner stream, int line, int column)
        {
            if(_concrete )
            {
                return concreteMatch(stream,line,column );
            }
            
            return nonConcreteMatch(stream, line, column);
        }
        private MatchResult concreteMatch(ISourceScanner stream, int line, int column)
        {
            int length = 0;
            int startIndex =  0;
            char[] starterChars = _starters .ToArray();
            char[] endsWith = _ends.ToArray();
            int addTo = 0;
            // The starter must begin at offset 0. Any other result means no match, including -1
            // when the starter is absent or its characters are not adjacent.
            int foundIndex = findMatchOf(stream, startIndex, starterChars,ref addTo);
            if (foundIndex != 0)
                return MatchResult.False ;
            startIndex = foundIndex + starterChars.Length;
            for(int i=startIndex ;i< stream.Count- stream.Position; i++)
            {
                int foundEnds = findMatchOf(stream, i, endsWith, ref addTo);
                if (foundEnds == -1)
                {
                    // addTo stays -1 when the end's first character never occurs, so no match is
                    // possible. Otherwise the search resumes past that partial hit, because i++
                    // moves to addTo + 1.
                    if (addTo == -1)
                        break;
                    i = addTo;
                    continue;
                }
                else
                {
                    length = foundEnds + endsWith.Length ;
                    // If EndOfLineDetector counts any breaks between starter and end, the line
                    // advances by that count and the column is set to 1.
                    int count = EndOfLineDetector.Count(stream, foundIndex, foundEnds);
                    if (count > 0)
                        column = 1;
                    line += count;
                    return new MatchResult(true, length, line, column);
                }
            }
            return MatchResult.False;
        }
        /// <summary>
        /// all chars are located in order without no char in between
        /// </summary>
        private int findMatchOf(ISourceScanner stream, int startIndex, char[] chs, ref int addToNext)
        {
            // Returns the offset of chs[0] when each following character sits directly after the
            // previous one, else -1. addToNext gets that offset only once a second character is
            // checked, so a one-character chs leaves it -1.
            addToNext = -1;
            int result = indexOf(stream, startIndex, chs[0]);
            if (result == -1)
                return -1;
            int last = result;
            int recs;
            for(int i=1;i<chs.Length ;i++)
            {
                recs = last + 1;
                recs= indexOf(stream, recs, chs[i]);
                addToNext = result ;
                if (recs == -1 || recs-last>1)
                    return -1;
                last = recs;
            }
            return result;
        }
        private int indexOf(ISourceScanner stream, int startIndex, char ch)
        {
            for(int i=startIndex ;i< stream .Count ;i++)
            {
                if (CharsSequence.CompareChar(ch, stream.LookAt(i), !_caseSensitive))
                    return i;
            }
            return -1;
        }
        private MatchResult nonConcreteMatch(ISourceScanner stream,int line,int column)
        {
            int length = 0;
            bool found = false;
            char[] endsWith = _ends.ToArray();
            // Starts one past the position, so the activating first character is never taken as an
            // end.
            for (int i = stream.Position+1; i < stream.Count; i++)
            {
                char ch = stream.LookAt(i-stream .Position);
                if (_ends.Contains(ch))
                {
                    // The end character is excluded: with end ' ' on "#abc def" at Position 0, the
                    // space at i = 4 gives length 4, "#abc".
                    length = i - stream.Position;
                    found = true;
                    break;
                }
                else if (i == stream.Count - 1)
                {
                    // With no end character, the token runs through the last input character.
                    length = i - stream.Position+1;
                    found = true;
                    break;
                }
            }
            if (!found)
                return MatchResult.False;
            return new MatchResult(true, length, line, column);
        }
        public override bool CanActivateWith(char ch)
        {
            return _starters.Contains(ch);
        }
    }
        
}
