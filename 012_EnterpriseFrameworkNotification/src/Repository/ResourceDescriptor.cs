/*
 * Describes one subscription for the repository and for data contract serialization: id, topic,
 * expiry, creation and update times, and a duplex flag, in that member order. The repository finds
 * watchers by SubscriptionId and lists them by Topic. It times expiry from Expires and replaces
 * older subscriptions only when Duplex is false. ResourceDeletedEventArgs carries a descriptor and
 * its subscription when a watcher expires.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml;

namespace EnterpriseFramework.Notification.Repository
{
    #region ResourceDeletedEventArgs
    [Serializable]
    public sealed class ResourceDeletedEventArgs : EventArgs
    {
        private EnterpriseFramework.Notification.Elements.Subscription _resource;
        private ResourceDescriptor _rd;

        public EnterpriseFramework.Notification.Elements.Subscription Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }

        public ResourceDescriptor ResourceDescriptor
        {
            get { return _rd; }
            set { _rd = value; }
        }

        public ResourceDeletedEventArgs(
            ResourceDescriptor rd, EnterpriseFramework.Notification.Elements.Subscription resource)
        {
            ResourceDescriptor = rd;
            Resource = resource;
        }
    }
    #endregion
    #region ResourceDescriptor
    /// <summary>
    ///     The base class for all resources that can be accessed through SubscriptionManager. 
    /// </summary>
    [Serializable]
    [XmlSerializerFormat]
    [DataContract(Name = "ResourceDescriptor",
       Namespace = "http://EnterpriseFramework/schemas/sb/2005/06/servicebus")]
    public class ResourceDescriptor
    {
        [DataMember(Order = 0)]
        public UniqueId SubscriptionId { get; set; }

        [DataMember(Order = 1)]
        public String Topic { get; set; }

        [DataMember(Order = 2)]
        public DateTime Expires { get; set; }

        [DataMember(Order = 3)]
        public DateTime Created { get; set; }

        [DataMember(Order = 4)]
        public DateTime Updated { get; set; }

        [DataMember(Order = 5)]
        public bool Duplex { get; set; }

        public ResourceDescriptor()
        {
        }

        public ResourceDescriptor(UniqueId id)
        {
            SubscriptionId = id;
        }

        public ResourceDescriptor(UniqueId id, DateTime expires)
        {
            SubscriptionId = id;
            Expires = expires;
        }

        /// <summary>
        /// A null argument leaves every member at its default. The id is rebuilt from its string
        /// and the topic copied with String.Copy, so the copy shares no reference with the source.
        /// The DateTime and bool members are copied as values.
        /// </summary>
        public ResourceDescriptor(ResourceDescriptor rd)
        {
            if (rd != null)
            {
                if (rd.SubscriptionId != null)
                    SubscriptionId = new UniqueId(rd.SubscriptionId.ToString());

                if (rd.Topic != null)
                    Topic = String.Copy(rd.Topic);

                Expires = rd.Expires;
                Created = rd.Created;
                Updated = rd.Updated;
                Duplex = rd.Duplex;
            }
        }

    }

    #endregion
}
