// Stand-in for the scan station programs that produce packages: writes a .bnk (scanned blanks) or .kbnk
// (KEGE answers) package in the format Data.Transfer.Enities.DataPackageSerialiser reads, for trying the
// blank upload page. With --broken the payload is damaged after its hash is taken.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Evvetia.Common.Infrastructure.Enums;

namespace PackageWriter
{
    public static class Program
    {
        private const string Usage =
            "PackageWriter <файл.bnk|файл.kbnk> [--region N] [--station N] [--date dd.MM.yyyy] [--subject N] " +
            "[--subject-name TEXT] [--auditories 1,2] [--type Blank|Kege|Dialback|OtherFiles|...] [--voice] [--size KB] [--broken]";

        public static int Main(string[] args)
        {
            if (args.Length == 0 || args[0].StartsWith("--"))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            var file = args[0];
            var type = Path.GetExtension(file).Equals(".kbnk", StringComparison.OrdinalIgnoreCase) ? TypeFile.Kege : TypeFile.Blank;
            int region = 77, station = 1, subject = 1, size = 64;
            var subjectName = "Русский язык";
            var examDate = DateTime.Today.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            var auditories = new[] { 1, 2 };
            bool voice = false, broken = false;

            try
            {
                for (var i = 1; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--region": region = int.Parse(args[++i]); break;
                        case "--station": station = int.Parse(args[++i]); break;
                        case "--date": examDate = args[++i]; break;
                        case "--subject": subject = int.Parse(args[++i]); break;
                        case "--subject-name": subjectName = args[++i]; break;
                        case "--auditories": auditories = args[++i].Split(',').Select(int.Parse).ToArray(); break;
                        case "--type": type = (TypeFile)Enum.Parse(typeof(TypeFile), args[++i]); break;
                        case "--voice": voice = true; break;
                        case "--size": size = Math.Max(1, int.Parse(args[++i])); break;
                        case "--broken": broken = true; break;
                        default: throw new ArgumentException("Неизвестный параметр " + args[i]);
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The payload is random bytes, size KB of them (so at least 1024), not scanned blanks;
            // the reading side can check it only against the MD5 that PackageFile.Write puts in
            // the header, so each run gives a different package.
            var payload = new byte[size * 1024];
            new Random().NextBytes(payload);
            var header = PackageFile.Header(type, region, station, examDate, subject, subjectName, auditories, voice);
            using (var output = new FileStream(file, FileMode.Create, FileAccess.Write))
                PackageFile.Write(output, header, payload, broken);

            Console.WriteLine("{0}: {1}, регион {2}, ППЭ {3}, дата {4}, аудитории {5}{6}", file, type, region, station,
                examDate, string.Join(",", auditories), broken ? ", поврежден" : "");
            return 0;
        }
    }
}
