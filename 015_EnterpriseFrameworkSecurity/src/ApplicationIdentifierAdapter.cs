/*
 * Produces IApplicationIdentifier values from three sources: an application looked up by resource
 * name through the repository, the nearest ApplicationIdentifierAttribute on the call stack, or
 * any object that exposes Name, Namespace and Version as public properties or fields. The private
 * constructor reads such an object once by reflection and keeps the three values as strings, so
 * later changes to the source object are not seen. Create hands back an object unchanged when it
 * already implements the interface.
 */
using System;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using System.Reflection;

namespace EnterpriseFramework.Security
{
    public class ApplicationIdentifierAdapter : IApplicationIdentifier
    {
        public static IApplicationIdentifier GetApplication(string resourceName)
        {
            Application app = Repository.Instance.Applications.GetApplicaionByResource(resourceName);
            // If the lookup yields null, the constructor leaves all three values null rather than
            // failing.
            return new ApplicationIdentifierAdapter(app);
        }

        public static IApplicationIdentifier CurrentAttribute
        {
            get
            {
                // Each read walks the current call stack again; nothing is cached between calls.
                IApplicationIdentifier result = new ApplicationIdentifierAttributeFinder().FindNearest();
                if (result == null)
                {
                    throw new Exception("Could not find any ApplicationIdentifierAttribute");
                }
                return result;
            }
        }

        public static bool IsAttributeDefined
        {
            get
            {
                // The same stack walk as CurrentAttribute, but a miss gives false instead of an
                // exception, so checking and then reading walks the stack twice.
                IApplicationIdentifier result = new ApplicationIdentifierAttributeFinder().FindNearest();
                return result != null;
            }
        }

        public static IApplicationIdentifier Create(object obj)
        {
            if (obj is IApplicationIdentifier)
                return (IApplicationIdentifier)obj;
            else
                return new ApplicationIdentifierAdapter(obj);
        }

        private ApplicationIdentifierAdapter(object obj)
        {
            // A null source yields an adapter whose Name, Namespace and Version are all null.
            if (obj == null)
                return;
            // The source must expose all three members, because CreateField throws as soon as one
            // is missing as both a property and a field.
            _name = GetName(obj);
            _ns = GetNamespace(obj);
            _version = GetVersion(obj);
        }

        private static string GetName(object obj)
        {
            // A null member value becomes a null string, and any other value goes through
            // ToString, so an int field holding 3 becomes "3".
            object result = CreateField(obj, "Name");

            if (result == null)
                return null;

            return result.ToString();
        }


        private static string GetNamespace(object obj)
        {
            object result = CreateField(obj, "Namespace");

            if (result == null)
                return null;

            return result.ToString();
        }

        private static string GetVersion(object obj)
        {
            object result = CreateField(obj, "Version");

            if (result == null)
                return null;

            return result.ToString();
        }

        private string _ns;
        private string _name;
        private string _version;

        private static object CreateField(object obj, string name)
        {
            object result = null;
            // A property is tried first and takes precedence over a public field of the same name.
            var settingPropInfo = obj.GetType().GetProperty(name);
            if (settingPropInfo == null)
            {
                var settingFieldInfo = obj.GetType().GetField(name);
                if (settingFieldInfo == null)
                    throw new Exception("Can not create adapter field for the procided object");
                result = settingFieldInfo.GetValue(obj);
            }
            else
            {
                // The null index argument reads the property as a plain, non-indexed property.
                result = settingPropInfo.GetValue(obj, null);
            }
            return result;
        }

        #region IApplicationIdentifier Members

        public string Namespace
        {
            get { return _ns; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Version
        {
            get { return _version; }
        }

        #endregion
    }
}
