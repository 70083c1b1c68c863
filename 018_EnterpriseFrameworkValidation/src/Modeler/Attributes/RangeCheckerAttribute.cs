using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Provides a raw to define value range for validated value
    /// </summary>
    public abstract class RangeCheckerAttribute : ValueBasedAttribute
	{
		
		/// <summary>
		/// Ranges need no key; the id is null unless a subclass sets one.
		/// </summary>
		public RangeCheckerAttribute() : this(null)
		{
   		}

        public RangeCheckerAttribute(string id)
            : base(id)
		{
		}

    }
}
