// Stand-in for the federal portal's KeyService.svc: the operations of the station settings page.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Extension;
using TokenIssuer;

namespace StandInServers.Services
{
    public partial class KeyService
    {
        /// <summary>Folder of the data folder holding the federal CA that issues the stations' tokens.</summary>
        public const string CaFolder = "ca";

        private static readonly object CaLocker = new object();

        /// <summary>
        /// The region's certificates for a station the portal knows: the certificate of the CA that
        /// issues the region's station tokens (made in the data folder on first use, so tokens for
        /// this stand-in are issued with TokenIssuer from that folder), with its MD5.
        /// </summary>
        public RegionCertificateData GetRegionCertificates(int regionCode, int stationCode)
        {
            var known = _standIn.Store.Read(s => s.Station != null && s.Station.RegionCode == regionCode && s.Station.StationCode == stationCode);
            if (!known)
            {
                return new RegionCertificateData
                {
                    CreateTime = DateTime.Now,
                    ErrorMessage = $"ППЭ {stationCode} региона {regionCode:00} не зарегистрирован на федеральном портале"
                };
            }
            X509Certificate2 ca;
            // The CA is made on the first call; calls may come at once.
            lock (CaLocker)
            {
                ca = FederalTokenIssuer.Open(Path.Combine(_standIn.Store.Folder, CaFolder)).Ca;
            }
            return new RegionCertificateData
            {
                Certificates = ca.RawData,
                FileName = $"certificates_{regionCode:00}.cer",
                CreateTime = ca.NotBefore,
                Md5 = ca.RawData.GetMd5Hash()
            };
        }
    }
}
