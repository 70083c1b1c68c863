/*
 * Event data holding the added object. The parameterless constructor leaves AddedObject null until
 * it is set.
 */
namespace EnterpriseFramework.Entity.Synchronization
{
    using System;

    public class RecordAddedEventArgs : EventArgs
    {
        public RecordAddedEventArgs()
        {
        }

        public RecordAddedEventArgs(object aObject)
        {
            this.AddedObject = aObject;
        }

        public object AddedObject { get; set; }
    }
}
