/*
 * A WCF client for the subscription manager contract, in which every operation passes the request
 * straight through to the channel and returns its response unchanged. It has three constructors,
 * for the default endpoint configuration, a named endpoint configuration, or an explicit binding
 * and address.
 */
using System;

using System.ServiceModel;

using System.ServiceModel.Channels;

using EnterpriseFramework.Notification.Elements;
using WcfUtils.ClientUtils;

namespace EnterpriseFramework.Notification
{
	public class SubscriptionManagerClient : ClientBase<ISubscriptionManager>, ISubscriptionManager
	{
		public SubscriptionManagerClient()
		{
			// Each constructor runs this on the channel factory right after the base constructor,
			// before any operation can create the channel.
			ChannelProvider.FixChannellFactoryAddress<ISubscriptionManager>(ChannelFactory);
		}

		public SubscriptionManagerClient(string configurationName) : base(configurationName) 
		{
			ChannelProvider.FixChannellFactoryAddress<ISubscriptionManager>(ChannelFactory);
		}

		public SubscriptionManagerClient(Binding binding, EndpointAddress address) : base(binding, address) 
		{
			ChannelProvider.FixChannellFactoryAddress<ISubscriptionManager>(ChannelFactory);
		}

		/// <summary>
		/// Each of the four operations makes a single synchronous call on the channel, with no
		/// local checks, and any communication or fault exception reaches the caller as is.
		/// </summary>
		public SubscribeResponse Subscribe(SubscribeRequest request)
		{
			return Channel.Subscribe(request);
		}

		public StatusResponse GetStatus(StatusRequest request)
		{
			return Channel.GetStatus(request);
		}

		public RenewResponse Renew(RenewRequest request)
		{
			return Channel.Renew(request);
		}

		public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
		{
			return Channel.Unsubscribe(request);
		}

	}
}
