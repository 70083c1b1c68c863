using System;
using System.Runtime.Serialization;

namespace MelroVan
{
    /// <summary>
    /// MelroVanException Class
    /// </summary>
    public class MelroVanException : Exception
    {
        /// <summary>
        /// Needed so the exception can be deserialized across AppDomain or remoting boundaries.
        /// </summary>
        protected MelroVanException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MelroVanException()
        {

        }

        /// <summary>
        /// MelroVanException Constructor
        /// </summary>
        /// <param name="msg"></param>
        public MelroVanException(string msg)
            : base(msg)
        {

        }

        /// <summary>
        /// MelroVanException Constructor
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="inner"></param>
        public MelroVanException(string msg, Exception inner)
            : base(msg, inner)
        {
        }
    }
}
