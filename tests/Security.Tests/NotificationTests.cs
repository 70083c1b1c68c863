/*
 * Tests the notification services end to end. NotificationHostFixture starts Notification.Host as
 * a child process whose config is rewritten to free localhost ports, and it opens a WCF Sink that
 * records every message sent to the subscribers' NotifyTo and EndTo addresses. Each
 * NotificationTests test drives subscribe, status, renew, unsubscribe, fire and cancel calls
 * through small helpers, then reads deliveries back through Sink.WaitFor, which blocks until
 * enough matching items arrive or the timeout passes. The fixture is shared by the whole test
 * class, and Sink never removes items. So the tests that subscribe or fire give each topic a fresh
 * GUID suffix, which keeps another test's deliveries out of their matches.
 * EventMessageValidationTests checks the event validator without any host.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.Xml;
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Notification;
using EnterpriseFramework.Notification.Builder;
using EnterpriseFramework.Notification.Builder.Subscription.Parts;
using EnterpriseFramework.Notification.Elements;
using EnterpriseFramework.Notification.EventMessage;
using EnterpriseFramework.Notification.EventMessage.Validation;
using Xunit;

namespace Security.Tests
{
    [MessageContract]
    public class StockEvent : EventMessageBase
    {
        [MessageBodyMember]
        public string Symbol { get; set; }
    }

    /// <summary>
    /// Records what the notification services send to the subscribers' NotifyTo and EndTo.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Sink : IUniversalOneWay, IUniversalRequestReply
    {
        /// <summary>
        /// One received message. Topic is set only when a SubscriptionTopic header is present, and
        /// End only for WS-Eventing SubscriptionEnd messages.
        /// </summary>
        public class Item
        {
            public Uri To;
            public string Topic;
            public SubscriptionEnd End;
            /// <summary>
            /// A copy of the received headers, so tests can still read custom headers such as Tag
            /// after the message has been handled.
            /// </summary>
            public MessageHeaders Headers;
        }

        /// <summary>
        /// Guarded by locking the list itself, which is also the monitor that WaitFor waits on.
        /// </summary>
        readonly List<Item> _items = new List<Item>();

        /// <summary>
        /// The Push and End endpoints use the one-way contract and the Ack endpoint uses the
        /// request-reply one. Both routes record the message the same way.
        /// </summary>
        void IUniversalOneWay.Write(Message message) { Add(message); }

        void IUniversalRequestReply.Write(Message message) { Add(message); }

        void Add(Message message)
        {
            var item = new Item { To = message.Headers.To, Headers = new MessageHeaders(message.Headers) };
            // The header is found by name alone, in any namespace, and then read with the
            // namespace it was found under.
            var topic = message.Headers.FirstOrDefault(h => h.Name == "SubscriptionTopic");
            if (topic != null)
                item.Topic = message.Headers.GetHeader<string>(topic.Name, topic.Namespace);
            // Only end notices get their body deserialised. A non-null End is what WaitForEnds
            // filters on.
            if (message.Headers.Action == "http://schemas.xmlsoap.org/ws/2004/08/eventing/SubscriptionEnd")
                item.End = message.GetBody<SubscriptionEnd>();
            lock (_items)
            {
                _items.Add(item);
                // Wakes every waiting WaitFor call, and each one re-counts against its own
                // predicate.
                Monitor.PulseAll(_items);
            }
        }

        /// <summary>
        /// The items that match, once there are count of them or the time is up.
        /// </summary>
        public List<Item> WaitFor(Func<Item, bool> match, int count, int milliseconds = 10000)
        {
            // The deadline is fixed once. Wakeups that don't satisfy the count therefore never
            // lengthen the total wait.
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            lock (_items)
            {
                TimeSpan left;
                // The loop re-counts after each wake and recomputes the time left. When the
                // deadline passes, it stops with whatever has matched, which may be fewer than
                // count. For example, a call asking for 3 items within 1500 ms when only 2 arrive
                // waits the full 1500 ms and returns 2.
                while (_items.Count(match) < count && (left = until - DateTime.UtcNow) > TimeSpan.Zero)
                    Monitor.Wait(_items, left);
                // Returns every matching item, including items received before the call and any
                // beyond count, so callers must match on a unique topic or subscription id.
                return _items.Where(match).ToList();
            }
        }
    }

    /// <summary>
    /// Starts Notification.Host as the README command does (mono Notification.Host.exe console), from
    /// a copy whose config names free ports, and hosts the subscribers' sink here, all on localhost;
    /// a line to the host's input stops it.
    /// </summary>
    public class NotificationHostFixture : IDisposable
    {
        /// <summary>
        /// Binary encoding over net.tcp, shared by every client channel here and by the sink's
        /// endpoints. The timeouts cap how long a stuck call can hang a test.
        /// </summary>
        public static readonly Binding Binding = new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement())
        {
            OpenTimeout = TimeSpan.FromSeconds(30), SendTimeout = TimeSpan.FromSeconds(30),
            ReceiveTimeout = TimeSpan.FromSeconds(30), CloseTimeout = TimeSpan.FromSeconds(10)
        };

        /// <summary>
        /// Each Address call takes its own free port. Nobody's port has nothing opened on it, so it
        /// serves as an unreachable NotifyTo or EndTo.
        /// </summary>
        public readonly string SubscriptionManager, NotificationManager, Push, Ack, End, Nobody;
        public readonly Process Host;
        /// <summary>
        /// Filled by Hosted.Start through its out parameter. The first test expects it to contain
        /// both service addresses.
        /// </summary>
        public readonly string StartedLine;
        public readonly Sink Received = new Sink();
        readonly ServiceHost _sink;
        readonly string _home;

        static string Address(string path)
        {
            return "net.tcp://localhost:" + Hosted.FreePort() + path;
        }

        public NotificationHostFixture()
        {
            // Push, Ack and End below share the one /sink/ port and differ only by path, since a
            // single ServiceHost serves all three.
            SubscriptionManager = Address("/Notification/SubscriptionManager");
            NotificationManager = Address("/Notification/NotificationManager");
            var sink = Address("/sink/");
            Push = sink + "push";
            Ack = sink + "ack";
            End = sink + "end";
            Nobody = Address("/nobody");

            // A GUID-named temporary directory, so each fixture gets its own copy of the host.
            _home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "notification-" + Guid.NewGuid().ToString("N"))).FullName;
            // For each endpoint element, the fixed default addresses on ports 18731 and 18732 in
            // its address attribute are replaced by the free-port addresses, so the host listens
            // where the clients here connect.
            Host = Hosted.Start(_home, "Notification.Host.exe", config =>
            {
                foreach (var endpoint in config.Descendants("endpoint"))
                {
                    var address = endpoint.Attribute("address");
                    address.Value = address.Value
                        .Replace("net.tcp://localhost:18731/Notification/SubscriptionManager", SubscriptionManager)
                        .Replace("net.tcp://localhost:18732/Notification/NotificationManager", NotificationManager);
                }
            }, out StartedLine);

            // Passing the Sink instance to ServiceHost requires InstanceContextMode.Single, which
            // Sink declares. Every delivery therefore lands in the one Received object.
            _sink = new ServiceHost(Received);
            _sink.AddServiceEndpoint(typeof(IUniversalOneWay), Binding, Push);
            _sink.AddServiceEndpoint(typeof(IUniversalRequestReply), Binding, Ack);
            _sink.AddServiceEndpoint(typeof(IUniversalOneWay), Binding, End);
            _sink.Open();
        }

        /// <summary>
        /// The sink is aborted rather than closed. The directory is deleted last because it holds
        /// the host's copy, which Hosted.Stop must end first.
        /// </summary>
        public void Dispose()
        {
            _sink.Abort();
            Hosted.Stop(Host);
            Directory.Delete(_home, true);
        }
    }

    public class NotificationTests : IClassFixture<NotificationHostFixture>
    {
        /// <summary>
        /// Each test appends a GUID to this prefix to get a topic no other test uses.
        /// </summary>
        const string Topic = "stock-";
        readonly NotificationHostFixture _host;

        public NotificationTests(NotificationHostFixture host)
        {
            _host = host;
        }

        // Mono's host keeps the session of an aborted client open, and takes no new ones past its
        // session limit, so channels are closed.
        T Call<T>(Func<SubscriptionManagerClient, T> call)
        {
            // A new client is created for each call. The finally block closes it whether the call
            // returns or throws a fault.
            var client = new SubscriptionManagerClient(NotificationHostFixture.Binding, new EndpointAddress(_host.SubscriptionManager));
            try { return call(client); }
            finally { ServiceProvider.CloseChannel(client); }
        }

        /// <summary>
        /// Builds a subscribe request without a filter. Callers may add filters or custom headers
        /// before calling Build.
        /// </summary>
        SubscribeRequestBuilder Request(string topic, DeliveryMode mode, string notifyTo, TimeSpan expires, string endTo = null)
        {
            var builder = new SubscribeRequestBuilder();
            builder.AddTopic(topic);
            builder.AddDeliveryMode(mode);
            builder.AddEventSinkNotifyTo(notifyTo);
            // With no endTo given, end notices go to the fixture's End endpoint.
            builder.AddEventSinkReportTo(endTo ?? _host.End);
            builder.AddExpire(expires);
            return builder;
        }

        /// <summary>
        /// With symbol "IBM", the filter added below reads //t:Symbol = 'IBM', so only events whose
        /// Symbol body member equals IBM are delivered to that subscription.
        /// </summary>
        SubscribeResponse Subscribe(string topic, DeliveryMode mode, string notifyTo, TimeSpan expires, string symbol = null, string endTo = null)
        {
            var builder = Request(topic, mode, notifyTo, expires, endTo);
            if (symbol != null)
                builder.AddXPathFilter(new[] { new PrefixNameSpacePair("t", "http://tempuri.org/") }, "//t:Symbol = '" + symbol + "'");
            return Call(c => c.Subscribe(builder.Build()));
        }

        /// <summary>
        /// The service faults for an identifier it no longer holds. Tests use that fault to show a
        /// subscription was removed.
        /// </summary>
        StatusResponse GetStatus(SubscribeResponse subscription)
        {
            var builder = new StatusRequestBuilder();
            builder.AddIdentifier(subscription);
            return Call(c => c.GetStatus(builder.Build()));
        }

        void Unsubscribe(SubscribeResponse subscription)
        {
            var builder = new UnsubscribeRequestBuilder();
            builder.AddIdentifier(subscription);
            Call(c => c.Unsubscribe(builder.Build()));
        }

        /// <summary>
        /// The event is sent as a SOAP 1.2 / WS-Addressing 1.0 message with action urn:stock/price.
        /// SubscriptionTopic is the value subscriptions are matched against.
        /// </summary>
        void Fire(string topic, string symbol)
        {
            var message = TypedMessageConverter.Create(typeof(StockEvent), "urn:stock/price")
                .ToMessage(new StockEvent { SubscriptionTopic = topic, Symbol = symbol }, MessageVersion.Soap12WSAddressing10);
            var factory = new ChannelFactory<INotificationFireOperation>(NotificationHostFixture.Binding, _host.NotificationManager);
            var channel = factory.CreateChannel();
            try { channel.FireSubscription(message); }
            finally { ServiceProvider.CloseChannel((ICommunicationObject)channel); ServiceProvider.CloseChannel(factory); }
        }

        void Cancel(string topic)
        {
            var factory = new ChannelFactory<INotificationCancelOperation>(NotificationHostFixture.Binding, _host.NotificationManager);
            var channel = factory.CreateChannel();
            // The SourceCanceling reason and the "closing" text are what
            // CancelRemovesEachSubscriptionOfTheTopicAndEndsIt expects in each SubscriptionEnd.
            try { channel.CancelSubscription(new Uri(SubscriptionCancelReason.SourceCanceling), topic, "closing", "en-US"); }
            finally { ServiceProvider.CloseChannel((ICommunicationObject)channel); ServiceProvider.CloseChannel(factory); }
        }

        /// <summary>
        /// Matches end notices by the identifiers of the given subscriptions. For example, a count
        /// of 2 with a 5000 ms limit waits the full 5 s when only one matching end arrives.
        /// </summary>
        List<Sink.Item> WaitForEnds(int count, int milliseconds, params SubscribeResponse[] subscriptions)
        {
            var ids = subscriptions.Select(s => s.SubscriptionManager.Identifier.Value).ToList();
            return _host.Received.WaitFor(i => i.End != null && ids.Contains(i.End.SubscriptionManager.Identifier.Value), count, milliseconds);
        }

        [Fact]
        public void ReadmeCommandStartsBothServicesInOneProcess()
        {
            // The host process must still be running, and its start line must name both services.
            Assert.False(_host.Host.HasExited);
            Assert.Contains(_host.SubscriptionManager, _host.StartedLine);
            Assert.Contains(_host.NotificationManager, _host.StartedLine);
            var unknown = new StatusRequestBuilder();
            unknown.AddIdentifier(new Identifier());
            // An identifier that was never subscribed faults, with a message containing "doesn't
            // exist".
            Assert.Contains("doesn't exist", Assert.ThrowsAny<FaultException>(() => Call(c => c.GetStatus(unknown.Build()))).Message);
            // No subscription has this topic, so the test passes as long as the fire call does not
            // fault.
            Fire(Topic + Guid.NewGuid(), "IBM");
        }

        [Fact]
        public void SubscribeStoresTheSubscriptionWithItsExpiry()
        {
            // Taken before subscribing, so the expiry must lie between before + 10 min and now +
            // 10 min.
            var before = DateTime.UtcNow;
            var subscription = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            Assert.Equal(new Uri(_host.SubscriptionManager), subscription.SubscriptionManager.EndpointAddress.Uri);
            Assert.StartsWith("uuid:", subscription.SubscriptionManager.Identifier.Value.ToString());
            Assert.InRange(subscription.Expires.Value, before.AddMinutes(10), DateTime.UtcNow.AddMinutes(10));
            Assert.Equal(subscription.Expires.Value, GetStatus(subscription).Expires.Value);

            var request = Request(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10)).Build();
            // A request with no Expires is stored with DateTime.MaxValue as its expiry.
            request.Expires = null;
            Assert.Equal(DateTime.MaxValue, GetStatus(Call(c => c.Subscribe(request))).Expires.Value);
        }

        [Fact]
        public void StatusRenewAndUnsubscribe()
        {
            var subscription = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            Assert.Equal(subscription.Expires.Value, GetStatus(subscription).Expires.Value);

            var renew = new RenewRequestBuilder();
            renew.AddIdentifier(subscription.SubscriptionManager.Identifier);
            renew.AddExpires(TimeSpan.FromMinutes(20));
            var renewed = Call(c => c.Renew(renew.Build())).Expires.Value;
            // The renewal sets 20 minutes from now, while the original was 10 minutes from
            // subscribing, so the two differ by about 10 minutes. The 9 to 11 minute range absorbs
            // the time spent between the calls.
            Assert.InRange(renewed - subscription.Expires.Value, TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(11));
            Assert.Equal(renewed, GetStatus(subscription).Expires.Value);

            Unsubscribe(subscription);
            Assert.ThrowsAny<FaultException>(() => GetStatus(subscription));
        }

        [Fact]
        public void FiredEventReachesEachMatchingSubscriber()
        {
            var topic = Topic + Guid.NewGuid();
            // Four subscriptions: unfiltered push, IBM-only ack, MSFT-only push, and one on
            // another topic. Firing IBM on this topic should reach only the first two.
            Subscribe(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            Subscribe(topic, DeliveryMode.PushWithAck, _host.Ack, TimeSpan.FromMinutes(10), "IBM");
            Subscribe(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10), "MSFT");
            Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));

            Fire(topic, "IBM");

            Assert.Equal(2, _host.Received.WaitFor(i => i.Topic == topic, 2).Count);
            // A second wait of 1.5 s for a third item shows that no further delivery arrives.
            var received = _host.Received.WaitFor(i => i.Topic == topic, 3, 1500);
            // Ordinal ordering puts the …/sink/ack address before …/sink/push, since the two share
            // the same prefix.
            Assert.Equal(new[] { _host.Ack, _host.Push }, received.Select(i => i.To.ToString()).OrderBy(to => to));
        }

        [Fact]
        public void CustomHeadersReachTheDeliveredEventAndTheSubscriptionEnd()
        {
            var topic = Topic + Guid.NewGuid();
            var builder = Request(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            // The NotifyTo header should appear on delivered events and the ReportTo header on the
            // SubscriptionEnd. They are told apart here by their values.
            builder.AddCustomHeader(CustomHeaderType.NotifyTo, "Tag", "urn:sink", "event");
            builder.AddCustomHeader(CustomHeaderType.ReportTo, "Tag", "urn:sink", "end");
            var subscription = Call(c => c.Subscribe(builder.Build()));

            Fire(topic, "IBM");
            Assert.Equal("event", Assert.Single(_host.Received.WaitFor(i => i.Topic == topic, 1)).Headers.GetHeader<string>("Tag", "urn:sink"));
            Cancel(topic);
            Assert.Equal("end", Assert.Single(WaitForEnds(1, 10000, subscription)).Headers.GetHeader<string>("Tag", "urn:sink"));
        }

        [Fact]
        public void CancelRemovesEachSubscriptionOfTheTopicAndEndsIt()
        {
            var topic = Topic + Guid.NewGuid();
            var push = Subscribe(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            var ack = Subscribe(topic, DeliveryMode.PushWithAck, _host.Ack, TimeSpan.FromMinutes(10));

            Cancel(topic);

            var ends = WaitForEnds(2, 10000, push, ack);
            Assert.Equal(2, ends.Count);
            // End notices go to the ReportTo address, which Request defaults to the fixture's End.
            Assert.All(ends, e => Assert.Equal(new Uri(_host.End), e.To));
            Assert.All(ends, e => Assert.Equal(SubscriptionEndCode.SourceCanceling, e.End.Code));
            Assert.All(ends, e => Assert.Equal("closing", e.End.Reason));
            Assert.ThrowsAny<FaultException>(() => GetStatus(push));
            Assert.ThrowsAny<FaultException>(() => GetStatus(ack));
        }

        [Fact]
        public void ExpiredSubscriptionIsRemovedAndEnded()
        {
            // A 2-second expiry, well within the 10-second wait for its end notice.
            var subscription = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromSeconds(2));

            var end = Assert.Single(WaitForEnds(1, 10000, subscription));
            Assert.Equal(SubscriptionEndCode.TimeoutExpiration, end.End.Code);
            Assert.ThrowsAny<FaultException>(() => GetStatus(subscription));
        }

        [Fact]
        public void FailedDeliveryRemovesAndEndsTheSubscription()
        {
            var topic = Topic + Guid.NewGuid();
            // Nothing listens at Nobody, and PushWithAck delivery fails during the fire call. The
            // failure reaches the client as a fault, and the host then ends the subscription with
            // DeliveryFailure.
            var subscription = Subscribe(topic, DeliveryMode.PushWithAck, _host.Nobody, TimeSpan.FromMinutes(10));

            Assert.ThrowsAny<FaultException>(() => Fire(topic, "IBM"));

            var end = Assert.Single(WaitForEnds(1, 10000, subscription));
            Assert.Equal(SubscriptionEndCode.DeliveryFailure, end.End.Code);
            Assert.ThrowsAny<FaultException>(() => GetStatus(subscription));
        }

        [Fact]
        public void SubscribeStillWorksAfterTheHostLogsAnError()
        {
            // Its expiry can't reach EndTo, which the host logs before it lets the subscription go.
            var unreachable = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromSeconds(1), endTo: _host.Nobody);
            // Waits past the 1-second expiry so the host has tried, and failed, to send the end to
            // Nobody before the checks below.
            Thread.Sleep(3000);
            Assert.ThrowsAny<FaultException>(() => GetStatus(unreachable));

            var subscription = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromSeconds(2));
            Assert.Equal(SubscriptionEndCode.TimeoutExpiration, Assert.Single(WaitForEnds(1, 10000, subscription)).End.Code);
        }

        [Fact]
        public void FailedSubscribeLeavesNoSubscription()
        {
            var topic = Topic + Guid.NewGuid();
            var request = Request(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10)).Build();
            // Past what the expiry timer counts (the builder refuses it), so creating the timer fails.
            request.Expires = new Expires(DateTime.UtcNow.AddDays(100));
            Assert.ThrowsAny<FaultException>(() => Call(c => c.Subscribe(request)));

            // Fires on the topic of the refused request and waits 1.5 s to show that nothing is
            // delivered for it.
            Fire(topic, "IBM");
            Assert.Empty(_host.Received.WaitFor(i => i.Topic == topic, 1, 1500));
        }

        [Fact]
        public void UnsubscribedOrCancelledSubscriptionDoesNotExpireAfterwards()
        {
            // Both subscriptions would expire after 2 s. The single end expected within 5 s is the
            // cancel's SourceCanceling, which shows that neither one also times out and that
            // unsubscribing sends no end.
            var unsubscribed = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromSeconds(2));
            var topic = Topic + Guid.NewGuid();
            var cancelled = Subscribe(topic, DeliveryMode.Push, _host.Push, TimeSpan.FromSeconds(2));

            Unsubscribe(unsubscribed);
            Cancel(topic);

            var end = Assert.Single(WaitForEnds(2, 5000, unsubscribed, cancelled));
            Assert.Equal(SubscriptionEndCode.SourceCanceling, end.End.Code);
        }

        [Fact]
        public void RenewalThatNeverExpiresIsTaken()
        {
            var subscription = Subscribe(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            var renew = new RenewRequestBuilder();
            renew.AddIdentifier(subscription.SubscriptionManager.Identifier);
            // DateTime.MaxValue's ticks, marked as UTC, ask for a subscription that never expires.
            renew.AddExpires(new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc));

            Assert.Equal(DateTime.MaxValue, Call(c => c.Renew(renew.Build())).Expires.Value);
            Assert.Equal(DateTime.MaxValue, GetStatus(subscription).Expires.Value);
        }

        [Fact]
        public void UnsupportedDialectReachesTheClientAsTheServicesFault()
        {
            var builder = Request(Topic + Guid.NewGuid(), DeliveryMode.Push, _host.Push, TimeSpan.FromMinutes(10));
            builder.AddCustomFilter("urn:no-such-dialect", new PrefixNameSpacePair[0], "IBM");

            // An unknown filter dialect comes back as a typed fault whose detail lists the one
            // dialect the service supports, XPath 1.0.
            var fault = Assert.Throws<FaultException<SupportedDialect>>(() => Call(c => c.Subscribe(builder.Build())));
            Assert.Equal("FilteringRequestedUnavailable", fault.Code.SubCode.Name);
            Assert.Equal(new[] { "http://www.w3.org/TR/1999/REC-xpath-19991116" }, fault.Detail.Dialects);
        }

        [Fact]
        public void SubscribeBuilderRefusesMissingRepeatedAndTooDistantParts()
        {
            var builder = new SubscribeRequestBuilder();
            builder.AddTopic("stock");
            // Build refuses a request with no delivery mode, and a second AddTopic is refused at
            // once.
            Assert.Equal("DeliveryMode part is required.", Assert.Throws<BuildPartException>(() => builder.Build()).Message);
            Assert.Equal("Topic is already set.", Assert.Throws<BuildPartException>(() => builder.AddTopic("bonds")).Message);
            builder.AddDeliveryMode(DeliveryMode.Push);
            builder.AddEventSinkNotifyTo(_host.Push);
            builder.AddEventSinkReportTo(_host.End);
            builder.AddExpire(TimeSpan.FromDays(30));
            // A 30-day expiry is refused at Build time, while the 10-minute expiries used
            // elsewhere pass.
            Assert.Equal("Expire time is too big.", Assert.Throws<BuildPartException>(() => builder.Build()).Message);
        }
    }

    public class EventMessageValidationTests
    {
        /// <summary>
        /// Not derived from EventMessageBase and carries no message contract, though it has a
        /// SubscriptionTopic property. Validation reports two errors for it.
        /// </summary>
        class Untopical
        {
            public string SubscriptionTopic { get; set; }
        }

        [Fact]
        public void ValidatesAnEventMessage()
        {
            // With true, invalid input throws; here a valid StockEvent simply yields no errors.
            Assert.Empty(new EventMessageValidator().Validate(new StockEvent { SubscriptionTopic = "stock", Symbol = "IBM" }, true).Errors);
        }

        [Fact]
        public void RefusesMessagesWithoutTopicHeaderOrValue()
        {
            var validator = new EventMessageValidator();
            // With false, problems are returned in Errors instead of being thrown.
            Assert.Equal(2, validator.Validate(new Untopical { SubscriptionTopic = "stock" }, false).Errors.Count);
            Assert.Throws<EventMessageValidationException>(() => validator.Validate(new StockEvent { SubscriptionTopic = " " }, true));
            // After the throw, validator.Result still holds the single error for the blank topic.
            Assert.Single(validator.Result.Errors);
        }
    }
}
