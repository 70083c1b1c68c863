/*
 * Reports whether the wrapped object's runtime type implements an interface, matching by the
 * interface's full-name string. Both HasInterface overloads pass a name to Type.FindInterfaces
 * with a filter that compares each interface's ToString result against it. A match therefore needs
 * the namespace-qualified name, such as "System.IDisposable", and a short name finds nothing.
 */
using System;

namespace MelroVan
{
    public class InterfaceFinder
    {
        private object _obj;
        
        public InterfaceFinder(object obj)
        {
            _obj = obj;
        }

        public bool HasInterface(Type inf)
        {
            System.Reflection.TypeFilter filter = new System.Reflection.TypeFilter(MyInterfaceFilter);
            Type[] ifaces = _obj.GetType().FindInterfaces(filter, inf.ToString());
            return ifaces.Length > 0;
        }
        
        public bool HasInterface(string inf)
        {
            System.Reflection.TypeFilter filter = new System.Reflection.TypeFilter(MyInterfaceFilter);
            Type[] ifaces = _obj.GetType().FindInterfaces(filter, inf);
            return ifaces.Length > 0;
        }

        private bool MyInterfaceFilter(Type typeObj, Object criteriaObj)
        {
            if (typeObj.ToString() == criteriaObj.ToString())
                return true;
            else
                return false;
        }

    }
}
