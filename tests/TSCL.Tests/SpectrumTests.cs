using System.Linq;
using TSCL;
using Xunit;

namespace TSCL.Tests
{
    /// <summary>
    /// Spectra computed as MainWindow computes them: the larger of the bracketing grid values of
    /// a user database, then the code's calculator. At (40,33; 28,47) the larger values are
    /// PGA 0,30 0,45 0,50 0,65 0,70; SS 0,60 1,00 1,10 1,40 1,50; S1 0,25 0,30 0,45 0,50 0,70.
    /// </summary>
    public class SpectrumTests : TempFolderTest
    {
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

        [Fact]
        public void AASHTO2012SpectrumFromUserDatabase()
        {
            double[] values = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.AASHTO2012);
            Assert.Equal(15, values.Length);

            // Soil C, 100 years: As = 1.1 * 0.30 = 0.33, SDS = 1.16 * 0.60 = 0.696,
            // SD1 = 1.55 * 0.25 = 0.3875, Ts = SD1 / SDS = 0.55675, T0 = 0.2 * Ts = 0.11135.
            var curves = Calculators.CalculateAASHTO2012(2, values, 0, 0, 3, 1.2, 1);
            Assert.Equal(5, curves.Length);
            Assert.Equal(300, curves[0].Count);
            Assert.Equal(0.33, curves[0][0].Value, 6);
            Assert.Equal(0.49435, curves[0][5].Value, 5);       // ramp: 0.33 + 0.366 * 0.05 / T0
            Assert.Equal(0.696, curves[0][30].Value, 6);        // plateau
            Assert.Equal(0.3875, curves[0][100].Value, 6);      // tail SD1 / T
            Assert.Equal(0.19375, curves[0][200].Value, 6);
        }

        [Fact]
        public void IsolatedSpectrumFromUserDatabase()
        {
            double[] pgas = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.AASHTOIsolated);
            Assert.Equal(new[] { 0.30, 0.45, 0.50, 0.65, 0.70 }, pgas);

            // Soil I (S 1.0), fault 7 km away (F 1.2), beta 1: 1.2 * 0.5 * 1.2 / T, at most 1.5.
            var plain = Calculators.CalculateAASTOIsolated(0, pgas, 7, 0, 3, 1.2, 1, "5", "0");
            Assert.Equal(1.5, plain[2][40].Value, 6);
            Assert.Equal(0.72, plain[2][100].Value, 6);
            Assert.Equal(0.36, plain[2][200].Value, 6);

