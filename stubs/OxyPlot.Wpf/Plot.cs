// Stand-in for the OxyPlot.Wpf Plot control (the OxyPlot.Wpf package is not served here).
// It is a plain renderer, not the real one: it draws the model's title and each LineSeries as
// a polyline in its Color, scaled to the control, and redraws when Model changes.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using OxyPlot.Series;

namespace OxyPlot.Wpf
{
    public class Plot : FrameworkElement
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            "Model", typeof(PlotModel), typeof(Plot),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            DrawModel(drawingContext, Model, RenderSize.Width, RenderSize.Height);
        }

        /// <summary>
        /// Draws the title at the top and every line series into the rest of the area, all
        /// series sharing one scale that spans their finite points.
        /// </summary>
        internal static void DrawModel(DrawingContext drawingContext, PlotModel model, double width, double height)
        {
            if (model == null)
            {
                return;
            }

            double top = 10;
            if (!string.IsNullOrEmpty(model.Title))
            {
                var title = new FormattedText(model.Title, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 14, Brushes.Black, 1.0);
                drawingContext.DrawText(title, new Point(Math.Max(0, (width - title.Width) / 2), top));
                top += title.Height + 10;
            }

            Func<DataPoint, bool> isFinite = p => !double.IsNaN(p.X) && !double.IsInfinity(p.X) && !double.IsNaN(p.Y) && !double.IsInfinity(p.Y);
            var series = model.Series.OfType<LineSeries>().ToList();
            var points = series.SelectMany(s => s.Points).Where(isFinite).ToList();
            if (points.Count == 0)
            {
                return;
            }

            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = Math.Min(0, points.Min(p => p.Y)), maxY = points.Max(p => p.Y);
            double spanX = maxX > minX ? maxX - minX : 1;
            double spanY = maxY > minY ? maxY - minY : 1;
            double margin = 10;
            double plotWidth = Math.Max(1, width - 2 * margin);
            double plotHeight = Math.Max(1, height - top - margin);

            foreach (var lineSeries in series)
            {
                var color = lineSeries.Color;
                var pen = new Pen(new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B)), 1.5);
                var geometry = new StreamGeometry();
                using (var context = geometry.Open())
                {
                    bool first = true;
                    foreach (var point in lineSeries.Points.Where(isFinite))
                    {
                        var position = new Point(margin + (point.X - minX) / spanX * plotWidth,
                                                 top + plotHeight - (point.Y - minY) / spanY * plotHeight);
                        if (first)
                        {
                            context.BeginFigure(position, false, false);
                            first = false;
                        }
                        else
                        {
                            context.LineTo(position, true, false);
                        }
                    }
                }
                drawingContext.DrawGeometry(null, pen, geometry);
            }
        }
    }
}
