/*
 * An ordered list of characters that the tokenizer detectors use for starter and end characters.
 * Characters are appended in order, and duplicates are kept. Contains does a linear scan. Case
 * folding for Contains is fixed at construction, while the static CompareChar takes its flag on
 * each call.
 */
using System;
using System.Collections.Generic;

namespace MelroVan.StringUtility.Tokenizer
{
    public class CharsSequence
    {
        List<char> _symbolChars;
        bool _ignoreCase;
        public CharsSequence(char[] chars, bool ignoreCase)
        {
            _symbolChars = new List<char>();
            _ignoreCase = ignoreCase;
            // AddRange ignores a null array, so a null chars gives an empty sequence.
            AddRange(chars);
        }
        public static bool CompareChar(char ch1, char ch2, bool ignoreCase)
        {
            if (!ignoreCase)
                return ch1 == ch2;
            // Both sides are lowered, so 'A' and 'a' compare equal when ignoreCase is true.
            return Char.ToLower(ch1) == Char.ToLower(ch2);
        }
        public char[] ToArray()
        {
            // Returns a new array, so detectors can index it without altering the sequence.
            return _symbolChars.ToArray();
        }
        public int Length
        {
            get { return _symbolChars.Count; }
        }
        public CharsSequence(bool ignoreCase)
        {
            _symbolChars = new List<char>();
            _ignoreCase = ignoreCase;
        }

        public void AddRange(char[] chars)
        {
            if (chars == null)
                return;
            foreach (char ch in chars)
                Add(ch);

        }
        public void Add(char ch)
        {
            _symbolChars.Add(ch);
            
        }
        public bool Contains(char ch)
        {
            for (int i = 0; i < _symbolChars.Count; i++)
            {
                if (_ignoreCase)
                {
                    if (Char.ToLower(_symbolChars[i]) == Char.ToLower(ch))
                        return true;
                }
                else
                {
                    if (_symbolChars[i] == ch)
                        return true;
                }
            }
            return false;
        }
    }
}
