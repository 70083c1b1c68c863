/*
 * Marker attribute that carries no data and can be applied only to properties.
 */
using System;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UniqMemberAttribute : Attribute
    {
        public UniqMemberAttribute()
        {
        }
    }
}
