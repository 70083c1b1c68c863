/*
 * Builds WCF client channels for service contracts from named endpoint configurations. It keeps
 * one ChannelFactory per combination of contract name, endpoint name, flags and ServerAddress in a
 * static concurrent dictionary. A factory is set up only on the first request for its key:
 * FixChannel adds the fault-size, optional deflate compression and call-tracking behaviors,
 * replaces the host with ServerAddress when one is set, and attaches the known types from
 * KnownTypeResolver, and CreateFactory then adds client-side validation. Later calls with the same
 * key reuse that factory and only open a new channel. ServerAddress is read when a factory is
 * built, so set it before the first channel is requested.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using System.Web;
using System.Web.Hosting;

using WcfUtils.CommonUtils;
using WcfUtils.MessageCompression;
using WcfUtils.Track;
using System.Linq;
using System.Collections.Generic;

namespace WcfUtils.ClientUtils
{
    using System.ServiceModel.Dispatcher;

    /// <summary>
	/// Provides channels for Service requests.
	/// </summary>
	public class ChannelProvider
	{
        /// <summary>
        /// Factories keyed by the string built in CreateFactory, shared by every thread and every
        /// caller of this class.
        /// </summary>
        private static ConcurrentDictionary<string, IChannelFactory> _factoryRepository = new ConcurrentDictionary<string,IChannelFactory>();

        private static Stopwatch sw = new Stopwatch();

        private ChannelProvider()
        {

		}

        public ChannelProvider Instance = new ChannelProvider();


        /// <summary>
        /// Host name that replaces the configured host of each endpoint when it is not blank; it is
        /// also part of the cache key, so a new value leads to new factories.
        /// </summary>
        public static string ServerAddress { get; set; }

        /// <summary>
        /// Known types from KnownTypeResolver, loaded on the first AddKnownType call and reused for
        /// every later factory.
        /// </summary>
        static List<Type> KnownTypeList = null;
        /// <summary>
		/// Creates a channel.
		/// </summary>
		/// <typeparam name="T">Service interface</typeparam>
		/// <param name="servieName"></param>
		/// <returns>New channel</returns>
        public static T CreateChannel<T>(string servieName)
        {
            // Compressed channel with addCustomData set to true.
            return CreateChannel<T>(servieName, true);
        }

        public static T CreateUnCompressedChannel<T>(string servieName)
        {
            // Neither compressed nor flagged for custom data, so it gets its own cache entry apart
            // from CreateChannel.
            return CreateChannelAtomic<T>(servieName, false, false);
        }

        public static void ClearChannelFactories()
        {
        }

        public static T CreateChannel<T>(string servieName, bool addCustomData)
        {
            return CreateChannelAtomic<T>(servieName, addCustomData, true);
        }

        private static T CreateChannelAtomic<T>(string servieName, bool addCustomData, bool compress)
        {
            string className = typeof(T).Name;
            // The factory may come from the cache, but each call returns a new channel opened from
            // it.
            ChannelFactory<T> factory = CreateFactory<T>(servieName, addCustomData, compress);
            T channel = factory.CreateChannel();
            return channel;
        }

        private static ChannelFactory<T> CreateFactory<T>(string servieName, bool addCustomData, bool compress)
        {

            // Example: contract IOrderService, endpoint "OrderEndpoint", true, true and
            // ServerAddress "svc-host" give "IOrderService-OrderEndpoint-True-True-svc-host"; a
            // null ServerAddress leaves the last part empty.
            string key = String.Format("{0}-{1}-{2}-{3}-{4}", typeof(T).Name, servieName, addCustomData, compress, ServerAddress);

            // If two threads miss at the same time, both build a factory, but TryAdd keeps only
            // the first, and the lookup below hands that stored factory to both.
            if (!_factoryRepository.ContainsKey(key))
            {
                ChannelFactory<T> factory = null;
                // servieName names an endpoint configuration entry, from which the factory loads
                // its binding and address.
                factory = new ChannelFactory<T>(servieName);
                FixChannel(factory, compress);
                // Added after FixChannel, so it follows all the behaviors that FixChannel adds.
                factory.Endpoint.Behaviors.Add(new ValidationBehavior(true)); //true = use client side validation
                _factoryRepository.TryAdd(key, factory);
            }

            IChannelFactory r = null;
            _factoryRepository.TryGetValue(key, out r);
            return (ChannelFactory<T>)r;
        }

        /// <summary>
        /// Applies the shared setup to a new factory before any channel is opened from it, in this
        /// order: fault size, compression when asked for, tracking, then the address change and the
        /// known types.
        /// </summary>
        public static void FixChannel<T>(ChannelFactory<T> factory, bool compress)
        {           
            //添加自定义压缩类。          
            factory.Endpoint.Behaviors.Add(new SetMaxFaultSizeBehavior(Int32.MaxValue));//加大错误信息的长度          
            if (compress) factory.Endpoint.Behaviors.Add(new CompressorMessageInspector(CompressorHelper.CompressionType.DEFLATE));//压缩传输的内容
            //添加客户端跟踪信息的类
            factory.Endpoint.Behaviors.Add(new ClientCallTrackBehavior());

            /*
             * 添加下面两个方法是为了兼容不同的硬件环境。 外网和内网。
             * 当安装类库放置到外网时，采用设置的IP地址。
             * 当安装类库放置到内网时，采用解析机器名的方法。
             */            
            FixChannellFactoryAddress(factory);//当设置了ip地址时
            AddKnownType(factory);//设置knowntype类型            
        }

        /// <summary>
        /// Builds an uncached, compressed factory for an endpoint supplied in code; CreateFactory's
        /// validation behavior is not added here, and the caller keeps the returned factory.
        /// </summary>
        public static ChannelFactory<T> CreateChannel<T>(ServiceEndpoint endPoint)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(endPoint);

            FixChannel(factory, true);

            return factory;
        }

        /// <summary>
        /// Adds each known type to every operation of the contract, so the serializer can accept
        /// those types in place of the declared ones.
        /// </summary>
        public static void AddKnownType<T>(ChannelFactory<T> factory)
        {
            if (KnownTypeList == null)
                KnownTypeList = new KnownTypeResolver().GetAllKnownTypes();

            foreach (var knowType in KnownTypeList)
            {
                foreach (OperationDescription item in factory.Endpoint.Contract.Operations)
                {
                    item.KnownTypes.Add(knowType);
                }
            }
            KnownTypesSerializerBehavior.Apply(factory.Endpoint, KnownTypeList);
        }

        public static void FixChannellFactoryAddress<T>(ChannelFactory<T> channelFactory)
        {
            
                // A null, empty or whitespace-only ServerAddress leaves the configured address
                // unchanged.
                if (!string.IsNullOrEmpty(ServerAddress) && ServerAddress.Trim() != string.Empty)
                {
                    var serviceName = typeof(T).Name;                    
                    channelFactory.Endpoint.Address = FixAddress(channelFactory.Endpoint.Address);
                }
        }

        private static EndpointAddress FixAddress(EndpointAddress address)
        {
            
            var uri = address.Uri;

            var originalStr = uri.ToString();

            var replaceStr = originalStr.Replace(uri.Host, ServerAddress) as string;

            var newUri = new Uri(replaceStr);

            // The identity and headers of the configured address are carried over to the new one.
            var addressHeaders = address.Headers.Cast<AddressHeader>().ToArray<AddressHeader>();

            var endPointAddress = new EndpointAddress(newUri, address.Identity, addressHeaders);
            return endPointAddress;



        }

        public void ResetChannel()
        {
            
        }
        
    }
}
