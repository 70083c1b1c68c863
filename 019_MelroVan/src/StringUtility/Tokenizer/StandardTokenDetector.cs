/*
 * Base class for token detectors. Each detector holds a DetectorType and an alias, which defaults
 * to the type's enum name. Subclasses supply CanActivateWith, a quick test on the first character,
 * and Match, the full scan. TokenDetectorList calls Match only on detectors whose CanActivateWith
 * accepted the current character.
 */
using System;
using MelroVan.StringUtility.Tokenizer.Detectors;

namespace MelroVan.StringUtility.Tokenizer
{
    public abstract class StandardTokenDetector : ITokenDetector
    {
        private MelroVan.StringUtility.Tokenizer.Detectors.DetectorType _type;
        private string _name;

        public abstract bool CanActivateWith(char ch);
        public abstract MatchResult Match(ISourceScanner stream, int line, int column);

        public StandardTokenDetector(MelroVan.StringUtility.Tokenizer.Detectors.DetectorType type)
            : this(type.ToString(), type)
        {}

        public StandardTokenDetector(string alias, MelroVan.StringUtility.Tokenizer.Detectors.DetectorType type)
        {
            _name = alias;
            _type = type;
        }

        #region ITokenDetector Members

        public string Alias
        {
            get { return _name; }
            set { _name = value; }
        }

        public Detectors.DetectorType Type
        {
            get { return _type; }
        }

        #endregion
    }
}
