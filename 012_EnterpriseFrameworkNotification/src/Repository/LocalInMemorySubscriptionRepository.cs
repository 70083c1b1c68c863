/*
 * Keeps subscriptions in memory as watchers in the shared context's watcher collection, each with
 * its own expiry timer. Every operation takes the context's writer lock, waiting up to ten
 * seconds, and releases it in a finally block. When a timer expires, or Create replaces an older
 * non-duplex subscription, the watcher deletes itself through RepositoryAccess.Delete. It then
 * raises ResourceDeleted, which the repository answers by cancelling the subscription as timed
 * out. These paths take the writer lock again on a thread that already holds it, so the lock must
 * allow nested writer acquisition.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using EnterpriseFramework.Notification.Elements;
using EnterpriseFramework.Log;
using System;
using System.Collections.Specialized;

namespace EnterpriseFramework.Notification.Repository
{
    public class LocalInMemorySubscriptionRepository : SubscriptionRepositoryManager, IRepositoryAccess
    {
        /// <summary>
        /// Defaults to 50; the constructor overrides it from "maxSubscriptions". A value that isn't
        /// a parsable string sets it to 0, since int.TryParse writes 0 on failure.
        /// </summary>
        private int _maxNumberOfSubscriptions = 50;
        public LocalInMemorySubscriptionRepository()
            : this(null)
        { }

        public LocalInMemorySubscriptionRepository(HybridDictionary config)
            : base(config)
        {
            if (Properties.Contains("maxSubscriptions"))
                int.TryParse(Properties["maxSubscriptions"] as string, out _maxNumberOfSubscriptions);
        }

        /// <summary>
        /// Returns true on success and otherwise throws; reason is always null.
        /// </summary>
        bool IRepositoryAccess.Create(ResourceDescriptor rd, Subscription resource, out string reason)
        {
            reason = null;

            try
            {
                ResourceDescriptorWatcher watcher = new ResourceDescriptorWatcher(rd, resource);
                watcher.ResourceDeleted +=
                    new EventHandler<ResourceDeletedEventArgs>(watcher_ResourceDeleted);

                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                IList<ResourceDescriptorWatcher> list =
                    Context.Watchers.List(rd.Topic);

                if (!rd.Duplex) // Non-duplex subscriptions renew.
                {
                    foreach (ResourceDescriptorWatcher w in list)
                    {
                        if (w.Subscription.Delivery.NotifyTo.Uri.ToString() == resource.Delivery.NotifyTo.Uri.ToString()
                            && w.Subscription.Filter.Query == resource.Filter.Query)
                        {
                            // Runs the full expiry path on this thread, all while Create holds the
                            // writer lock: Delete removes the old watcher and stops its timer,
                            // then ResourceDeleted cancels it.
                            w.TimerExpired();
                            break;
                        }
                    }
                }

                // Created under the lock, before the watcher is stored, so a subscription whose timer
                // can't be created is not kept. An expiry that fires early blocks on the writer lock
                // until Create releases it.
                watcher.CreateTimer(this);

                Context.Watchers.Add(watcher);

                return true;
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Runs inside TimerExpired under the writer lock. A new processor with empty settings
        /// cancels the deleted subscription with the WS-Eventing Expiration code and reason
        /// "Timeout".
        /// </summary>
        void watcher_ResourceDeleted(object sender, ResourceDeletedEventArgs e)
        {
            NotificationManagerOperationProcessor processor =
                new NotificationManagerOperationProcessor(this, new HybridDictionary());
            processor.CancelSubscription(
                new Uri("http://schemas.xmlsoap.org/ws/2004/08/eventing/Expiration"),
                "Timeout",
                null,
                e.Resource);
        }

        /// <summary>
        /// Rejects a null or empty topic with a FaultException before any lock is taken. Returns a
        /// new list of the stored Subscription objects, which is empty when the topic has no
        /// watchers.
        /// </summary>
        IList<Subscription> IRepositoryAccess.ListByTopic(string topic)
        {
            if (topic == null || topic.Length == 0)
                throw new FaultException("Null or empty topic is not allowed.");

            IList<Subscription> ret = new List<Subscription>();

            try
            {
                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                IList<ResourceDescriptorWatcher> list = Context.Watchers.List(topic);

                foreach (ResourceDescriptorWatcher w in list)
                    ret.Add(w.Subscription);

                return ret;
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Finds the watcher by SubscriptionId alone and returns null when none matches.
        /// </summary>
        Subscription IRepositoryAccess.Delete(ResourceDescriptor rd)
        {
            try
            {
                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                ResourceDescriptorWatcher res = Context.Watchers.Remove(rd.SubscriptionId);
                if (res == null)
                    return null;
                else
                {
                    // Its timer stops with it, or the removed subscription would still end as expired.
                    res.StopTimer();
                    return res.Subscription;
                }
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Removes every watcher listed for the topic, stops each timer and returns their
        /// subscriptions. No ResourceDeleted is raised, so these are not reported as expired.
        /// Watchers.List is read before the lock is taken.
        /// </summary>
        IList<Subscription> IRepositoryAccess.Cancel(string topic)
        {
            IList<ResourceDescriptorWatcher> list =
                Context.Watchers.List(topic);

            List<Subscription> ret = new List<Subscription>();

            try
            {
                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                foreach (ResourceDescriptorWatcher w in list)
                {
                    Context.Watchers.Remove(w.ResourceDescriptor.SubscriptionId);
                    w.StopTimer();
                    ret.Add(w.Subscription);
                }

                return ret;
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Copies only the new Expires onto the stored descriptor and restarts its timer; returns
        /// false for an unknown id.
        /// </summary>
        bool IRepositoryAccess.Expire(ResourceDescriptor rd)
        {
            try
            {
                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                ResourceDescriptorWatcher watcher =
                    Context.Watchers.Find(rd.SubscriptionId);

                if (watcher != null)
                {
                    watcher.ResourceDescriptor.Expires = rd.Expires;
                    watcher.RenewTimer();
                    return true;
                }

                return false;
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, so a caller's changes don't reach the
        /// stored descriptor; returns null for an unknown id.
        /// </summary>
        ResourceDescriptor IRepositoryAccess.FindResourceDescriptor(ResourceDescriptor rd)
        {
            try
            {
                Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                ResourceDescriptorWatcher watcher =
                    Context.Watchers.Find(rd.SubscriptionId);

                if (watcher == null)
                    return null;
                else
                    return new ResourceDescriptor(watcher.ResourceDescriptor);
            }
            finally
            {
                Context.ReleaseWriterLock();
            }
        }

        #region IRepositoryAccess Members


        /// <summary>
        /// The IRepositoryAccess methods are explicit, so they can be called only through an
        /// interface reference. This property supplies one, and watchers call Delete through it.
        /// </summary>
        public override IRepositoryAccess RepositoryAccess
        {
            get { return this; }
        }


        #endregion
    }

    #region ResourceDescriptorWatcher
    /// <summary>
    /// Pairs one subscription with its descriptor and expiry timer. CreateTimer must run before
    /// RenewTimer or TimerExpired, since it creates the timer and records the repository they use.
    /// </summary>
    public class ResourceDescriptorWatcher : ITimeoutCallback
    {
        private WatchdogContext _timer;
        private ResourceDescriptor _rd;
        private Subscription _resource;
        private SubscriptionRepositoryManager _repository;
        public event EventHandler<ResourceDeletedEventArgs> ResourceDeleted;

        public ResourceDescriptor ResourceDescriptor
        {
            get { return _rd; }
            set { _rd = value; }
        }

        public Subscription Subscription
        {
            get { return _resource; }
            set { _resource = value; }
        }

        public ResourceDescriptorWatcher(ResourceDescriptor rd, Subscription resource)
        {
            _rd = rd;
            _resource = resource;
        }

        /// <summary>
        /// Stops the timer and starts it again at the descriptor's current Expires in local time.
        /// If that is DateTime.MinValue or MaxValue, the timer stays stopped. Throws if CreateTimer
        /// has not run.
        /// </summary>
        public void RenewTimer()
        {
            if (_timer == null)
                throw new Exception("Timer has not been created yet. Use CreateTimer to create a new timer.");

            _timer.Timer.Stop();
            DateTime tempDateTime = ((DateTime)this.ResourceDescriptor.Expires).ToLocalTime();
            if (tempDateTime != DateTime.MinValue && tempDateTime != DateTime.MaxValue)
            {
                _timer.Timer.Renew(tempDateTime);
            }
        }

        /// <summary>
        /// Stops the expiry timer of a subscription that leaves the repository.
        /// </summary>
        public void StopTimer()
        {
            if (_timer != null)
                _timer.Timer.Stop();
        }

        /// <summary>
        /// A second call throws. The timer starts only when the local expiry is neither
        /// DateTime.MinValue nor MaxValue, so such a subscription is kept without expiring.
        /// </summary>
        public void CreateTimer(SubscriptionRepositoryManager repository)
        {
            if (_timer != null)
                throw new Exception("Timer can be created only once.");

            _repository = repository;
            _timer = new WatchdogContext();
            _timer.Create();
            DateTime tempDateTime = this.ResourceDescriptor.Expires.ToLocalTime();
            if (tempDateTime != DateTime.MinValue && tempDateTime != DateTime.MaxValue)
            {
                _timer.Timer.Start(tempDateTime, this);
            }
        }

        /// <summary>
        /// Deletes the subscription through the repository, then raises ResourceDeleted with the
        /// repository as sender. The event is raised whether or not Delete still found the watcher.
        /// Exceptions from either step are logged, not rethrown.
        /// </summary>
        public void TimerExpired()
        {
            try
            {
                _repository.Context.AcquireWriterLock(TimeSpan.FromSeconds(10));
                _repository.RepositoryAccess.Delete(this.ResourceDescriptor);
                if (ResourceDeleted != null)
                {
                    ResourceDeletedEventArgs e =
                        new ResourceDeletedEventArgs(this.ResourceDescriptor, Subscription);
                    ResourceDeleted(_repository, e);
                }
            }
            catch (Exception exp)
            {
                ExceptionLogger.Log(exp);
            }
            finally
            {
                _repository.Context.ReleaseWriterLock();
            }
        }
    }
    #endregion
}
