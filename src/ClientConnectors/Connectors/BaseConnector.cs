/*
 * Builds WCF client channels for contract T and tracks them until they are closed. Connector picks
 * the settings, asks the subclass for the base address, service file name and binding kind,
 * creates the channel through HttpBindings and registers the ConnectionProxy under a new Guid;
 * Close unregisters it. Settings is overwritten on each Connector call, and credentials from
 * SetCredentials apply to every later channel.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.ServiceModel;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public abstract class BaseConnector<T> : IConnector<T, SettingsStation>
  {
    /// <summary>
    /// Open proxies by Id; a proxy stays here until it is passed to Close.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ConnectionProxy<T>> connections =
      new ConcurrentDictionary<Guid, ConnectionProxy<T>>();

    protected SettingsStation Settings;
    protected readonly ILogger _logger;
    protected readonly IDatasourceService _datasource;
    public string _login;
    public string _password;

    public BaseConnector(ILogger logger, IDatasourceService datasource)
    {
      _logger = logger;
      _datasource = datasource;
    }

    public virtual TransferMode TransferMode => TransferMode.Buffered;

    public virtual ConnectionProxy<T> Connector(bool initDefaultAddress = true, SettingsStation settings = null,
      TimeSpan? timeout = null)
    {
      timeout = timeout ?? TimeSpan.FromMinutes(5);
      // Explicit settings win, then the datasource's stored settings, then a fresh default with
      // the proxy off.
      Settings = settings ?? _datasource.Get<SettingsStation>() ?? new SettingsStation(initDefaultAddress)
      {
        UseProxy = false
      };

      var useProxy = Settings.UseProxy;
      var login = Settings.ProxyLogin;
      var password = Settings.ProxyPassword;
      var address = GetUrl(Settings);

      try
      {
        // This sets the process-wide default proxy credentials, which affects every WebRequest in
        // the process from then on.
        if (useProxy) WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(login, password);

        // Without SetCredentials, login and password both fall back to "1".
        var bindings = new HttpBindings(BindingsType, timeout, _login ?? "1", _password ?? "1");
        _logger.Debug($"check url [{address}/{ServiceName}]", false);
        // A base address A and ServiceName KeyService.svc give the endpoint A/KeyService.svc.
        var connector = bindings.CreateChannel<T>($"{address}/{ServiceName}", useProxy, login, password);
        var proxy = new ConnectionProxy<T>(bindings) { Connector = connector, Id = Guid.NewGuid() };
        connections.TryAdd(proxy.Id, proxy);
        return proxy;
      }
      catch (UriFormatException e)
      {
        _logger.Debug(e);
      }
      catch (Exception e)
      {
        _logger.Debug(e);
      }

      // Any failure is logged and returned as null, so callers must check the result before using
      // it.
      return null;
    }

    public virtual void Close(ConnectionProxy<T> proxy)
    {
      if (proxy == null)
      {
        return;
      }

      ConnectionProxy<T> outProxy;
      connections.TryRemove(proxy.Id, out outProxy);
      // Each proxy owns its own bindings, so closing it leaves the other open connections alone.
      proxy.Close();
    }

    protected abstract string GetUrl(SettingsStation settings);

    protected abstract string ServiceName { get; }

    protected abstract HttpBindingType BindingsType { get; }

    public void SetCredentials(string login, string password)
    {
      _login = login;
      _password = password;
    }
  }
}
