using System.Collections.Generic;

namespace EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity
{
	/// <summary>
	/// Loads related (navigation) records on demand; refreshCollection requests a reload instead of
	/// reusing what is already loaded.
	/// </summary>
	public interface IPropertyLoader
	{
		/// <summary>
		/// Loads additional properties (nagivation properties) into entity
		/// </summary>
		ICollection<T> LoadProperty<T>(IBaseEntity master, string propertyName, bool refreshCollection) where T : IBaseEntity;
	}
}
