/*
 * Groups PersistenceBox instances for one save call and supplies Validate, a conversion step that
 * remembers every object it has handed out. Validate converts an IEntityBase through
 * DataSourceAssembler, or wraps any other object as its own result. It then drops objects returned
 * by an earlier call, so when boxes use it as their Validate, each object is queued at most once
 * across them. Errors collected from boxes are joined in LocalErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.ConfirmationResult;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.Common.Base
{
    [DataContract]
    public class PersistencePakage
    {
        /// <summary>
        /// Every object Validate has returned so far; Contains uses Equals, so objects that compare
        /// equal count as the same.
        /// </summary>
        private IList<object> allObject = new List<object>();

        public AssemblerConvertionResult Validate(object sender)
        {
            // A sender seen before yields null, which makes PersistenceBox queue nothing for it.
            if (!allObject.Contains(sender))
            {
                AssemblerConvertionResult res = null;
                IList<object> newRes = new List<object>();
                res = getRealObject(sender);

                if (res == null)
                    return null;

                // Filters in place: e.g. a first call returning A and B keeps both, while a later
                // call converting to B and C keeps only C.
                if (res.Result != null)
                {
                    foreach (var item in res.Result)
                    {
                        if (!allObject.Contains(item))
                        {
                            allObject.Add(item);
                            newRes.Add(item);
                        }
                    }
                    res.Result.Clear();
                    foreach (var item in newRes)
                    {
                        res.Result.Add(item);
                    }
                }
                return res;
            }
            else
                return null;
        }

        List<string> LocalErrors = new List<string>();

        public PersistencePakage()
        {
            PersitEnities = new List<PersistenceBox>();
        }

        /// <summary>
        /// The new box has no Validate, so the item is queued as it is; a persistType outside the
        /// three members leaves the box empty, and AddBox then drops it.
        /// </summary>
        public PersistencePakage(object Item, PersistType persistType)
        {
            PersitEnities = new List<PersistenceBox>();

            if (Item != null)
            {
                PersistenceBox box = new PersistenceBox();

                switch (persistType)
                {
                    case PersistType.Remove:
                        box.AddRemoveEntity(Item);
                        break;
                    case PersistType.Insert:
                        box.AddNewEntity(Item);
                        break;
                    case PersistType.Update:
                        box.AddModifyEntity(Item);
                        break;
                }
                AddBox(box);
            }
        }

        private AssemblerConvertionResult getRealObject(object Item)
        {
            AssemblerConvertionResult realObject = null;
            // Conversion needs both an IEntityBase and an assembler; otherwise the item itself
            // becomes the only result.
            if (Item is IEntityBase && DataSourceAssembler != null)
            {
                IEntityBase entityBase = Item as IEntityBase;
                realObject = DataSourceAssembler.Convert(entityBase, entityBase.UnderlayEntity);
            }
            else
            {
                realObject = new AssemblerConvertionResult();
                realObject.Result.Add(Item);
            }
            return realObject;
        }

        [DataMember]
        public IList<PersistenceBox> PersitEnities { get; private set; }

        /// <summary>
        /// The box's errors are always copied, but the box is kept only if it holds at least one
        /// entity.
        /// </summary>
        public void AddBox(PersistenceBox box)
        {
            if (box.LocalErrors != null && box.LocalErrors.Count > 0)
                LocalErrors.AddRange(box.LocalErrors.ToArray());
            if (box.DeletedEnities.Count > 0 || box.NewEnities.Count > 0 || box.ModifyEnities.Count > 0)
                PersitEnities.Add(box);
        }

        /// <summary>
        /// One error per line; empty when there are none.
        /// </summary>
        public string LocalErrorMessage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (LocalErrors != null && LocalErrors.Count > 0)
                {
                    foreach (var item in LocalErrors)
                    {
                        sb.AppendLine(item);
                    }
                }
                return sb.ToString();
            }
        }

        [DataMember]
        public bool HasServerError { get; set; }

        [DataMember]
        public string ServerError { get; set; }

        [DataMember]
        public ConfirmationResult ConfirmationResult { get; set; }

        /// <summary>
        /// Not serialized; it must be set before Validate is called for IEntityBase items to be
        /// converted.
        /// </summary>
        public ISmartDataSourceAssemblerBase DataSourceAssembler { get; set; }
    }

    public enum PersistType
    {
        Remove = 1,
        Insert = 2,
        Update = 3
    }
}