            // 20 % damping above 1,0 s divides by 1.5 beyond that period only.
            var damped = Calculators.CalculateAASTOIsolated(0, pgas, 7, 0, 3, 1.2, 1, "20", "1,0");
            Assert.Equal(1.44, damped[2][50].Value, 6);
            Assert.Equal(0.72, damped[2][100].Value, 6);
            Assert.Equal(0.24, damped[2][200].Value, 6);
        }

        [Fact]
        public void DLHSpectrumFromUserDatabase()
        {
            double[] values = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.DLH);
            Assert.Equal(new[] { 0.60, 1.00, 1.10, 1.40, 1.50, 0.25, 0.30, 0.45, 0.50, 0.70 }, values);

            // Soil D, 475 years: SS = 1.06 * 1.10 = 1.166, S1 = 1.55 * 0.45 = 0.6975,
            // T1 = S1 / SS = 0.59820, T0 = 0.2 * T1 = 0.11964.
            var curves = Calculators.CalculateDLH(3, values, 0, 15);
            Assert.Equal(1500, curves[2].Count);
            Assert.Equal(0.4664, curves[2][0].Value, 6);        // 0.4 * SS
            Assert.Equal(0.75878, curves[2][5].Value, 4);       // ramp: 0.4 * SS + 0.6 * SS * 0.05 / T0
            Assert.Equal(1.166, curves[2][30].Value, 6);        // plateau
            Assert.Equal(0.34875, curves[2][200].Value, 6);     // S1 / T
            Assert.Equal(0.042704, curves[2][1400].Value, 6);   // S1 * 12 / T^2 beyond 12 s
        }

        [Fact]
        public void CustomSpectrumWithMainWindowCoefficients()
        {
            double[] values = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.Custom);

            var curves = Calculators.CalculateCustomSpectrum(values, 0, 6, 1.5, 0.4, 2.5, 1.0, 0.667, 1.0, 0.667, 0.15, 4.0);
            Assert.Equal(5, curves.Length);
            Assert.Equal(0.2, curves[2][0].Value, 6);           // 0.4 * PGA 0.5
            Assert.Equal(0.55, curves[2][5].Value, 6);          // (2.1 / 0.15 * 0.05 + 0.4) * 0.5
            Assert.Equal(1.25, curves[2][20].Value, 6);         // 2.194 capped at 2.5 * 0.5
            Assert.Equal(0.75, curves[2][100].Value, 6);        // 1.0 * 0.5 * 1.5 / 1
            Assert.Equal(0.25636, curves[2][500].Value, 4);     // 1.0 * 0.5 * 1.5 / 5^0.667
        }

        /// <summary>
        /// Site factors read back from the spectra: AASHTO 2012 starts at FPGA * PGA, DLH at
        /// 0.4 * Fa * SS and falls as Fv * S1 / T before 12 s. Each return period carries one
        /// value: below the first breakpoint, three between breakpoints, above the last.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { 0.8, 0.8, 0.8, 0.8, 0.8 }, new[] { 0.8, 0.8, 0.8, 0.8, 0.8 }, new[] { 0.8, 0.8, 0.8, 0.8, 0.8 })]
        [InlineData(1, new[] { 1.0, 1.0, 1.0, 1.0, 1.0 }, new[] { 1.0, 1.0, 1.0, 1.0, 1.0 }, new[] { 1.0, 1.0, 1.0, 1.0, 1.0 })]
        [InlineData(2, new[] { 1.2, 1.2, 1.15, 1.05, 1.0 }, new[] { 1.2, 1.2, 1.16, 1.04, 1.0 }, new[] { 1.7, 1.65, 1.5, 1.35, 1.3 })]
        [InlineData(3, new[] { 1.6, 1.5, 1.3, 1.15, 1.0 }, new[] { 1.6, 1.48, 1.32, 1.14, 1.0 }, new[] { 2.4, 2.2, 1.8, 1.55, 1.5 })]
        [InlineData(4, new[] { 2.5, 2.1, 1.45, 1.05, 0.9 }, new[] { 2.5, 2.02, 1.5, 1.02, 0.9 }, new[] { 3.5, 3.35, 2.8, 2.4, 2.4 })]
        public void SiteFactorTables(int soilType, double[] fpga, double[] fa, double[] fv)
        {
            double[] pga = { 0.05, 0.15, 0.25, 0.35, 0.6 };
            double[] ss = { 0.2, 0.4, 0.6, 0.9, 1.5 };
            double[] s1 = { 0.05, 0.15, 0.3, 0.45, 0.7 };

            var aashto2012 = Calculators.CalculateAASHTO2012(soilType, pga.Concat(ss).Concat(s1).ToArray(), 0, 0, 0.01, 1.2, 1);
            var dlh = Calculators.CalculateDLH(soilType, ss.Concat(s1).ToArray(), 0, 10.01);
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(fpga[i] * pga[i], aashto2012[i][0].Value, 6);
                Assert.Equal(fa[i] * ss[i], dlh[i][0].Value / 0.4, 6);
                Assert.Equal(fv[i] * s1[i], dlh[i][1000].Value * dlh[i][1000].Key, 6);
            }
        }

        /// <summary>
        /// AASHTO 2007 with PGA 0.1 and alpha 1.2 is 0.12 * S * F at T 1 s and the cap 0.25 * F at T 0.
        /// </summary>
        [Theory]
        [InlineData(0, 4.99, 1.0, 1.5)]
        [InlineData(0, 5, 1.0, 1.2)]
        [InlineData(0, 9.99, 1.0, 1.2)]
        [InlineData(0, 10, 1.0, 1.0)]
        [InlineData(1, 20, 1.2, 1.0)]
        [InlineData(2, 20, 1.5, 1.0)]
        [InlineData(3, 20, 2.0, 1.0)]
        public void AASHTO2007DistanceAndSoilFactors(int soilType, double distance, double soilFactor, double distanceFactor)
        {
            var curves = Calculators.CalculateAASHTO2007(soilType, new[] { 0.1, 0.1, 0.1, 0.1, 0.1 }, distance, 0, 1.01, 1.2, 0.667);
            Assert.Equal(0.25 * distanceFactor, curves[0][0].Value, 6);
            Assert.Equal(0.12 * soilFactor * distanceFactor, curves[0][100].Value, 6);
        }

        /// <summary>
        /// Above the damping period the isolated spectrum is divided by the damping band's factor.
        /// </summary>
        [Theory]
        [InlineData("2", 0.8)]
        [InlineData("5", 1.0)]
        [InlineData("10", 1.2)]
        [InlineData("20", 1.5)]
        [InlineData("30", 1.7)]
        [InlineData("40", 1.9)]
        [InlineData("50", 2.0)]
        public void IsolatedDampingBands(string dampingRatio, double divisor)
        {
            // Soil I, far fault, beta 1: 1.2 * 0.1 / T; at T 2 that is 0.06.
            var curves = Calculators.CalculateAASTOIsolated(0, new[] { 0.1, 0.1, 0.1, 0.1, 0.1 }, 20, 2, 2.01, 1.2, 1, dampingRatio, "1");
            Assert.Equal(0.06 / divisor, curves[0][0].Value, 6);
        }
    }
}
