// Stand-in for the federal portal servers: the TLS certificate of their HTTPS ports, as Mono's
// HttpListener reads it (~/.config/.mono/httplistener/<port>.cer and <port>.pvk).
using System;
using System.Collections.Generic;
using System.IO;

namespace StandInServers
{
    /// <summary>
    /// Gives an HTTPS port that has no certificate yet the localhost one trust-localhost.sh made,
    /// and removes on Dispose the files it added, so tests on free ports leave nothing behind.
    /// </summary>
    public class PortCertificates : IDisposable
    {
        private static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>Where trust-localhost.sh keeps the certificate and its key.</summary>
        public static readonly string Source = Path.Combine(AppData, "stationclient-standin");

        private static readonly string Target = Path.Combine(AppData, ".mono", "httplistener");

        private readonly List<string> _added = new List<string>();

        public void Install(int port)
        {
            foreach (var extension in new[] { ".cer", ".pvk" })
            {
                var target = Path.Combine(Target, port + extension);
                if (File.Exists(target))
                {
                    continue;
                }
                var source = Path.Combine(Source, "localhost" + extension);
                if (!File.Exists(source))
                {
                    throw new FileNotFoundException($"Нет сертификата для https-порта {port}: запустите stubs/StandInServers/trust-localhost.sh", source);
                }
                Directory.CreateDirectory(Target);
                File.Copy(source, target);
                _added.Add(target);
            }
        }

        public void Dispose()
        {
            _added.ForEach(File.Delete);
            _added.Clear();
        }
    }
}
