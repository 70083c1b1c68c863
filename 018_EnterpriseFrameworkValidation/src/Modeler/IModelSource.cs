using System.Linq;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Modeler
{
    /// <summary>
    /// Interface for retrieving model from physical source.
    /// </summary>
    public interface IModelSource
    {
        /// <summary>
        /// Returns the rule model references read from the physical source.
        /// </summary>
        IRuleModelReference[] ReadModel();
    }
}
