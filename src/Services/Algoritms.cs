/*
 * Holds stateless helpers: a short random id, MD5 hex digests of files and objects, and
 * single-precision odds arithmetic. GetFilesWithHashes walks a directory tree and calls
 * GetHashFromFile for each file. The odds helpers are built on the sum of inverse odds.
 * GetPolishMiddleMaxLoss classifies each cipher by a prefix set and its decimal suffix, and falls
 * back to ForkProfitPercent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Forking.Helpers.Models;

namespace Forking.Helpers.Services
{
    public static class Algoritms
    {
        public static string Base64Id()
        {
            var guid = Guid.NewGuid();
            // A Guid's 16 bytes encode to 24 Base64 characters ending in "==", so keeping the
            // first 22 drops only that padding. The id can still contain '+' and '/'.
            return Convert.ToBase64String(guid.ToByteArray()).Substring(0, 22);
        }


        public static string GetHashFromFile(string path)
        {
            try
            {
                // Any failure to open or read the file returns an empty string instead of
                // throwing, so an empty Hash marks an unreadable file.
                using var stream = File.OpenRead(path);
                using var md5 = new MD5CryptoServiceProvider();
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static List<FileUpdateInfo> GetFilesWithHashes(string root)
        {
            var di = new DirectoryInfo(root);

            var files = di.GetFiles("*", SearchOption.AllDirectories).ToList();
            var directories = di.GetDirectories("*", SearchOption.AllDirectories).Select(d => d.FullName).ToList();
            var filteredFiles = files.Where(f => !directories.Contains(f.FullName)).ToList();
            var result = new List<FileUpdateInfo>();
            foreach (var file in filteredFiles)
            {
                // Names are relative to the root and always use '/' separators. For example, root
                // C:\app and file C:\app\bin\a.dll give "bin/a.dll".
                var fileName = Path.GetRelativePath(di.FullName, file.FullName);
                fileName = fileName.Replace("\\", "/");
                result.Add(new FileUpdateInfo {Name = fileName, Hash = GetHashFromFile(file.FullName), Size = file.Length});
            }

            return result;
        }

        public static float ForkFormula(float value1, float value2)
        {
            return 1f / value1 + 1f / value2;
        }

        public static float ForkProfitPercent(float value1, float value2)
        {
            var fork = ForkFormula(value1, value2);
            // Example: odds 2.1 and 2.1 give a fork of about 0.9524, and (1/0.9524 - 1) * 100
            // rounds to 5.00. A fork above 1 gives a negative percent.
            return (float) Math.Round(((1f / fork - 1f) * 100), 2);
        }

        public static string GetMd5HashTrunc(object inputStr, int truncateCount = 10)
        {
            using var md5 = MD5.Create();
            // Takes the lowercase hex of the MD5 of the object's ToString text and cuts it to
            // truncateCount characters. The digest has 32 characters, so a larger count throws
            // ArgumentOutOfRangeException.
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(inputStr.ToString()))).ToLower()
                .Replace("-", "").Substring(0, truncateCount);
        }

        private static readonly HashSet<string> TotalHandicapPrefixes = new()
        {
            "RT", "YT", "CT", "IT", "JT", "HT", "RST", "RKT",
            "RH", "YH", "CH", "IH", "JH", "HH", "RSH", "RKH"
        };

        /// <summary>
        /// A cipher counts here when it starts with any prefix in the set and ends in .25 or .75.
        /// IsCipherIntValue instead requires that the cipher contains no dot at all.
        /// </summary>
        private static bool IsCipherAsian(string cipher)
        {
            return TotalHandicapPrefixes.Any(cipher.StartsWith) && (cipher.EndsWith(".25") || cipher.EndsWith(".75"));
        }

        private static bool IsCipherIntValue(string cipher)
        {
            return TotalHandicapPrefixes.Any(cipher.StartsWith) && !cipher.Contains(".");
        }

        private static float GetSurebetValue(float odds1, float odds2)
        {
            return 1f / odds1 + 1f / odds2;
        }

        private static float GetProfitWithAsianShoulder(float thisOdds, float otherOdds)
        {
            // Example: odds 2 and 2 give an inverse sum of 1, so the result is 50/(2*1) - 100 =
            // -75. With the same odds, the int-value version gives -100/(2*1) = -50.
            return 50 / (thisOdds * GetSurebetValue(thisOdds, otherOdds)) - 100;
        }

        private static float GetProfitWithIntValueShoulder(float thisOdds, float otherOdds)
        {
            return -100f / (otherOdds * GetSurebetValue(thisOdds, otherOdds));
        }

        public static float GetRegularMiddleMaxProfit(float odds1, float odds2)
        {
            var fork = odds1 + odds2;
            var side1Percent = odds2 / fork * 100;
            var side2Percent = odds1 / fork * 100;
            // The percent stakes are split inversely to the odds. For example, odds 2 and 3 give
            // 60 and 40, and 60*1 + 40*2 = 140.
            return (float) Math.Round(side1Percent * (odds1 - 1) + side2Percent * (odds2 - 1), 2);
        }

        public static float GetPolishMiddleMaxLoss(float odds1, float odds2, string cipher1, string cipher2)
        {
            var lossLine1 = IsCipherAsian(cipher1)
                ? GetProfitWithAsianShoulder(odds1, odds2)
                : IsCipherIntValue(cipher1)
                    ? GetProfitWithIntValueShoulder(odds1, odds2)
                    : float.MaxValue;
            
            var lossLine2 = IsCipherAsian(cipher2)
                ? GetProfitWithAsianShoulder(odds2, odds1)
                : IsCipherIntValue(cipher2)
                    ? GetProfitWithIntValueShoulder(odds2, odds1)
                    : float.MaxValue;
            
            var res = Math.Min(lossLine1, lossLine2);
            
            // A side whose cipher matches neither pattern contributes float.MaxValue. When neither
            // side matches, or any result exceeds 1000, the fork profit percent is returned
            // instead.
            if (res > 1_000)
            {
                res = ForkProfitPercent(odds1, odds2);
            }
            
            return (float) Math.Round(res, 2);
        }

        public static float GetValueDiff(float avgValue, float currentValue)
        {
            // A zero average returns 0 rather than dividing. Otherwise the result is the percent
            // change, e.g. average 2.0 and current 2.2 give 10.
            return avgValue == 0 ? 0 : (float) Math.Round(((currentValue / avgValue - 1) * 100), 2);
        }
    }
}
