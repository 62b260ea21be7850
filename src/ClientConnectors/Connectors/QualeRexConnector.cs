using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  /// <summary>
  /// Lets callers move a connector between the main and backup federal addresses.
  /// </summary>
  public interface ISwitchable
  {
    void SwitchToReserveSchema(bool useReserveSchema);
  }

  /// <summary>
  /// Federal connectors read the main or backup address from settings according to
  /// UseReserveAddress.
  /// </summary>
  public abstract class QualeRexConnector<T> : BaseConnector<T>, IQualeRexConnector, ISwitchable
  {
    protected virtual bool UseReserveAddress { get; set; }

    protected QualeRexConnector(ILogger logger, IDatasourceService datasource)
      : base(logger, datasource)
    {
    }

    /// <summary>
    /// Connects to a given address with default-address init off and the proxy off, for example to
    /// test an address before it is saved. The given address stands for both the main and the
    /// reserve address, so the reserve flag does not change it.
    /// </summary>
    public ConnectionProxy<T> Connector(string tempUri)
    {
      return Connector(initDefaultAddress: false, settings: new SettingsStation(initDefaultAddress: false)
      {
        FederalAdress = tempUri,
        ReserveQualeRexAddress = tempUri,
        UseProxy = false
      });
    }

    /// <summary>
    /// Takes effect on the next Connector call; channels already open keep their address.
    /// </summary>
    public void SwitchToReserveSchema(bool useReserveSchema)
    {
      UseReserveAddress = useReserveSchema;
    }

    protected override string GetUrl(SettingsStation settings)
    {
      return UseReserveAddress ? settings.ReserveQualeRexAddress : settings.FederalAdress;
    }

    /// <summary>
    /// Credentials are cleared on every close, so SetCredentials must be called again before the
    /// next connection.
    /// </summary>
    public override void Close(ConnectionProxy<T> proxy)
    {
      base.Close(proxy);
      _login = null;
      _password = null;
    }
  }
}
