// Stand-in for the federal portal's KeyService.svc, the key page's operations: the station's authorisation
// with its OGE token, the main access key of an exam date, reserve keys and what a reserve request chooses
// from. The token's certificate is checked against the stand-in token issuer's CA kept in <data folder>/ca
// (TokenIssuer.exe <data folder>/ca ...), which keeps each certificate it issued in issued/<serial>.cer.
using System;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.ProtocolEntities.Enums;
using Newtonsoft.Json;

namespace StandInServers.Services
{
    public partial class KeyService
    {
        private const int Green = unchecked((int)0xFF008000);
        private const int Red = unchecked((int)0xFFFF0000);

        /// <summary>
        /// The station names its token's certificate by the Basic credentials of the call (serial
        /// number and thumbprint): the host asks for them, takes any, and tells a failed call's
        /// reason to the station.
        /// </summary>
        public static void AskCredentials(ServiceHost host, BasicHttpBinding binding)
        {
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            host.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = System.ServiceModel.Security.UserNamePasswordValidationMode.Custom;
            host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new AnyCredentials();
            foreach (var endpoint in host.Description.Endpoints)
            {
                endpoint.Behaviors.Add(new CredentialsParameter(host.Credentials));
            }
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
        }

        /// <summary>
        /// Authorises the station for the exam date with the certificate the call names: it must be
        /// one the CA issued and still valid. The region is confirmed when the token's region is the
        /// station's; the exam when the station has exams that day; the main key is given then.
        /// </summary>
        public AuthorizationData ResponseAuthorizationData(DateTime examDate, int regionCode, int stationCode, bool getKey, string oid)
        {
            var certificate = CallersCertificate();
            var tokenRegion = NameNumber(certificate, "O");
            var tokenStation = NameNumber(certificate, "CN");
            CheckStation(regionCode, stationCode);
            var subjects = _standIn.Store.Read(s => s.Exams.Where(e => e.Date == examDate.Date).ToList());
            var date = $"{examDate:dd.MM.yyyy}";
            var data = new AuthorizationData
            {
                MessageSert = $"Сертификат {certificate.SerialNumber} выдан удостоверяющим центром портала и действует до {certificate.NotAfter:dd.MM.yyyy}",
                RegionCode = tokenRegion,
                IsAuthorized = tokenRegion == regionCode,
                InvalidStation = tokenStation != stationCode,
                IsAppointedExam = subjects.Any() && tokenStation == stationCode,
            };
            data.AppoindedExamMessage = data.IsAppointedExam
                ? $"ППЭ {stationCode} назначен на экзамены {date}: {string.Join(", ", subjects.Select(e => e.SubjectName))}"
                : tokenStation != stationCode
                    ? $"Токен выдан для ППЭ {tokenStation}, а не для ППЭ {stationCode}"
                    : $"ППЭ {stationCode} не назначен на экзамены {date}";
            data.ExamSuccess = data.IsAppointedExam && data.IsAuthorized;
            data.ExamMessage = data.ExamSuccess ? $"{{0}}: авторизация на экзамены {date} выполнена" : $"{{0}}: авторизация на экзамены {date} не выполнена";
            data.Color = data.ExamSuccess ? Green : Red;
            if (getKey && data.ExamSuccess)
            {
                var key = MainKey(examDate.Date, subjects.Select(e => e.SubjectCode).ToArray());
                data.TokenKey = key.Data;
                data.KeyName = key.Name;
            }
            return data;
        }

        public int GetMaxReserveIK() => _standIn.Store.Read(s => s.MaxReserveIk);

        /// <summary>The seats of the station's exams that day, with the subjects each holds a key for.</summary>
        public PositionExamDto[] GetPositionExams(int regionCode, int stationCode, DateTime examDate)
        {
            CheckStation(regionCode, stationCode);
            _standIn.Store.Change(s => s.EnsureSeats());
            return _standIn.Store.Read(s => s.Seats.Where(x => x.ExamDate == examDate.Date).Select(x => new PositionExamDto
            {
                RegionCode = regionCode,
                StationCode = stationCode,
                ExamDate = x.ExamDate,
                SubjectCode = x.SubjectCode,
                SubjectName = x.SubjectName,
                AuditoriumCode = x.AuditoriumCode,
                AuditoriumCodeUploaded = x.AuditoriumCode,
                PositionNumber = x.PositionNumber,
                IsReserve = x.IsReserve,
                Hash = x.Hash,
                DataType = x.DataType,
                KeyExistOnSubject = s.KeysOf(x)
            }).ToArray());
        }

