/*
 * Builds a client channel over an unsecured basic HTTP binding, with message sizes and reader
 * quotas raised to int.MaxValue. It keeps the factory it used so Dispose can close it. Each
 * GetBindings call replaces the stored factory, so Dispose reaches only the most recent one.
 */
using System;
using System.ServiceModel;

namespace Evvetia.DataTransfer.HttpBindings
{
    internal class BasicHttpBindings : IHttpBindings
    {
        private ICommunicationObject channelFactory;
        private object locker = new object();

        public T GetBindings<T>(string adress, TimeSpan? _timeout = null, string login = null, string password = null)
        {
            // Send timeout falls back to five minutes when _timeout is null.
            var basicHttpBinding = new BasicHttpBinding
            {
                Security =
                {
                    Mode = BasicHttpSecurityMode.None,
                    Transport = {ClientCredentialType = HttpClientCredentialType.None}
                },
                
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = _timeout ?? new TimeSpan(0, 5, 0),
                MaxBufferSize = int.MaxValue,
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
            var endpointAdress = new EndpointAddress(adress);
            channelFactory = new ChannelFactory<T>(basicHttpBinding, endpointAdress);
            return (channelFactory as ChannelFactory<T>).CreateChannel();
        }

        public void Dispose()
        {
            lock (locker)
            {
                if (channelFactory == null)
                    return;


                // A faulted factory is dropped rather than closed, because Close on a faulted
                // communication object throws. The next Dispose then returns at the null check.
                if (channelFactory.State == CommunicationState.Faulted)
                {
                    channelFactory = null;
                    return;
                }

                // Skipping an already closed factory makes repeated Dispose calls harmless, as
                // when HttpBindings.Close is followed by Dispose.
                if (channelFactory.State != CommunicationState.Closed)
                {
                    channelFactory.Close();
                }
            }
        }
    }
}
