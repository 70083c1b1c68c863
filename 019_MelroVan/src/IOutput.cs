using System;

namespace MelroVan
{
    /// <summary>
    /// capable to write data to files ,console or other anything since it extendable
    /// </summary>
    public interface IOutput : IDisposable
    {
        /// <summary>
        /// Writes only a line break, while Write adds text without one.
        /// </summary>
        void WriteLine();
        void WriteLine(string text);
        void Write(string text);
        void Close();
    }
}
