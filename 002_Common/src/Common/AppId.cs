/*
 * Holds an application's name, namespace, version and integer scope in settable properties that
 * start at fixed defaults. CurrentAppInfo reads the "CurrentAppInfo" slot of the current AppDomain
 * and casts it. It returns null when nothing is stored there and throws InvalidCastException when
 * another type is stored.
 */
namespace Common
{
    public sealed class AppId
    {
        public string Name
        {
            get { return name; }
            set { name=value; }
        }

        public string Namespace
        {
            get { return _namespace; }
            set { _namespace = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public int Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        public static AppId CurrentAppInfo
        {
            get
            {
                var obj =  System.AppDomain.CurrentDomain.GetData("CurrentAppInfo");
                return (AppId) obj;
            }
        }

        private string name = "name 2";
        private string _namespace = "ns 2";
        private string _version = "1.0.0.0";
        private int _scope = 8;
    }
}
