/*
 * Finds the types that the WCF serializer should accept as known types by scanning the
 * application's bin directory. It starts with a dictionary type and the DataSet and DataTable
 * types. It then loads every DLL whose file name contains "Common", except a few excluded names,
 * and keeps each class whose topmost base class below object either carries DataContractAttribute
 * or has one of a fixed list of names. Under ASP.NET hosting the bin directory is taken from this
 * assembly's own location, otherwise from the AppDomain base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Web.Hosting;

namespace WcfUtils.CommonUtils
{
    /// <summary>
    /// 类型解析器
    /// </summary>
    public class KnownTypeResolver
    {

        /// <summary>
        /// True when the name fails the skip pattern and passes the restrict pattern; since the
        /// restrict pattern is ".*", only the skip pattern decides, e.g. "System.Data, ..." gives
        /// false and "Shop.Common, ..." gives true.
        /// </summary>
        private bool Matches(string assemblyFullName)
        {
            return !Matches(assemblyFullName, assemblySkipLoadingPattern)
                && Matches(assemblyFullName, assemblyRestrictToLoadingPattern);
        }

        private bool Matches(string assemblyFullName, string pattern)
        {
            // Case-insensitive, so "system.xml" is caught by ^System as well.
            return Regex.IsMatch(assemblyFullName, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        //跳过的程序集。
        string assemblySkipLoadingPattern = @"^System|^mscorlib|^Microsoft|^AjaxControlToolkit|^Antlr3|^Autofac|^AutoMapper|^Castle|^ComponentArt|^CppCodeProvider|^DotNetOpenAuth|^EntityFramework|^EPPlus|^FluentValidation|^ImageResizer|^itextsharp|^log4net|^MaxMind|^MbUnit|^MiniProfiler|^Mono.Math|^MvcContrib|^Newtonsoft|^NHibernate|^nunit|^Org.Mentalis|^PerlRegex|^QuickGraph|^Recaptcha|^Remotion|^RestSharp|^Rhino|^Telerik|^Iesi|^TestDriven|^TestFu|^UserAgentStringLibrary|^VJSharpCodeProvider|^Web|^Introp";
        string assemblyRestrictToLoadingPattern = ".*";
        


        /// <summary>
        /// 所有可能的knowntype类
        /// </summary>
        /// <returns></returns>
        public List<System.Type> GetAllKnownTypes()
        {
            var result = new List<System.Type>();
            
            AddSpecialKnownType(result);

            //这里是必须knowntype的类的后缀，当然可以继续添加
            var typeSuff = new List<string>();
            // Names are stored in lower case and compared with a lowercased type name, so matching
            // ignores case but needs the whole name, not just its ending.
            typeSuff.Add("BaseDTO".ToLower());
            typeSuff.Add("DTOContainer".ToLower());
            typeSuff.Add("DTOContainerDM".ToLower());
            typeSuff.Add("BaseEntity".ToLower());
            typeSuff.Add("ResourceDTO".ToLower());            
            typeSuff.Add("ActorDTO".ToLower());
            typeSuff.Add("ResourceMemberDTO".ToLower());
            
            string binDirectory = string.Empty;

            //判断是不是web application
            if (HostingEnvironment.IsHosted)
            {//是web程序
                // CodeBase is a file URI; UriBuilder.Path keeps escapes such as %20, which
                // UnescapeDataString turns back into spaces before the directory is taken.
                var executingPath = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                binDirectory = Path.GetDirectoryName(Uri.UnescapeDataString(executingPath.Path));

                
            }
            else
            {//非web程序
                binDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }

            List<string> dlls = new List<string>();
            // Only the top directory is searched, and the pattern also returns non-DLL files such
            // as .pdb or .xml, which the next filter drops.
            dlls.AddRange(Directory.GetFiles(binDirectory, "*Common*", SearchOption.TopDirectoryOnly));
            
            // Example: "Shop.Common.dll" is kept, while "Shop.Common.pdb" and any path containing
            // "dl.common" or "microsoft.practices." are removed; all checks run on the lowercased
            // full path.
            var filterDlls = dlls.Where(item => !item.ToLower().Contains("dl.common")).Where(item => !item.ToLower().Contains("microsoft.practices.")).Where(item => item.ToLower().EndsWith(".dll")).ToList();

            foreach (var item in filterDlls)
            {
                // An assembly that fails to load or to list its types is skipped; types already
                // added from it before a later failure stay in the result.
                try
                {
                    Assembly a = Assembly.LoadFrom(item);
                    foreach (var type in a.GetTypes().Where(t=>t.IsClass))
                    {
                        //指到最顶层的Base类型
                        System.Type baseT = type;
                        System.Type currentType = baseT;

                        // Walks up to the class just below object: for C : B : A, currentType ends
                        // as A; for a class deriving straight from object it stays the class
                        // itself.
                        while (!baseT.Equals(typeof(object)))
                        {
                            currentType = baseT;                            
                            baseT = baseT.BaseType;
                        }

                        //判断Base类型是不是Datacontract类型
                        var attribute = currentType.GetCustomAttributes(typeof(DataContractAttribute), true).FirstOrDefault();

                        // The test runs on that top base class, not on the class itself, and
                        // GetCustomAttributes with inherit true also counts an attribute declared
                        // higher up.
                        if (typeSuff.Contains(currentType.Name.ToLower()) || attribute != null)
                        {
                            // Prevents duplicates, including the three types added before the
                            // scan.
                            if (!result.Contains(type))
                            {
                                result.Add(type);
                            }
                        }                        
                    } 
                }
                catch
                {                    
                }
                
            }
            return result;
        }

        /// <summary>
        /// 添加常见的类型
        /// </summary>
        /// <param name="result"></param>
        private void AddSpecialKnownType(List<System.Type> result)
        {
            // Added before the scan, so these three are in the result even when no matching DLL is
            // found.
            result.Add(typeof(Dictionary<string, object>));
            result.Add(typeof(System.Data.DataSet));
            result.Add(typeof(System.Data.DataTable));
        }
    }
}
