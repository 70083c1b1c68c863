/*
 * Declares a bindable list of entities tied to a master row, with a collection name, per-property
 * uniqueness checks, lookup of entities by ObjectState, and original property values read through
 * numbered change sessions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;

namespace EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity
{
	public interface IDataSource : IBindingList
	{
		bool FireTrackingEvents { get; set; }

		IPropertyLoader PropertyLoader { get; set; }

		IBaseEntity MasterRow { get; set; }

		string CollectionName { get; set; }

		bool IsUniqMember(IBaseEntity entity, string propertyName);
		/// <summary>
		/// Overload that takes reflected property metadata instead of a property name.
		/// </summary>
		bool IsUniqMember(IBaseEntity entity, PropertyInfo property);

		bool SingleRowChange { get; set; }

		string TranslateFieldName(string field);

		List<IBaseEntity> GetUpdatedEntities(ObjectState state);

		int ChangeSession { get; }
		int CreateNewChangeSession();
		T GetOriginalPropertyValue<T>(IBaseEntity entity, string propertyName);
		bool BoundedCollection { get; set; }
	}
}
