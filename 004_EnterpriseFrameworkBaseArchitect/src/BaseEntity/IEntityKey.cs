/*
 * Exposes a single long Key that identifies an entity.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity
{
	public interface IEntityKey
	{
		long Key { get; set; }
	}
}
