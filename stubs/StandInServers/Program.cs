// Stand-in for the federal portal and regional centre (РЦОИ) servers: the command line.
using System;
using System.Threading;

namespace StandInServers
{
    /// <summary>
    /// StandInServers.exe [--data DIR] [--seed FILE] [--federal-port N] [--reserve-port N]
    /// [--full-packages-port N] [--region-port N]; runs until Ctrl+C or the process is stopped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new StandInOptions();
            for (var i = 0; i < args.Length; i++)
            {
                var value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--data": options.DataFolder = value; break;
                    case "--seed": options.SeedFile = value; break;
                    case "--federal-port": options.FederalMainPort = int.Parse(value); break;
                    case "--reserve-port": options.FederalReservePort = int.Parse(value); break;
                    case "--full-packages-port": options.FullPackagesPort = int.Parse(value); break;
                    case "--region-port": options.RegionPort = int.Parse(value); break;
                    default:
                        Console.Error.WriteLine($"Неизвестный параметр {args[i]}. Параметры: --data DIR --seed FILE --federal-port N --reserve-port N --full-packages-port N --region-port N");
                        return 2;
                }
                i++;
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using (var standIn = new StandIn(options))
            {
                standIn.Start();
                Console.WriteLine($"Готово. Выключить основной адрес: touch {standIn.MainDownPath}; включить: rm {standIn.MainDownPath}. Выход: Ctrl+C.");
                stop.WaitOne();
            }
            return 0;
        }
    }
}
