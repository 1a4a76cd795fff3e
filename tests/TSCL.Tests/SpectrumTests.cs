using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TSCL;
using Xunit;

namespace TSCL.Tests
{
    /// <summary>
    /// Spectra computed as MainWindow computes them: a user database read from disk, the larger
    /// of the bracketing grid values, then the code's calculator, under the tr-TR culture.
    /// </summary>
    public class SpectrumTests : IDisposable
    {
        // Two grid points that bracket (40,33; 28,47): PGA, then SS, then S1 for 100, 250, 475,
        // 1000 and 2475 years.
        public static readonly string[] Rows =
        {
            "40,2;28,4;0,30;0,40;0,50;0,60;0,70;0,60;0,90;1,10;1,30;1,50;0,20;0,30;0,40;0,50;0,60",
            "40,4;28,6;0,20;0,45;0,40;0,65;0,60;0,50;1,00;1,00;1,40;1,40;0,25;0,20;0,45;0,45;0,70"
        };

        private readonly string folder;

        public SpectrumTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private PGADatabase Database()
        {
            File.WriteAllLines(Path.Combine(folder, "test.csv"), new[] { "Test" }.Concat(Rows));
            return FileWorks.LoadAllCustomPGAData(folder).Single();
        }

        [Fact]
        public void AASHTO2007SpectrumFromUserDatabase()
        {
            double[] pgas = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.AASHTO2007);
            Assert.Equal(new[] { 0.30, 0.45, 0.50, 0.65, 0.70 }, pgas);

            // Soil II (S 1.2), fault 20 km away (F 1.0): 1.2 * PGA * S / T^0.667, at most 2.5 * PGA.
            var curves = Calculators.CalculateAASHTO2007(1, pgas, 20, 0, 2, 1.2, 0.667);
            Assert.Equal(5, curves.Length);
            Assert.Equal(200, curves[2].Count);
            Assert.Equal(1.25, curves[2][0].Value, 6);          // T 0: the cap 2.5 * 0.5
            Assert.Equal(1.25, curves[2][20].Value, 6);         // T 0.2: 2.106 is capped
            Assert.Equal(0.72, curves[2][100].Value, 6);        // T 1: 1.2 * 0.5 * 1.2
            Assert.Equal(0.54939, curves[2][150].Value, 4);     // T 1.5: 0.72 / 1.5^0.667
            Assert.Equal(1.5, curves[4][150].Key, 6);
            Assert.Equal(0.76914, curves[4][150].Value, 4);     // 1.008 / 1.5^0.667
        }
    }
}
