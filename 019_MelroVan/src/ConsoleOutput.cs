/*
 * Implements IOutput by forwarding each write straight to System.Console; Close has nothing to
 * release, and Dispose calls it and suppresses finalization.
 */
using System;

namespace MelroVan
{
    class ConsoleOutput : IOutput
    {
        #region IOutput Members

        public void WriteLine()
        {
            Console.WriteLine();
        }

        public void WriteLine(string text)
        {
            Console.WriteLine(text);
        }

        public void Write(string text)
        {
            Console.Write(text);
        }

        public void Close()
        {

        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
