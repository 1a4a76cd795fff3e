/*
 * Builds the OxyPlot model behind a chart window. With data, it draws one line series per
 * GraphViewModel, shows a legend and lets both axes scale to the points. Without data, it draws an
 * empty plot with no legend and fixed ranges of 0–10 on the period axis and 0–3 on the value axis.
 * Both constructors fill the colour and marker palettes, create the model and then add the axes;
 * the data constructor then appends the series. Replacing PlotModel raises PropertyChanged so that
 * a bound view redraws.
 */
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.ComponentModel;

namespace TasarimSpektrum_2.ViewModels
{
    public class ChartWindowModel : INotifyPropertyChanged
    {
        private PlotModel plotModel;
        /// <summary>
        /// Colours are kept as strings and turned back into OxyColor with OxyColor.Parse when each
        /// series is built.
        /// </summary>
        private string[] allColors;
        /// <summary>
        /// Marker types are kept as ints and cast back to MarkerType in LoadData.
        /// </summary>
        private int[] allMarkers;

        public PlotModel PlotModel
        {
            get { return plotModel; }
            set
            {
                plotModel = value;
                OnPropertyChanged("PlotModel");
            }
        }

        /// <summary>
        /// Reads and writes the model's title directly and raises no change notification. It relies
        /// on PlotModel being non-null, which both constructors ensure.
        /// </summary>
        public string Title
        {
            get { return PlotModel.Title; }
            set { PlotModel.Title = value; }
        }

        public ChartWindowModel(List<GraphViewModel> data, string title)
        {
            allColors = new[]
            {
                OxyColors.DarkViolet.ToString(),
                OxyColors.DarkBlue.ToString(),
                OxyColors.DarkRed.ToString(),
                OxyColors.Turquoise.ToString(),
                OxyColors.DarkSeaGreen.ToString()
            };

            allMarkers = new[]
            {
                (int)OxyPlot.MarkerType.Circle,
                (int)OxyPlot.MarkerType.Cross,
                (int)OxyPlot.MarkerType.Diamond,
                (int)OxyPlot.MarkerType.Square,
                (int)OxyPlot.MarkerType.Triangle
            };

            PlotModel = new PlotModel();
            PlotModel.Title = title;
            SetUpModel();
            LoadData(data);
        }

        /// <summary>
        /// Creates the blank chart, so Title stays at the PlotModel default.
        /// </summary>
        public ChartWindowModel()
        {
            allColors = new[]
            {
                OxyColors.DarkViolet.ToString(),
                OxyColors.DarkBlue.ToString(),
                OxyColors.DarkRed.ToString(),
                OxyColors.Turquoise.ToString(),
                OxyColors.DarkSeaGreen.ToString()
            };

            allMarkers = new[]
            {
                (int)OxyPlot.MarkerType.Circle,
                (int)OxyPlot.MarkerType.Cross,
                (int)OxyPlot.MarkerType.Diamond,
                (int)OxyPlot.MarkerType.Square,
                (int)OxyPlot.MarkerType.Triangle
            };

            PlotModel = new PlotModel();
            SetUpBlankModel();
        }

        private void LoadData(List<GraphViewModel> data)
        {
            // Series i takes colour and marker i % 5. Both palettes have five entries, so the
            // pairs repeat together: i = 5 gets DarkViolet with Circle again. An empty list leaves
            // only the axes and the legend setting.
            for (int i = 0; i < data.Count; i++)
            {
                var lineSerie = new LineSeries()
                {
                    StrokeThickness = 2,
                    MarkerType = (MarkerType)allMarkers[i % allMarkers.Length],
                    MarkerSize = 1.5,
                    MarkerStroke = OxyColor.Parse(allColors[i % allColors.Length]),
                    CanTrackerInterpolatePoints = true,
                    Color = OxyColor.Parse(allColors[i % allColors.Length]),
                    Title = data[i].SeriesName,
                };

                // Each key becomes the x value (period) and each value becomes the y value, added
                // in the order SeriesData enumerates and joined by the line in that order.
                data[i].SeriesData.ToList().ForEach(x => lineSerie.Points.Add(new DataPoint(x.Key, x.Value)));

                PlotModel.Series.Add(lineSerie);
            }


        }

        private void SetUpModel()
        {
            PlotModel.IsLegendVisible = true;
            PlotModel.LegendFontSize = 16;

            var xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.None,
                MinorGridlineStyle = LineStyle.None,
                IsAxisVisible = true,
                Title = "Periyod (s)",
                TitleFontSize = 16
            };
            PlotModel.Axes.Add(xAxis);

            // Neither axis sets Minimum or Maximum, so both range over the loaded points.
            var yAxis = new LinearAxis { Position = AxisPosition.Left, MajorGridlineStyle = LineStyle.None, MinorGridlineStyle = LineStyle.None, IsAxisVisible = true, TitleFontSize = 16,
                Title = "Spektrum Degeri" };
            PlotModel.Axes.Add(yAxis);
        }

        private void SetUpBlankModel()
        {
            // With no series there is nothing to list, so the legend is hidden and the axes get
            // fixed ranges to give the empty plot a frame.
            PlotModel.IsLegendVisible = false;

            var xAxis = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.None,
                MinorGridlineStyle = LineStyle.None,
                IsAxisVisible = true,
                Title = "Periyod (s)",
                TitleFontSize = 16,
                Minimum = 0,
                Maximum = 10
            };
            PlotModel.Axes.Add(xAxis);

            var yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.None,
                MinorGridlineStyle = LineStyle.None,
                IsAxisVisible = true,
                TitleFontSize = 16,
                Title = "Spektrum Değeri",
                Minimum = 0,
                Maximum = 3
            };
            PlotModel.Axes.Add(yAxis);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
