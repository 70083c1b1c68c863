/*
 * Resource member that describes an operation by its signature and a byte type code; ResourceID
 * has no projection attribute.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Operation : ResourceMember
    {
        [ProjectionMap]
        public string Signature { get; set; }

        [ProjectionMap]
        public byte Type { get; set; }

        public int ResourceID { get; set; }

        public override string ToString()
        {
            // When Signature equals Name the base text is used, so Name and Signature "Save" with
            // Type 1 give "Save; type=1"; with Signature "Save(int)" it gives "Save.Save(int);
            // type=1".
            if (this.Signature == this.Name)
                return base.ToString() + "; type=" + Type.ToString();
            else
                return this.Name + "." + this.Signature + "; type=" + Type.ToString();
        }
    }
}
