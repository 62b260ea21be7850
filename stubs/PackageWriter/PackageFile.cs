// Stand-in for the scan station programs that produce packages: the package format, written the way such a
// program would, without the client's classes.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PackageWriter
{
    public static class PackageFile
    {
        /// <summary>
        /// Package metadata. Blank-type auditoriums get scanned documents (9 registration blanks, 9 blanks
        /// No. 1, a list) for 10 expected participants with 1 absent; KEGE and voice ones get 10 works.
        /// </summary>
        public static JObject Header(TypeFile type, int region, int station, string examDate, int subjectCode,
            string subjectName, int[] auditories, bool voice)
        {
            return new JObject
            {
                ["File"] = (int)type,
                ["CreateDate"] = DateTime.Now,
                ["ExamDate"] = examDate,
                ["SubjectCode"] = subjectCode,
                ["SubjectName"] = subjectName,
                ["RegionCode"] = region,
                ["MsuCode"] = 0,
                ["StationCode"] = station,
                ["Auditorium"] = new JArray(auditories.Select(code => Auditory(type, code, voice)))
            };
        }

        /// <summary>
        /// Writes the metadata's length (4 bytes, little-endian), the metadata as UTF-8 JSON with the
        /// payload's MD5 as Hash, then the payload. A broken package has one payload byte changed after
        /// hashing.
        /// </summary>
        public static void Write(Stream output, JObject header, byte[] payload, bool broken)
        {
            header["Hash"] = payload.GetMd5Hash();
            if (broken)
            {
                payload = (byte[])payload.Clone();
                payload[payload.Length / 2] ^= 0xFF;
            }

            var metadata = Encoding.UTF8.GetBytes(header.ToString(Formatting.None));
            var writer = new BinaryWriter(output);
            writer.Write(metadata.Length);
            writer.Write(metadata);
            writer.Write(payload);
            writer.Flush();
        }

        private static JObject Auditory(TypeFile type, int code, bool voice)
        {
            if (type == TypeFile.Kege || voice)
            {
                return new JObject
                {
                    ["$type"] = type == TypeFile.Kege ? "KegeAuditoryPackage" : "VoiceAuditoryPackage",
                    ["AuditoryCode"] = code,
                    ["WorksCount"] = 10,
                    ["ParticipantCount"] = 10
                };
            }

            var documents = Enumerable.Repeat(BlankBarcodeType.RegistrationBlank, 9)
                .Concat(Enumerable.Repeat(BlankBarcodeType.Blank1, 9))
                .Concat(new[] { BlankBarcodeType.Vedomost })
                .Select(docType => new JObject { ["DocType"] = (int)docType });
            return new JObject
            {
                ["$type"] = "AuditoryPackage",
                ["AuditoryCode"] = code,
                ["ParticipantCount"] = 10,
                ["Absence"] = 1,
                ["Deleted"] = 0,
                ["Aborted"] = 0,
                ["ScanDocuments"] = new JArray(documents)
            };
        }
    }
}
