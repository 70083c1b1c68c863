/*
 * ISourceScanner peeks at characters relative to Position without consuming them. ISourceReader
 * adds consuming reads, a per-read event, substring extraction and rewinding.
 */
using System;

namespace MelroVan.StringUtility.Tokenizer
{
    public interface ISourceScanner
    {
        char LookAt(int count);
        int Position { get; }
        int Count { get; }
    }
    public interface ISourceReader:ISourceScanner
    {
        event EventHandler AlreadReadOne;
        char ReadOne();
        string Substring(int lastPos);
        void ResetPosition();
    }
}
