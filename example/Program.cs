/*
 * Command-line demo: it takes a folder and two decimal odds, and prints each file that
 * Algoritms.GetFilesWithHashes lists with its hash and size. It then prints the surebet value and
 * profit percent of the odds, and the stakes and profits Calculator gives for a fixed total of
 * 100.
 */
using System;
using System.Globalization;
using Forking.Helpers.Services;
using Forking.Helpers.Services.Forks;

namespace Forking.Helpers.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var culture = CultureInfo.InvariantCulture;
            // With the invariant culture the odds take a dot as decimal separator on any machine
            // locale; a missing or unparseable argument ends with exit code 1 before any file is
            // read.
            if (args.Length < 3
                || !decimal.TryParse(args[1], NumberStyles.Float, culture, out var odds1)
                || !decimal.TryParse(args[2], NumberStyles.Float, culture, out var odds2))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FOLDER ODDS1 ODDS2");
                return 1;
            }

            foreach (var file in Algoritms.GetFilesWithHashes(args[0]))
            {
                Console.WriteLine($"{file.Name} {file.Hash} {file.Size}");
            }

            Console.WriteLine(string.Format(culture, "fork {0:0.###}, profit {1}%",
                Algoritms.ForkFormula((float) odds1, (float) odds2), Algoritms.ForkProfitPercent((float) odds1, (float) odds2)));

            var calculator = new Calculator {FixedRateTotal = true, RateTotal = 100, CoeffOne = odds1, CoeffTwo = odds2};
            calculator.Calculate();
            Console.WriteLine(string.Format(culture, "stakes {0:0.##} and {1:0.##}, profits {2:0.##} and {3:0.##}",
                calculator.RateOne, calculator.RateTwo, calculator.ProfitOne, calculator.ProfitTwo));
            return 0;
        }
    }
}
