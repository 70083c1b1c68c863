using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;

namespace EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity
{
	/// <summary>
	/// Event data for a proposed property change that a handler can veto by setting Cancel;
	/// CurrentValue and ProposedValue are settable, so a handler can replace the proposed value.
	/// </summary>
	public class PropertyChangingCancelEventArgs : PropertyChangingEventArgs
	{
		public PropertyChangingCancelEventArgs(string name, object currentValue, object proposedValue)
			: base(name)
		{
			// Starts uncancelled, so the change goes ahead unless some handler sets Cancel.
			Cancel = false;
			CurrentValue = currentValue;
			ProposedValue = proposedValue;
		}

		public object CurrentValue { get; set; }
		public object ProposedValue { get; set; }
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Combines edit-state tracking, change notification, validation errors, a numeric key and
	/// cloning into one contract for business objects.
	/// </summary>
	public interface IBaseEntity : IStateFull, INotifyPropertyChanged, INotifyPropertyChanging, IDataErrorInfo, IEntityKey, ICloneable
	{
		ICollection Collection { get; set; }

		/// <summary>
		/// Returns All relations (Child Collections) of current entity
		/// </summary>
		/// <param name="onlyLoaded">
		///true --> Just loaded relations
		/// </param>
		/// <returns>
		///List of related data sources
		/// </returns>
		List<IDataSource> GetRelation(bool onlyLoaded = false);

		/// <summary>
		/// Specified relation force to reload
		/// </summary>
		/// <param name="relationName">
		/// relatoin name as string
		/// </param>
		void ReloadRelation(string relationName);
		/// <summary>
		/// Keys are long; ParentKey and MasterKey link this record to its parent or master record
		/// by key, alongside the MasterRow reference.
		/// </summary>
		long ParentKey { get; set; }
		long MasterKey { get; set; }
		IBaseEntity MasterRow { get; set; }
		IBaseEntity MainMasterRow { get; }

		bool ManualTracking { get; set; }

		/// <summary>
		/// Property Changing Event
		/// </summary>
		event EventHandler<PropertyChangingCancelEventArgs> PropertyChanging;

		/// <summary>
		/// External errors are keyed by column, one message per key, and are kept apart from errors
		/// the entity raises itself.
		/// </summary>
		void AddExternalError(string columnKey, string error);
		void ClearExternalError();
		Dictionary<string, string> GetExternalErrors();

		/// <summary>
		/// silent is meant to set the value without raising change notifications.
		/// </summary>
		void SetPropertyValue(string propertyName, object Value, bool silent = false);

		object GetPropertyValue(string propertyName);

		bool Validate();

		T GetOriginalPropertyValue<T>(string propertyName);

	}
}
