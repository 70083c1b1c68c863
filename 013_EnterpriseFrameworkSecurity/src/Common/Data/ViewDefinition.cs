/*
 * View definition with a mapped, change-tracked long ID, name, namespace, description and version,
 * plus a ViewItems list that has no attributes and is null until assigned. Accept takes an
 * IViewDefinitionValidator, not the application repository validator that Application and the
 * actor and resource types use.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class ViewDefinition
    {
        [ProjectionMap("ViewDefinitionId")]
        [PropertyChangeTrack]
        public long ID { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Name { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Namespace { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Description { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Version { get; set; }

        public List<ViewItem> ViewItems { get; set; }

        public void Accept(IViewDefinitionValidator validator)
        {
            validator.Validate(this);
        }
    }
}
