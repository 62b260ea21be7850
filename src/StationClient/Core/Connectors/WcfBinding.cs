/*
 * Registers with Autofac a WCF client for service type T over HTTPS with basic authentication. One
 * channel factory is built and shared. Each resolve of T takes its endpoint from a NamedParameter,
 * or else from a registration keyed by the service name. The endpoint is mapped through
 * EndpointAddressMiddle and opened with the current local credentials. When no keyed address
 * exists, the mapped address is NullAddress, or any step throws, the resolve returns the supplied
 * nullProxy.
 */
namespace StationClient.Core.Connectors
{
    using ClientConnectors.Connectors;
    using Evvetia.Common.Infrastructure;
    using Evvetia.DataTransfer.HttpBindings;
    using global::Autofac;
    using global::Autofac.Integration.Wcf;
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    public class WcfBinding
    {
		/// <summary>
		/// Only delegates to the HTTPS registration, so every client built here uses transport
		/// security.
		/// </summary>
		public static void BuildWcf<T>(ContainerBuilder builder, string serviceName, T nullProxy)
        {
            BuildWcfHttps<T>(builder, serviceName, nullProxy);
        }

        private static void BuildWcfHttps<T>(ContainerBuilder builder, string serviceName, T nullProxy)
        {
            builder.Register(c =>
            {
                var httpBinding = new BasicHttpBinding();
                // Transport mode puts security in the HTTPS layer, and the Basic client credential
                // type sends the user name and password in the HTTP header.
                httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
                httpBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                httpBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                // Size and reader quotas are raised to int.MaxValue so large replies are not
                // rejected. Open and send timeouts are five minutes.
                httpBinding.MaxReceivedMessageSize = int.MaxValue;
                httpBinding.SendTimeout = httpBinding.OpenTimeout = TimeSpan.FromMinutes(5);
                httpBinding.MaxBufferPoolSize = httpBinding.ReaderQuotas.MaxDepth = httpBinding.ReaderQuotas.MaxStringContentLength =
                    httpBinding.ReaderQuotas.MaxArrayLength = httpBinding.ReaderQuotas.MaxBytesPerRead = httpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;

                // A single instance is shared across all resolves of T, which is why the
                // credential reset below is done under a lock.
                return new ChannelFactory<T>(httpBinding);
            }).SingleInstance();

			// This registration runs on every resolve of T and builds a fresh channel each time.
			// UseWcfSafeRelease hands the channel's release to the Autofac WCF integration.
			builder.Register((c, p) =>
			{
				try
				{
					EndpointAddressArgument endpointAddress = null;
					// то что используется, если определено в регистраторе
					if (p.Any() && p.FirstOrDefault() is NamedParameter np)
					{
						// A named parameter whose value is not an EndpointAddressArgument leaves
						// this null, and the next line then throws.
						endpointAddress = np.Value as EndpointAddressArgument;
					}
					else
					{
						// пытаемся попробовать считать из настроек адресата
						if (!c.IsRegisteredWithKey(serviceName, typeof(EndpointAddressArgument)))
							return nullProxy;
						endpointAddress = c.ResolveNamed(serviceName, typeof(EndpointAddressArgument)) as EndpointAddressArgument;
					}

					// Writes the service name onto the resolved argument object itself before it
					// is mapped to an address.
					endpointAddress.ServiceName = serviceName;

					EndpointAddress address = c.Resolve<EndpointAddressMiddle>()
							.Get(endpointAddress);

					if (address.Uri == EndpointAddressMiddle.NullAddress)
						return nullProxy;

					LocalCredentials localCredentials = c.Resolve<LocalCredentials>();
					ChannelFactory<T> factory = c.Resolve<ChannelFactory<T>>();
					// The shared factory's behaviors are reset and the channel made by one resolve at
					// a time.
					lock (factory)
					{
						// сбрасываем фабрику
						ClientCredentials previousClientCredentials = factory.Endpoint.Behaviors.Find<ClientCredentials>();
						if (previousClientCredentials != null)
						{
							factory.Endpoint.Behaviors.Remove(previousClientCredentials);
						}

						// New credentials are built on each resolve, so changed local credentials
						// apply to the next channel.
						ClientCredentials clientCredentials = new ClientCredentials();
						clientCredentials.UserName.UserName = localCredentials.UserName;
						clientCredentials.UserName.Password = localCredentials.Password;

						factory.Endpoint.Behaviors.Add(clientCredentials);
						return ContextFreeChannel.Wrap(factory.CreateChannel(address));
					}
				}
				catch (Exception ex)
				{
					// Any other failure, such as a parameter without an address or an address the
					// binding cannot take, is logged and resolves to the stub rather than throwing.
					c.Resolve<ILogger>().Error(ex, true);
					return nullProxy;
				}
			}).As<T>().UseWcfSafeRelease();
        }
    }
}
