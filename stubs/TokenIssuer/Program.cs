// Stand-in for the federal side's token issuing: the command line of FederalTokenIssuer.
using System;
using System.IO;

namespace TokenIssuer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 5 || !int.TryParse(args[1], out var regionCode) || !int.TryParse(args[2], out var stationCode))
            {
                Console.Error.WriteLine("Usage: TokenIssuer <CA folder> <region code> <station code> <password> <output .tkn>");
                Console.Error.WriteLine("The CA is made in the folder on first use and kept there.");
                return 2;
            }
            var issuer = FederalTokenIssuer.Open(args[0]);
            File.WriteAllBytes(args[4], issuer.IssueToken(regionCode, stationCode, args[3]));
            Console.WriteLine($"{args[4]}: token of station {stationCode}, region {regionCode}, CA {issuer.Ca.Subject}");
            return 0;
        }
    }
}
