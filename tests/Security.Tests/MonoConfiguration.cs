using System.Configuration;
using System.Reflection;
using System.Web.Hosting;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Security.Tests.MonoConfiguration", "Security.Tests")]
// The tests start WCF hosts of their own on localhost; under Mono they run one collection at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Under Mono the first touch of System.Web (WebHostingHelper.IsHosted, reached by every
    /// ServiceContext and LoginCredential.CurrentLogin) puts System.Web's configuration system in
    /// place, which in the test host reads machine.config only. Before any test runs, System.Web is
    /// touched once and the test assembly's configuration is put back.
    /// </summary>
    public class MonoConfiguration : XunitTestFramework
    {
        public MonoConfiguration(IMessageSink messageSink)
            : base(messageSink)
        {
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (field == null)
                return;
            var own = field.GetValue(null);
            var hosted = HostingEnvironment.IsHosted;
            field.SetValue(null, own);
        }
    }
}
