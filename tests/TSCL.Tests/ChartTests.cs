/*
 * Builds a chart from the five AASHTO 2007 curves for (40,33; 28,47), naming each curve by return
 * period. It checks the chart's title, series order, point count and one sample point, then that a
 * sixth series reuses the first one's colour. Last, the SVG and PDF exporters must write
 * recognisable output to memory streams.
 */
using System.IO;
using System.Linq;
using System.Text;
using OxyPlot;
using OxyPlot.Series;
using TasarimSpektrum_2.ViewModels;
using Xunit;

namespace TSCL.Tests
{
    /// <summary>
    /// The chart as MainWindow.PopulateChart builds it, and the non-UI half of its SVG and PDF
    /// export.
    /// </summary>
    public class ChartTests : TempFolderTest
    {
        [Fact]
        public void ChartHoldsOneSeriesPerCurveAndExportsToSvgAndPdf()
        {
            string[] seriesNames = { "100 Sene", "250 Sene", "475 Sene", "1000 Sene", "2475 Sene" };
            // The coordinates are comma-decimal strings, matching the tr-TR culture set by the
            // base class; the lookup yields five PGA values.
            double[] pgas = Calculators.FindLargestPGAs("40,33", "28,47", Database(), Constants.CodeName.AASHTO2007);
            var curves = Calculators.CalculateAASHTO2007(1, pgas, 20, 0, 2, 1.2, 0.667);
            // Select's index pairs curve i with seriesNames[i], so there must be at least as many
            // names as curves.
            var models = curves.Select((curve, i) => new GraphViewModel(seriesNames[i], curve)).ToList();
            string title = "40,33 - 28,47 Mevkii Tasarım Spektrumu (AASHTO2007 / Test)";

            var chart = new ChartWindowModel(models, title);

            Assert.Equal(title, chart.PlotModel.Title);
            var series = chart.PlotModel.Series.Cast<LineSeries>().ToList();
            Assert.Equal(seriesNames, series.Select(s => s.Title));
            // Point 100 is T 1.0: 1.2 * PGA 0.5 (475 years) * S 1.2 = 0.72.
            Assert.Equal(200, series[2].Points.Count);
            Assert.Equal(1.0, series[2].Points[100].X, 6);
            Assert.Equal(0.72, series[2].Points[100].Y, 6);

            // A sixth series takes the first series' colour and marker again.
            var sixth = new ChartWindowModel(models.Concat(models.Take(1)).ToList(), title).PlotModel.Series.Cast<LineSeries>().Last();
            Assert.Equal(series[0].Color, sixth.Color);

            using (var svg = new MemoryStream())
            {
                // The title word and the last series name must both appear in the decoded text,
                // which shows that title and series titles are written.
                SvgExporter.Export(chart.PlotModel, svg, 800, 600, false, null);
                string text = Encoding.UTF8.GetString(svg.ToArray());
                Assert.Contains("<svg", text);
                Assert.Contains("Mevkii", text);
                Assert.Contains("2475 Sene", text);
            }

            using (var pdf = new MemoryStream())
            {
                PdfExporter.Export(chart.PlotModel, pdf, 800, 600);
                // A PDF begins with the ASCII header "%PDF", so only the first four bytes are
                // decoded.
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));
            }
        }
    }
}
