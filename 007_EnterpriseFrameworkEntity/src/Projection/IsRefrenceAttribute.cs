/*
 * Marker attribute with no members; only its presence carries meaning.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;

    public class IsRefrenceAttribute : Attribute
    {
    }
}