        /// <summary>Reserve packs left for each subject of the day.</summary>
        public Dictionary<int, int> GetAvailablePacksCount(int regionCode, int stationCode, DateTime examDate)
        {
            CheckStation(regionCode, stationCode);
            _standIn.Store.Change(s => s.EnsureSeats());
            return _standIn.Store.Read(s => s.ReservePacks.Where(x => x.ExamDate == examDate.Date).ToDictionary(x => x.SubjectCode, x => x.Count));
        }

        /// <summary>
        /// A reserve key for a seat the kind of request may choose (the rules of the station's reserve
        /// form), taking the individual kits asked for from the subject's reserve packs; null (no key)
        /// when the seat is not one to choose or the packs do not cover the kits.
        /// </summary>
        public Tuple<byte[], string> GetReserveKey(ReserveKeyArgs argument)
        {
            CheckStation(argument.RegionCode, argument.StationCode);
            IssuedKey key = null;
            _standIn.Store.Change(s =>
            {
                s.EnsureSeats();
                var date = argument.ExamDate.Date;
                var seat = s.Seats.FirstOrDefault(x => x.ExamDate == date && x.SubjectCode == argument.SubjectCode
                    && x.AuditoriumCode == argument.AuditoriumCode && x.PositionNumber == argument.PositionCode);
                var packs = s.ReservePacks.FirstOrDefault(x => x.ExamDate == date && x.SubjectCode == argument.SubjectCode);
                if (seat == null || packs == null || !MayAsk(s, seat, argument.RequestType)
                    || argument.IKCount < 1 || argument.IKCount > s.MaxReserveIk || argument.IKCount > packs.Count)
                {
                    return;
                }
                packs.Count -= argument.IKCount;
                key = NewKey(s, IssuedKey.Reserve, date, new[] { seat.SubjectCode },
                    $"{argument.RegionCode:00}{argument.StationCode:0000}_{date:yyyyMMdd}_{seat.SubjectCode:00}_{seat.AuditoriumCode:0000}_{seat.PositionNumber:00}");
                key.AuditoriumCode = seat.AuditoriumCode;
                key.PositionNumber = seat.PositionNumber;
                key.RequestType = argument.RequestType;
                key.IkCount = argument.IKCount;
                key.Dbo2Count = argument.Dbo2Count;
            });
            return key == null ? null : Tuple.Create(key.Data, key.Name);
        }

        private static bool MayAsk(State state, Seat seat, KeyRequestType requestType)
        {
            var hasKey = state.KeysOf(seat).Contains(seat.SubjectCode);
            switch (requestType)
            {
                case KeyRequestType.ExistStation:
                    return hasKey && seat.DataType != ReportTypes.KegeReserveStation;
                case KeyRequestType.ReserveStation:
                    return !hasKey && seat.IsReserve && seat.DataType == ReportTypes.ReserveStation;
                case KeyRequestType.KegeReserveStation:
                    return !hasKey && seat.IsReserve && seat.DataType == ReportTypes.KegeReserveStation;
                default:
                    return false;
            }
        }

        /// <summary>The date's main key, the same on each request.</summary>
        private IssuedKey MainKey(DateTime date, int[] subjects)
        {
            IssuedKey key = null;
            _standIn.Store.Change(s =>
            {
                var station = s.Station;
                key = s.IssuedKeys.FirstOrDefault(k => k.Kind == IssuedKey.Main && k.ExamDate == date)
                      ?? NewKey(s, IssuedKey.Main, date, subjects, $"{station.RegionCode:00}{station.StationCode:0000}_{date:yyyyMMdd}");
            });
            return key;
        }

