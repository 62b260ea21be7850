namespace StationClient.Core.CheckConnectors;

using ClientConnectors.Connectors;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using RegionService.Interfaces;
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Класс проверяющий подключение к РЦОИ
/// </summary>
public class RegionCheckConnector : IRegionCheckConnector
{
  private readonly BaseConnector<IRegionService> _connector;
  private Task check;
  private bool _exit;

  /// <summary>
  /// Событие изменения состояния подключения к РЦОИ
  /// </summary>
  public event Action<ServerConnectionState> OnConnectionChange;

  /// <summary>
  /// Событие изменения состояния подключения к РЦОИ с текстом ошибки.
  /// </summary>
  public event Action<ServerConnectionState, string> OnConnectionChangeWithError;

    /// <summary>
    /// Состояние подключения к РЦОИ
    /// </summary>
    public ServerConnectionState State { get; private set; }

  /// <summary>
  /// Блокировка основного цикла проверок
  /// </summary>
  private readonly EventHandleLock _handleLock = new();

  /// <summary>
  /// Конструктор
  /// </summary>
  /// <param name="connector">Коннектор к РЦОИ</param>
  /// <param name="app">Приложение</param>
  public RegionCheckConnector(BaseConnector<IRegionService> connector, IApp app)
  {
    _connector = connector;
    State      = ServerConnectionState.NotConnected;
    // The loop task starts here but stays blocked until Start is called, the application exits, or
    // 60 seconds pass.
    check      = new Task(Check);
    check.Start();
    app.OnExit += () =>
    {
      _exit = true;
      _handleLock.Set();
    };
  }

  /// <summary>
  /// Начать проверки связи
  /// </summary>
  public void Start()
  {
    var task = new Task(() =>
    {
      // The release happens 2 seconds after Start, on a separate task, so Start returns at once.
      Thread.Sleep(TimeSpan.FromSeconds(2));
      _handleLock.Set();
    });
    task.Start();
  }

  /// <summary>
  /// Проверить подключение к РЦОИ
  /// </summary>
  /// <param name="setting">Настройки подключения</param>
  public void Check(SettingsStation setting)
  {
    var description = CheckState(setting);
    // Raised on every call, whether or not the state changed, with the state description or the
    // exception message.
    OnConnectionChangeWithError?.Invoke(State, description);
  }

  /// <summary>
  /// Коннектор к РЦОИ
  /// </summary>
  public BaseConnector<IRegionService> Connector
  {
    get { return _connector; }
  }

  /// <summary>
  /// Проверить подключение к РЦОИ и вернуть текстовое представление состояния подключения
  /// </summary>
  /// <param name="setting">Настройки подключения</param>
  /// <returns></returns>
  private string CheckState(SettingsStation setting)
  {
    var connector = _connector.Connector(false, setting);
    try
    {
      if (connector != null)
      {
        var state = connector.Connector.ClientCanConnect();
        // A successful check raises OnConnectionChange only when the state differs. An unchanged
        // state falls through to the description at the end.
        if (state != State)
        {
          State = state;
          OnConnectionChange?.Invoke(State);
          return State.GetDescription();
        }
      }
      else
      {
        // Failure paths raise OnConnectionChange every time, even when the state was already
        // NotConnected.
        State = ServerConnectionState.NotConnected;
        OnConnectionChange?.Invoke(ServerConnectionState.NotConnected);
        return "Невозможно подключиться. Возможно не указан адрес.";
      }
    }
    catch (EndpointNotFoundException e)
    {
      State = ServerConnectionState.NotConnected;
      OnConnectionChange?.Invoke(ServerConnectionState.NotConnected);
      return e.Message;
    }
    catch (ProtocolException e)
    {
      State = ServerConnectionState.NotConnected;
      OnConnectionChange?.Invoke(ServerConnectionState.NotConnected);
      return e.Message;
    }
    catch (TimeoutException e)
    {
      State = ServerConnectionState.NotConnected;
      OnConnectionChange?.Invoke(ServerConnectionState.NotConnected);
      return e.Message;
    }
    catch(Exception e)
    {
      State = ServerConnectionState.NotConnected;
      OnConnectionChange?.Invoke(ServerConnectionState.NotConnected);
      return e.Message;
    }
    finally
    {
      // The connection is closed on every path, including when no connector was obtained.
      _connector.Close(connector);
    }

    return State.GetDescription();
  }

  /// <summary>
  /// Основной цикл проверки связи
  /// </summary>
  private void Check()
  {
    // Wait until Start releases the lock, the application exits, or 60 seconds pass. In the last
    // case checks begin without Start.
    _handleLock.WaitEvent(TimeSpan.FromSeconds(60));

    // The interval is in seconds. A missing or non-integer setting gives 15; a value of "30" means
    // a check every 30 seconds.
    if (!int.TryParse(ConfigurationManager.AppSettings["RegionCheckConnectionInterval"], out var intervalSeconds))
    {
      intervalSeconds = 15;
    }
    TimeSpan? timeout = TimeSpan.FromSeconds(intervalSeconds);
    while (!_exit)
    {
      try
      {
        CheckState(null);
      }
      finally
      {
        // The wait is in finally so the pause still happens when the check throws. The exit
        // handler sets the lock, which ends the wait early so the loop can see _exit.
        _handleLock.WaitEvent(timeout.Value);
      }
    }
  }
}
