// Stand-in for the federal portal and regional centre (РЦОИ) servers: hosts their services on loopback,
// the federal ones over HTTPS (main, reserve, full packages), the regional ones over plain HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using ClientConnectors.ServiceInterfaces;
using Evvetia.DataTransfer;
using RegionService.Interfaces;
using StandInServers.Services;

namespace StandInServers
{
    /// <summary>
    /// Ports and folders of one run; the defaults are the ones the README names.
    /// </summary>
    public class StandInOptions
    {
        public int FederalMainPort { get; set; } = 8443;

        public int FederalReservePort { get; set; } = 8444;

        public int FullPackagesPort { get; set; } = 8445;

        public int RegionPort { get; set; } = 8081;

        public string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "stationclient-standin");

        public string SeedFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");

        public TextWriter Log { get; set; } = Console.Out;
    }

    /// <summary>
    /// The running stand-in: opens every host on Start, closes the main federal one while
    /// federal-main.down exists in the data folder (checked once a second), closes all on Dispose.
    /// </summary>
    public class StandIn : IDisposable
    {
        public const string MainDownFile = "federal-main.down";

        /// <summary>Calls one service runs at a time (Mono keeps a waiting pool thread for each).</summary>
        private const int CallsPerService = 2;

        /// <summary>Mono's table of HTTP listeners is shared by every host in the process and not thread-safe.</summary>
        private static readonly object HostsLocker = new object();

        private readonly StandInOptions _options;
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private readonly List<ServiceHost> _mainHosts = new List<ServiceHost>();
        private readonly PortCertificates _certificates = new PortCertificates();
        private readonly object _locker = new object();
        private Timer _timer;
        private bool _stopped;

        public StandIn(StandInOptions options)
        {
            _options = options;
        }

        public Store Store { get; private set; }

        public string FederalMainUrl => $"https://localhost:{_options.FederalMainPort}";

        public string FederalReserveUrl => $"https://localhost:{_options.FederalReservePort}";

        public string FullPackagesUrl => $"https://localhost:{_options.FullPackagesPort}";

        public string RegionUrl => $"http://localhost:{_options.RegionPort}";

        public string MainDownPath => Path.Combine(_options.DataFolder, MainDownFile);

        /// <summary>True while the main federal host is closed.</summary>
        public bool MainIsDown { get; private set; }

        /// <summary>
        /// What a federal host answers to ClientCanConnect: the main one is connected whenever it
        /// is up; the reserve one only while the main one is down, and otherwise reports itself
        /// switched off, so that the client goes back to the main address.
        /// </summary>
        public ServerConnectionState FederalState(bool reserve)
        {
            return !reserve || MainIsDown ? ServerConnectionState.Connected : ServerConnectionState.Disable;
        }

        public void Start()
        {
            GrowThreadPool();
            Store = new Store(_options.DataFolder, _options.SeedFile);
            foreach (var port in new[] { _options.FederalMainPort, _options.FederalReservePort, _options.FullPackagesPort })
            {
                _certificates.Install(port);
            }

            _hosts.AddRange(OpenFederal(FederalReserveUrl, true));
            _hosts.Add(Open(FullPackagesUrl, typeof(IFullPackages), new FullPackagesService(this), "FullPackages.svc"));
            _hosts.Add(Open(RegionUrl, typeof(IRegionService), new RegionalService(this), "RegionService.svc"));
            _hosts.Add(Open(RegionUrl, typeof(ITransferFileService), new TransferFileService(this), "TransferFileService.svc"));
            _options.Log.WriteLine($"Федеральный портал, основной адрес:  {FederalMainUrl}");
            _options.Log.WriteLine($"Федеральный портал, резервный адрес: {FederalReserveUrl}");
            _options.Log.WriteLine($"Полные пакеты:                       {FullPackagesUrl}");
            _options.Log.WriteLine($"РЦОИ:                                {RegionUrl}");
            _options.Log.WriteLine($"Данные: {_options.DataFolder}");
            MainIsDown = true;
            CheckMainDown();
            _timer = new Timer(_ => CheckMainDown(), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Under Mono every channel a host accepts keeps a pool thread waiting for its next request
        /// (CallsPerService channels per host), and Mono's pool adds threads only every half second
        /// once starved, so the first requests would wait many seconds. A raised minimum counts from
        /// the pool's next adjustment, which a short run of finished work items brings about.
        /// </summary>
        private static void GrowThreadPool()
        {
            ThreadPool.GetMinThreads(out var workers, out var completionPorts);
            ThreadPool.SetMinThreads(Math.Max(workers, 128), Math.Max(completionPorts, 128));
            var until = DateTime.Now.AddMilliseconds(300);
            while (DateTime.Now < until)
            {
                Task.WaitAll(Enumerable.Range(0, 8).Select(_ => Task.Run(() => { })).ToArray());
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            _timer?.Dispose();
            lock (_locker)
            {
                _stopped = true;
                CloseAll(_mainHosts);
                CloseAll(_hosts);
            }
            _certificates.Dispose();
        }

        /// <summary>
        /// Closes the main federal host when the down file appears and opens it again when it goes.
        /// </summary>
        private void CheckMainDown()
        {
            lock (_locker)
            {
                var down = File.Exists(MainDownPath);
                if (_stopped || down == MainIsDown)
                {
                    return;
                }
                if (down)
                {
                    CloseAll(_mainHosts);
                    _options.Log.WriteLine($"{DateTime.Now:HH:mm:ss} основной адрес федерального портала {FederalMainUrl} выключен ({MainDownFile})");
                }
                else
                {
                    try
                    {
                        _mainHosts.AddRange(OpenFederal(FederalMainUrl, false));
                    }
                    catch (Exception e)
                    {
                        // Tried again a second later, as long as the down file stays away.
                        CloseAll(_mainHosts);
                        _options.Log.WriteLine($"{DateTime.Now:HH:mm:ss} основной адрес {FederalMainUrl} не открылся: {e.Message}");
                        return;
                    }
                    _options.Log.WriteLine($"{DateTime.Now:HH:mm:ss} основной адрес федерального портала {FederalMainUrl} включён");
                }
                MainIsDown = down;
            }
        }

        private IEnumerable<ServiceHost> OpenFederal(string url, bool reserve)
        {
            yield return Open(url, typeof(IFederalCheckConnectionSerivce), new FederalConnectionService(this, reserve), "FederalConnectionService.svc");
            yield return Open(url, typeof(IKeyService), new KeyService(this, reserve), "KeyService.svc", KeyService.AskCredentials);
            yield return Open(url, typeof(ICommonService), new CommonService(this), "CommonService.svc");
            yield return Open(url, typeof(IInvoicePackages), new InvoicePackagesService(this), "InvocePackages.svc");
            yield return Open(url, typeof(ILogUploadDataService), new LogUploadDataService(this), "LogUploadDataService.svc");
        }

        /// <summary>
        /// One host per service, its single instance serving every call, at url/name with the
        /// binding the client's connectors build for that scheme: basic HTTP, or basic HTTP over
        /// TLS (the client's Basic credentials are not asked for unless configure asks).
        /// </summary>
        private ServiceHost Open(string url, Type contract, object service, string name, Action<ServiceHost, BasicHttpBinding> configure = null)
        {
            var https = url.StartsWith("https:", StringComparison.Ordinal);
            // Exact: Mono then listens on localhost only; the help page, which would listen on every
            // address of the same port, is off.
            var binding = new BasicHttpBinding(https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                HostNameComparisonMode = HostNameComparisonMode.Exact,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas =
                {
                    MaxDepth = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                }
            };
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            var host = new ServiceHost(service, new Uri(url + "/"));
            host.AddServiceEndpoint(contract, binding, name);
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            debug.HttpHelpPageEnabled = debug.HttpsHelpPageEnabled = false;
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentCalls = CallsPerService, MaxConcurrentSessions = CallsPerService });
            configure?.Invoke(host, binding);
            DroppedRequests.Apply(host, _options.Log);
            lock (HostsLocker) host.Open();
            return host;
        }

        /// <summary>
        /// The file's bytes from offset (the end at most) on, size of them at most: a chunk the
        /// services send a station that downloads the file.
        /// </summary>
        internal static byte[] ReadChunk(string path, long offset, int size)
        {
            using (var stream = File.OpenRead(path))
            {
                stream.Position = Math.Min(offset, stream.Length);
                var data = new byte[Math.Min(size, stream.Length - stream.Position)];
                var read = 0;
                while (read < data.Length)
                {
                    read += stream.Read(data, read, data.Length - read);
                }
                return data;
            }
        }

        private static void CloseAll(List<ServiceHost> hosts)
        {
            lock (HostsLocker)
            foreach (var host in hosts)
            {
                try
                {
                    host.Close();
                }
                catch (Exception)
                {
                    host.Abort();
                }
            }
            hosts.Clear();
        }
    }
}
