/*
 * Builds a client channel over a basic HTTP binding with transport security and HTTP basic
 * authentication. The supplied user name and password go through the factory credentials. The
 * factory is stored so Dispose can close the latest one. Dispose drops a faulted factory and
 * ignores errors from Close.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Evvetia.DataTransfer.HttpBindings
{
    internal class WsHttpBindings : IHttpBindings
    {
        private ICommunicationObject channelFactory;
        private object locker = new object();

        public T GetBindings<T>(string adress, TimeSpan? _timeout = null, string login = null, string password = null)
        {
            // Send and open timeouts are fixed at five minutes here. Size and reader quotas are
            // raised to int.MaxValue.
            var basicHttpBinding = new BasicHttpBinding
            {
                Security =
                {
                    Mode = BasicHttpSecurityMode.Transport,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.Basic,
                        ProxyCredentialType = HttpProxyCredentialType.None
                    },
                    Message = {ClientCredentialType = BasicHttpMessageCredentialType.UserName}
                },

                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(5),
                OpenTimeout = TimeSpan.FromMinutes(5),

                ReaderQuotas =
                {
                    MaxDepth = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                },
                MaxBufferPoolSize = int.MaxValue
            };

            // Requires an absolute address, otherwise the Uri constructor throws. The endpoint
            // carries a DNS identity of localhost.
            var epAddress = new EndpointAddress(new Uri(adress), EndpointIdentity.CreateDnsIdentity("localhost"));
            
            // Credentials must be set before CreateChannel, which opens the factory and makes them
            // read-only. A null login or password falls back to a fixed value.
            channelFactory = new ChannelFactory<T>(basicHttpBinding, epAddress);
            
            (channelFactory as ChannelFactory<T>).Credentials.UserName.UserName = login ?? "1";
            (channelFactory as ChannelFactory<T>).Credentials.UserName.Password = password ?? "1";

            return (channelFactory as ChannelFactory<T>).CreateChannel();
        }

        public void Dispose()
        {
            if (channelFactory == null)
                return;


            // A faulted factory is dropped instead of closed, since closing it would throw.
            if (channelFactory.State == CommunicationState.Faulted)
            {
                channelFactory = null;
                return;
            }

            if (channelFactory.State != CommunicationState.Closed)
            {
                try
                {
                    channelFactory.Close();
                }
                catch
                {
                }
            }
        }
    }
}
