/*
 * Provides a bindable record whose key is a plain stored number and which names no parent key
 * field.
 */
using System;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class ExtenderDTO:BindableDTO
    {
        public ExtenderDTO(object underlayEntity):base(underlayEntity){}
        public ExtenderDTO() : base() { }

        /// <summary>
        /// Always null, unlike PropertyEntityValue, which names its parent key field.
        /// </summary>
        public override string ParentKeyName
        {
            get { return null; }
        }
        public override long ParentKey
        {
            set { throw new NotImplementedException(); }

            get  {    throw new NotImplementedException(); }          
            
        }

        /// <summary>
        /// Backing store for the overridden Key; a write through either property changes the same
        /// value, so key and Key always agree.
        /// </summary>
        public long key { get; set; }

        public override long Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public override object Clone()
        {
            throw new NotImplementedException();
        }
    }
}
