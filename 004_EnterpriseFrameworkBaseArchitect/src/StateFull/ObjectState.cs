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
		Garbage,
		/// <summary>
		/// Other names of Added and Deleted, read by Helper.IsNewEntity and EntityTransfer.
		/// </summary>
		New = Added,
		Delete = Deleted
	}
}
