/*
 * Tracks an object's ObjectState and the names of its changed properties.
 */
using System.Collections.Generic;

namespace EnterpriseFramework.BaseArchitect.DDD.Common.StateFull
{
	public interface IStateFull
	{
		ObjectState ObjectState { get; set; }
		List<string> ChangedProperties { get; set; }
	}
}
