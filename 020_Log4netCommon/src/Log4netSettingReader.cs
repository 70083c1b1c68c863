/*
 * Fetches the AspectFilter from the logging service over a short-lived WCF channel, passing a new
 * ServiceContext; any failure yields null, and the factory is handed to
 * ServiceProvider.CloseChannel whether or not the call succeeded.
 */
namespace Log4net.Common
{
    using System.ServiceModel;
    using EnterpriseFramework.Client.ServiceProvider;

    public class Log4netSettingReader
    {
        public AspectFilter GetFilterSetting()
        {
            ChannelFactory<ILog4netWcfAppender> channelFactory = null;
            try
            {
                channelFactory = new ChannelFactory<ILog4netWcfAppender>("");
                ILog4netWcfAppender proxy = channelFactory.CreateChannel();
                return proxy.GetAspectFilterSetting(new WcfUtils.ServiceContext());
            }
            catch
            {
                // Callers get null instead of an exception, so they must treat null as no filter
                // available.
                return null;
            }
            finally
            {
                // Closing the factory also closes the channels it created.
                ServiceProvider.CloseChannel(channelFactory);
            }
        }
    }
}
