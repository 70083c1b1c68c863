using System;

namespace EnterpriseFramework.Notification.Repository
{
    /// <summary>
    ///     This is kind of a database context. It synchronizes the access to 
    ///     the internal collections. All the code that access the in-memory
    ///     collections must implement the methods defined here locally to
    ///     make the access correctly synchronized.
    ///     
    ///     This interfaces works with ReaderWriterLock class. Always make sure 
    ///     to release the lock in a finally block.
    /// </summary>
    public interface IIndexedMemoryContext
    {
        /// <summary>
        ///     If there is a writer lock, blocks until lock is available for reader.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        void AcquireReaderLock(TimeSpan timeout);

        /// <summary>
        ///     Releases the lock that is acquired for reader.
        /// </summary>
        void ReleaseReaderLock();

        /// <summary>
        ///     If there is a writer lock or there are reader locks.
        ///     blocks until lock is available for writer.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        void AcquireWriterLock(TimeSpan timeout);

        /// <summary>
        ///     Releases the lock that is acquired for writer.
        /// </summary>
        void ReleaseWriterLock();

        /// <summary>
        ///     Gets the resource watchers.
        /// </summary>
        IWatcherCollection Watchers { get; }
    }
}
