/*
 * Caches the list of known types from KnownTypeResolver: the first read of KnownTypes builds the
 * list, and later reads return the same list instance.
 */
namespace Common {
    using System;
    using System.Collections.Generic;
    using WcfUtils.CommonUtils;

    public static class KnownTypeHelper {
        private static List<Type> _knownTypes;

        public static List<Type> KnownTypes {
            get {
                if (_knownTypes != null)
                    return _knownTypes;

                var kr = new KnownTypeResolver();
                _knownTypes = kr.GetAllKnownTypes();

                return _knownTypes;
            }
        }
    }
}