        /// <summary>A new access key: its file is the key with what it opens, as JSON.</summary>
        private static IssuedKey NewKey(State state, string kind, DateTime date, int[] subjects, string name)
        {
            var secret = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(secret);
            }
            var key = new IssuedKey { Kind = kind, ExamDate = date, SubjectCodes = subjects, Name = name, Issued = DateTime.Now };
            key.Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new
            {
                Kind = kind,
                state.Station.RegionCode,
                state.Station.StationCode,
                ExamDate = date.ToString("yyyy-MM-dd"),
                SubjectCodes = subjects,
                Key = Convert.ToBase64String(secret)
            }));
            state.IssuedKeys.Add(key);
            return key;
        }

        private void CheckStation(int regionCode, int stationCode)
        {
            var station = _standIn.Store.Read(s => s.Station);
            if (station.RegionCode != regionCode || station.StationCode != stationCode)
            {
                throw new FaultException($"ППЭ {stationCode} региона {regionCode:00} не зарегистрирован на портале");
            }
        }

        /// <summary>
        /// The certificate the call's credentials name, as the CA folder holds it: issued by the CA
        /// (its signature checked with the CA's key), with the thumbprint given, valid now.
        /// </summary>
        private X509Certificate2 CallersCertificate()
        {
            var properties = OperationContext.Current.IncomingMessageProperties;
            var request = properties.ContainsKey(HttpRequestMessageProperty.Name) ? (HttpRequestMessageProperty)properties[HttpRequestMessageProperty.Name] : null;
            var authorization = request?.Headers[HttpRequestHeader.Authorization];
            string[] credentials = null;
            if (authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
            }
            var serial = credentials?[0] ?? "";
            var caFolder = Path.Combine(_standIn.Store.Folder, "ca");
            var caFile = Path.Combine(caFolder, "ca.cer");
            var file = Path.Combine(caFolder, "issued", serial + ".cer");
            if (credentials == null || serial.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(caFile) || !File.Exists(file))
            {
                throw new FaultException($"На портале нет данных о сертификате токена ОГЭ {serial}. Обратитесь в Ваш РЦОИ.");
            }
            var certificate = new X509Certificate2(file);
            var ca = new X509Certificate2(caFile);
            if (!string.Equals(certificate.Thumbprint, credentials[1], StringComparison.OrdinalIgnoreCase) || !IssuedBy(certificate, ca))
            {
                throw new FaultException($"Сертификат токена ОГЭ {serial} не выдан удостоверяющим центром портала");
            }
            if (DateTime.Now < certificate.NotBefore || DateTime.Now > certificate.NotAfter)
            {
                throw new FaultException($"Срок действия сертификата токена ОГЭ {serial} истёк или не наступил");
            }
            return certificate;
        }

        /// <summary>
        /// The certificate's signature (sha256WithRSA, as the issuer signs) checked with the CA's
        /// key: Certificate ::= SEQUENCE { tbsCertificate, signatureAlgorithm, signatureValue }.
        /// </summary>
        private static bool IssuedBy(X509Certificate2 certificate, X509Certificate2 ca)
        {
            var der = certificate.RawData;
            var at = 0;
            ReadHeader(der, ref at);
            var tbsStart = at;
            var tbsLength = ReadHeader(der, ref at);
            at += tbsLength;
            var tbs = der.Skip(tbsStart).Take(at - tbsStart).ToArray();
            var algorithmLength = ReadHeader(der, ref at);
            at += algorithmLength;
            var signatureLength = ReadHeader(der, ref at);
            var signature = der.Skip(at + 1).Take(signatureLength - 1).ToArray();
            using (var key = ca.GetRSAPublicKey())
            {
                return certificate.Issuer == ca.Subject && key.VerifyData(tbs, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }

        /// <summary>Reads a DER tag and length; returns the length, leaving at on the content.</summary>
        private static int ReadHeader(byte[] der, ref int at)
        {
            at++;
            int length = der[at++];
            if (length >= 0x80)
            {
                var count = length & 0x7F;
                length = 0;
                for (var i = 0; i < count; i++)
                {
                    length = (length << 8) | der[at++];
                }
            }
            return length;
        }

        /// <summary>The number in a name part: "O=Регион 77" gives 77, "CN=ППЭ 1234" gives 1234.</summary>
        private static int NameNumber(X509Certificate2 certificate, string part)
        {
            var value = certificate.SubjectName.Format(true).Split('\n')
                .Select(x => x.Trim().Split(new[] { '=' }, 2))
                .Where(x => x.Length == 2 && x[0].Trim() == part)
                .Select(x => new string(x[1].Where(char.IsDigit).ToArray()))
                .FirstOrDefault();
            return int.TryParse(value, out var number) ? number : 0;
        }

        private class AnyCredentials : UserNamePasswordValidator
        {
            public override void Validate(string userName, string password)
            {
            }
        }

        /// <summary>Mono's HTTP listener checks Basic credentials only with the host's credentials among its binding parameters.</summary>
        private class CredentialsParameter : IEndpointBehavior
        {
            private readonly ServiceCredentials _credentials;

            public CredentialsParameter(ServiceCredentials credentials)
            {
                _credentials = credentials;
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
                if (!bindingParameters.Contains(typeof(ServiceCredentials)))
                {
                    bindingParameters.Add(_credentials);
                }
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }
    }
}
