/*
 * Holds one station's connection and client settings, which are stored through the datasource and
 * read by BaseConnector.Connector. Only the parameterless constructor and the true flag fill in
 * the default federal address. The five address and proxy fields feed both the field comparison
 * and the hash.
 */
using System;
using Evvetia.Common.Services;
using Evvetia.Crypto.Interfaces;
using FP.UrlManagement;

namespace ClientConnectors.Connectors
{
  public class SettingsStation : DatasourceEnity, IConnectorSettings
  {
    public SettingsStation()
      : this(true)
    {
    }

    public SettingsStation(bool initDefaultAddress)
    {
      // False leaves FederalAdress null, as in BaseConnector's fallback when it is called with
      // initDefaultAddress false.
      if (initDefaultAddress)
      {
        FederalAdress = "https://qualerex.example";
      }
    }

    public string RegionAdress { get; set; }
    public string FederalAdress { get; set; }
    public Waves Wave { get; set; }

    public bool UseProxy { get; set; }

    public string ProxyLogin { get; set; }

    public string ProxyPassword { get; set; }

    public DateTime? RegionAdressReceiveDate { get; set; }

    public DateTime? CertificatesReceiveDate { get; set; }

    /// <summary>
    /// Used instead of FederalAdress when a QualeRexConnector is switched to reserve, and always by
    /// SyncReserveConnector.
    /// </summary>
    public string ReserveQualeRexAddress { get; set; }

    public int AttemptCount { get; set; }

    public bool AutoRefresh { get; set; }

    public bool EnableSound { get; set; }

    public bool ShowStatistic { get; set; }

    public string MainChanellType { get; set; }

    public string ReserveChanellType { get; set; }

    public DateTime? SendChannelTypeDate { get; set; }

    public ICspProvider OgeToken { get; set; }

    public string OgeTokenFileName { get; set; }

    public string FullPackageUrl { get; set; }

    public override bool Equals(object obj)
    {
      // Equality through object goes to the base class, not to the field comparison below.
      return base.Equals(obj);
    }

    protected bool Equals(SettingsStation other)
    {
      return string.Equals(RegionAdress, other.RegionAdress)
             && string.Equals(FederalAdress, other.FederalAdress)
             && UseProxy == other.UseProxy
             && string.Equals(ProxyLogin, other.ProxyLogin)
             && string.Equals(ProxyPassword, other.ProxyPassword);
    }

    public override int GetHashCode()
    {
      // Unchecked lets the multiplications wrap instead of throwing, even under overflow checking.
      // With every string null and UseProxy true, the steps give 0, 0, 1, 397 and 157609.
      unchecked
      {
        var hashCode = (RegionAdress != null ? RegionAdress.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (FederalAdress != null ? FederalAdress.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ UseProxy.GetHashCode();
        hashCode = (hashCode * 397) ^ (ProxyLogin != null ? ProxyLogin.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (ProxyPassword != null ? ProxyPassword.GetHashCode() : 0);
        return hashCode;
      }
    }
  }
}
