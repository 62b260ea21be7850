/*
 * Builds a WCF EndpointAddress as Url + "/" + ServiceName and records Url as HostName. With
 * UseProxy set, it first puts the proxy login on the process-wide default web proxy. Any exception
 * is logged and yields NullAddress.
 */
using System;
using System.Net;
using System.ServiceModel;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;

namespace StationClient.Core.Connectors
{
	public class EndpointAddressMiddle : IAutoRegystry
	{
		public static Uri NullAddress = new Uri("http://0.0.0.0");

		private readonly ILogger _logger;

		public EndpointAddressMiddle(ILogger logger)
		{
			_logger = logger;
		}

		public string HostName { get; private set; }

		public EndpointAddress Get(EndpointAddressArgument argument)
		{
			try
			{
				// HostName is assigned before the address is built, so it keeps the Url even when
				// construction throws.
				HostName = argument.Url;
				if (argument.UseProxy) {
					// This sets credentials for every request that goes through the default proxy,
					// not only for this endpoint.
					WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(argument.ProxyLogin, argument.ProxyPassword);
				}
				return new EndpointAddress($"{HostName}/{argument.ServiceName}");
			}
			catch (UriFormatException ex)
			{
				_logger.Error(ex, true);
			}
			catch (Exception ex)
			{
				_logger.Error(ex, true);
			}
			return new EndpointAddress(NullAddress);
		}
	}
}
