/*
 * xUnit tests pinning Algoritms: the file listing with MD5 hashes relative to a root, surebet
 * arithmetic, the middle profit and loss formulas, and the id and hash helpers. Each expected
 * number is traced from its inputs in a comment. The file test builds a temporary tree and removes
 * it in a finally block, so a failing assertion leaves no folder behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Forking.Helpers.Services;
using Xunit;

namespace Forking.Helpers.Tests
{
    public class AlgoritmsTests
    {
        [Fact]
        public void GetFilesWithHashesListsRelativeNamesWithMd5AndSize()
        {
            // A fresh GUID-named folder under the temp path keeps repeated runs from seeing each
            // other's files.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            try
            {
                File.WriteAllBytes(Path.Combine(root, "a.txt"), Encoding.ASCII.GetBytes("abc"));
                File.WriteAllBytes(Path.Combine(root, "sub", "b.txt"), Encoding.ASCII.GetBytes("message digest"));

                // Sorting by name makes the assertions independent of the order in which the
                // directory is enumerated.
                var files = Algoritms.GetFilesWithHashes(root).OrderBy(f => f.Name).ToList();

                // MD5 test vectors of RFC 1321.
                Assert.Equal(2, files.Count);
                // Names are relative to the root and use a forward slash for the subfolder, the
                // hash is uppercase hex, and Size is the byte count: 3 for "abc".
                Assert.Equal(("a.txt", "900150983CD24FB0D6963F7D28E17F72", 3L), (files[0].Name, files[0].Hash, files[0].Size));
                Assert.Equal(("sub/b.txt", "F96B697D7CB7938D525A2F31AAF161D0", 14L), (files[1].Name, files[1].Hash, files[1].Size));
                // A missing file is expected to yield an empty string, not an exception.
                Assert.Equal(string.Empty, Algoritms.GetHashFromFile(Path.Combine(root, "missing.txt")));
                // A root with a trailing separator gives the same names.
                Assert.Equal(new[] {"a.txt", "sub/b.txt"},
                    Algoritms.GetFilesWithHashes(root + Path.DirectorySeparatorChar).Select(f => f.Name).OrderBy(n => n));
            }
            finally
            {
                // The recursive delete also removes the subfolder and its file, whether or not the
                // assertions passed.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SurebetArithmetic()
        {
            // 1/2.1 + 1/2.1 = 0.952; (1/0.952 - 1) * 100 = 5.
            Assert.Equal(0.952, Algoritms.ForkFormula(2.1f, 2.1f), 3);
            Assert.Equal(5f, Algoritms.ForkProfitPercent(2.1f, 2.1f));
            // 1/1.8 + 1/1.8 = 1.111; (0.9 - 1) * 100 = -10: no surebet.
            Assert.Equal(-10f, Algoritms.ForkProfitPercent(1.8f, 1.8f));
            // For 2 and 2.2 the difference is 10, and a zero first value gives 0 rather than a
            // division error.
            Assert.Equal(10f, Algoritms.GetValueDiff(2f, 2.2f));
            Assert.Equal(0f, Algoritms.GetValueDiff(0f, 2f));
        }

        [Fact]
        public void RegularMiddleMaxProfit()
        {
            // 50% of the stake on each side: 50 * (2 - 1) + 50 * (2 - 1).
            Assert.Equal(100f, Algoritms.GetRegularMiddleMaxProfit(2f, 2f));
        }

        /// <summary>
        /// Odds 2 and 4: surebet value 1/2 + 1/4 = 0.75.
        /// </summary>
        [Theory]
        // Asian line one: 50 / (2 * 0.75) - 100.
        [InlineData("RT2.25", "P2", -66.67)]
        // Whole line one: -100 / (4 * 0.75).
        [InlineData("RH1", "P2", -33.33)]
        // Neither: ForkProfitPercent, (1 / 0.75 - 1) * 100.
        [InlineData("P1", "P2", 33.33)]
        public void PolishMiddleMaxLoss(string cipher1, string cipher2, double expected)
        {
            // Comparison is to two decimal places, so the rounded expectations such as -66.67
            // pass.
            Assert.Equal(expected, Algoritms.GetPolishMiddleMaxLoss(2f, 4f, cipher1, cipher2), 2);
        }

        [Fact]
        public void Ids()
        {
            var id = Algoritms.Base64Id();
            Assert.Equal(22, id.Length);
            Assert.NotEqual(id, Algoritms.Base64Id());
            // MD5("abc") = 900150983cd24fb0d6963f7d28e17f72.
            Assert.Equal("900150983c", Algoritms.GetMd5HashTrunc("abc"));
            // GetMd5HashTrunc keeps the leading characters of the lowercase hex digest: 10 by
            // default, or as many as the second argument asks.
            Assert.Equal("9001", Algoritms.GetMd5HashTrunc("abc", 4));
        }
    }
}
