using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace EnterpriseFramework.Entity.Projection
{
    internal sealed partial class EF6FromEntityObject
    {
        /// <summary>
        /// The reverse of FromDataTransferObject's CreateEntityKey and CreateReferenceEntityKey:
        /// writes the entity's EntityKey into the DTO properties marked EntityKeyAttribute, and
        /// the EntityKey of each "&lt;ReferenceEntityType name&gt;Reference" into those marked
        /// EntityRefAttribute.
        /// </summary>
        private void CreateEntityKeyRef(TypeMap map, object source, object target)
        {
            if (this.Policy.CreateEntityKey)
            {
                var founds = new PropertyFinder().ListFoundProperty(typeof(EntityKeyAttribute), target, target.GetType());
                foreach (var found in founds)
                {
                    var attr = found.Attribute as EntityKeyAttribute;
                    // With a map, or several key attributes, only those of the entity's type are read.
                    if ((map != null || founds.Length > 1) && !attr.ReferenceEntityType.IsAssignableFrom(source.GetType()))
                        continue;
                    var key = attr.KeyName == null ? found.PropertyInfo.Name : attr.KeyName;
                    if (Property.ReadPropertyInfo(source, key, false) == null && this.IsIgnored(key))
                        continue;
                    SetKeyValue(((EntityObject)source).EntityKey, key, found, target);
                }
            }
            if (this.Policy.CreateEntityReference)
            {
                var founds = new PropertyFinder().ListFoundProperty(typeof(EntityRefAttribute), target, target.GetType());
                foreach (var found in founds)
                {
                    var attr = found.Attribute as EntityRefAttribute;
                    var key = attr.KeyName == null ? found.PropertyInfo.Name : attr.KeyName;
                    var propertyName = attr.ReferenceEntityType.Name + "Reference";
                    var sourceProperty = Property.ReadPropertyInfo(source, propertyName, false);
                    if (sourceProperty == null)
                        continue;
                    var entityRefence = sourceProperty.GetValue(source, null) as EntityReference;
                    if (entityRefence != null)
                        SetKeyValue(entityRefence.EntityKey, key, found, target);
                }
            }
        }

        /// <summary>
        /// A missing or temporary key has no values, so the DTO property keeps what it holds.
        /// </summary>
        private static void SetKeyValue(EntityKey entityKey, string keyName, FoundProperty found, object target)
        {
            if (entityKey == null || entityKey.EntityKeyValues == null)
                return;
            var member = entityKey.EntityKeyValues.FirstOrDefault(m => m.Key == keyName);
            if (member != null)
                found.PropertyInfo.SetValue(target, member.Value, null);
        }
    }
}
