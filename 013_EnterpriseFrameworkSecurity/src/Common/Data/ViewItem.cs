/*
 * Item of a view definition with a mapped, change-tracked long ID, name and description. Accept
 * hands it to the IViewDefinitionValidator overload for ViewItem.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class ViewItem
    {
        [ProjectionMap("ViewItemId")]
        [PropertyChangeTrack]
        public long ID { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Name { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Description { get; set; }

        public void Accept(IViewDefinitionValidator validator) 
        {
            validator.Validate(this);
        }
    }
}
