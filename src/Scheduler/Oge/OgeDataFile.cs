using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Scheduler.Oge
{
    /// <summary>
    /// Reads a data file embedded in the program (Regions.txt, Subjects.txt beside this file):
    /// UTF-8, one record a line, fields split by ';'. Blank lines are skipped.
    /// </summary>
    internal static class OgeDataFile
    {
        public static IEnumerable<string[]> ReadRecords(string fileName)
        {
            var assembly = typeof(OgeDataFile).Assembly;
            using (var stream = assembly.GetManifestResourceStream("Scheduler.Oge." + fileName))
            {
                if (stream == null)
                {
                    throw new FileNotFoundException("Нет встроенного файла данных расписания", fileName);
                }

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    var records = new List<string[]>();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            records.Add(line.Split(';'));
                        }
                    }

                    return records;
                }
            }
        }
    }
}
