/*
 * Collects token detectors for a piece of text and builds a tokenizer from them. BuildTokenizer
 * first checks that at least one detector was added and that one of them is an EndOfFileDetector,
 * and throws MelroVanException otherwise. It then passes the text and the detectors, in the order
 * they were added, to StringTokenizerImpl.
 */
using System.Collections.Generic;
using MelroVan.StringUtility.Tokenizer.Detectors;
using MelroVan.License;
using System.Security.Permissions;

namespace MelroVan.StringUtility.Tokenizer
{
    [LicensedLibrary(SecurityAction.Demand)]
    public class StringTokenizerBuilder
    {
        public const char EOF = '\0';
        public const string DefaultSymbolsString = @"=+-/,.*~!@#$%`^&(){}[]:;<>?|\";
        private List<ITokenDetector> _lstDetectors;
        private string _data;

        public StringTokenizerBuilder(string data)
        {
            _data = data;
            _lstDetectors = new List<ITokenDetector>();
        }

        public void AddTokenDetector(ITokenDetector detector)
        {
            _lstDetectors.Add(detector);
        }

        public void AddTokenDetector(string alias, ITokenDetector detector)
        {
            // The alias is written onto the detector object itself, so adding the same detector
            // twice leaves both entries with the last alias.
            detector.Alias = alias;
            _lstDetectors.Add(detector);
        }

        public IStringTokenizer BuildTokenizer()
        {
            validateDetectorEmptyList();
            validateEndOfFileDetectorExistance();

            // ToArray copies the list, so detectors added after this call do not reach the built
            // tokenizer.
            StringTokenizerImpl tokenizer = new StringTokenizerImpl(_data, _lstDetectors.ToArray());
            return tokenizer;
        }

        private void validateDetectorEmptyList()
        {
            if (_lstDetectors.Count == 0)
                throw new MelroVanException("use AddTokenDetector method to add some detectors");
        }

        private void validateEndOfFileDetectorExistance()
        {
            foreach (ITokenDetector det in _lstDetectors)
            {
                if (det is Detectors.EndOfFileDetector)
                    return;
            }
            throw new MelroVanException("an EndOfFileDetector is required");
        }
    }
}
