/*
 * Holds a user name and password, each initialised to "1".
 */
using Evvetia.Common.AutofacImpl;

namespace StationClient.Core.Connectors
{
	public class LocalCredentials : IAutoRegystrySingle
	{
		public string UserName { get; set; } = "1";


		public string Password { get; set; } = "1";
	}
}
