/*
 * Carries the inputs EndpointAddressMiddle.Get reads to build a service address and, when UseProxy
 * is set, proxy credentials.
 */
using Evvetia.DataTransfer.HttpBindings;

namespace StationClient.Core.Connectors
{
	public class EndpointAddressArgument
	{
		public string ServiceName { get; set; }

		public string Url { get; set; }

		public HttpProtocol Protocol { get; set; }

		public bool UseProxy { get; set; }
		
		public string ProxyLogin { get; set; }

		public string ProxyPassword { get; set; }
	}
}
