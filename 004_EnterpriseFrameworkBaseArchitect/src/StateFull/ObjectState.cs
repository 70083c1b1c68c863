namespace EnterpriseFramework.BaseArchitect.DDD.Common.StateFull
{
	public enum ObjectState
	{
		Unchanged,
		Added,
		Modified,
		Deleted,
		/// <summary>
		/// Garbage is a state separate from Deleted.
		/// </summary>
		Garbage
	}
}
