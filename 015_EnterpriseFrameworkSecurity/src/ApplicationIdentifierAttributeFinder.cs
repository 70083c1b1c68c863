/*
 * Finds the ApplicationIdentifierAttribute nearest to the running code. It walks the current call
 * stack from the innermost frame outward, which starts with FindNearest itself and its callers. In
 * each frame it checks the method, then its declaring type, then that type's assembly, and it
 * stops at the first hit, so a method-level attribute wins over one on its class or assembly. It
 * returns null when no frame carries the attribute.
 */
using System.Diagnostics;
using System.Reflection;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security
{
    internal class ApplicationIdentifierAttributeFinder
    {
        internal IApplicationIdentifier FindNearest()
        {
            ApplicationIdentifierAttribute result = null;

            StackTrace trace = new StackTrace();
            StackFrame[] frames = trace.GetFrames();

            foreach (StackFrame frame in frames)
            {
                result = GetAttribute(frame.GetMethod());
                if (result == null)
                {
                    result = GetAttribute(frame.GetMethod().DeclaringType);
                    if (result == null)
                        result = GetAttribute(frame.GetMethod().DeclaringType.Assembly);
                }

                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        internal ApplicationIdentifierAttribute GetAttribute(ICustomAttributeProvider provider)
        {
            // Inheritance is requested, so an attribute on a base class also counts. Only the
            // first entry is used, since AllowMultiple is false.
            object[] atts = provider.GetCustomAttributes(typeof(ApplicationIdentifierAttribute), true);

            if (atts.Length == 0)
                return null;
            else
                return atts[0] as ApplicationIdentifierAttribute;
        }

    }
}
