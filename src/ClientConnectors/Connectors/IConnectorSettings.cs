/*
 * Declares the address, proxy and wave settings a connector reads; SettingsStation implements it.
 */
using FP.UrlManagement;

namespace ClientConnectors.Connectors
{
  public interface IConnectorSettings
  {
    string RegionAdress { get; set; }

    string FederalAdress { get; set; }

    bool UseProxy { get; set; }

    string ProxyLogin { get; set; }

    string ProxyPassword { get; set; }

    Waves Wave { get; set; }
  }
}
