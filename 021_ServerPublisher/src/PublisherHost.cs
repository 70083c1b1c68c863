using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using WcfUtils;
using System.Threading.Tasks;
using Service.Publisher;

namespace Server.Publisher
{
    partial class PublisherHost : RendanixServiceBase
    {
        public PublisherHost()
        {
            InitializeComponent();
        }

        ServiceHost publisher = null;

        /// <summary>
        /// Relies on LoadServices having run, since publisher is null until then.
        /// </summary>
        protected override void OnStop()
        {
            publisher.Close();
        }

        /// <summary>
        /// Opens the WCF host before the data load, so clients can connect while
        /// PublisherService.Load runs on a background task. Errors from that task are logged
        /// when it faults.
        /// </summary>
        public override void LoadServices()
        {
            try
            {
                publisher = new ServiceHost(typeof(PublisherService));

                publisher.Open();
                Task.Factory.StartNew(new PublisherService().Load)
                    .ContinueWith(t => Common.LogHandler.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                // Host start-up failures are logged, then rethrown so the caller sees them.
                Common.LogHandler.Error(ex);
                throw;
            }
            Console.WriteLine("publishe server has started");
            Console.ReadLine();
        }

        public override void Log(string message)
        {
            Common.LogHandler.Info(message);
        }
    }
}
