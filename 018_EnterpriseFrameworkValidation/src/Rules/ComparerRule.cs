/*
 * Passes a value only when it compares equal to the stored reference. With a null reference, null
 * and Guid.Empty match. A non-null value that is not IComparable returns -1, and an IComparable
 * one answers CompareTo(null), which the interface contract makes positive.
 */
using System;

namespace EnterpriseFramework.Validation.Rules
{
	public class ComparerRule:ValueBasedRule<object>,IComparable
	{
		private IComparable _reference;
		public ComparerRule(IComparable reference)
		{
			_reference = reference;
		}
        public override bool Execute(object value)
		{
			return ((IComparable)this).CompareTo(value) == 0;
		}
		int IComparable.CompareTo(object obj)
		{
			if (_reference == null)
			{
				if (obj == null || (obj is Guid && obj.Equals(Guid.Empty))) return 0;
				if (obj as IComparable == null)
				{
					if (_reference == null || (obj is Guid && obj.Equals(Guid.Empty)))
					{
						if (obj == null || (obj is Guid && obj.Equals(Guid.Empty))) return 0;
						return -1;
					}
					else
					{
						return _reference.CompareTo(obj);
					}
				}
				else
					return ((IComparable)obj).CompareTo(_reference);
			}
			else
			{
				// A non-null reference goes to the inherited Compare.
				return Compare(_reference, obj);
			}
		}
	}
}
