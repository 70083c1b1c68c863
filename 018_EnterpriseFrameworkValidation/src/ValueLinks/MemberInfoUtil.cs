/*
 * Finds a member by name on target's runtime type. A null type array selects the first public
 * property or field with that name. A non-null array selects a public method with exactly those
 * parameter types.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal class MemberInfoUtil
    {
        public static MemberInfo Find(object target, string memberName, params Type[] argType)
        {
            if (argType == null)
            {
                MemberInfo[] members = target.GetType().GetMember(memberName);
                foreach (MemberInfo member in members)
                {
                    if (member.MemberType == MemberTypes.Property || member.MemberType == MemberTypes.Field)
                        return member;
                }
            }
            else
            {
                try
                {
                    MethodInfo mi = target.GetType().GetMethod(memberName, argType);
                    return mi;
                }
                catch
                {
                }
            }
            // Methods never satisfy the null-array branch, and a lookup that throws falls through
            // to this exception.
            throw new Exception(string.Format("Could not find a member in object called '{0}'", memberName));
        }
    }
}
