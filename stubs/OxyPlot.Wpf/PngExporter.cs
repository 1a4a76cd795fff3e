// Stand-in for the OxyPlot.Wpf PngExporter (the OxyPlot.Wpf package is not served here).
// It draws the model as the stand-in Plot does, at the given size on the given background,
// and writes the bitmap as PNG.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OxyPlot.Wpf
{
    public static class PngExporter
    {
        public static void Export(PlotModel model, Stream stream, int width, int height, OxyColor background)
        {
            var visual = new DrawingVisual();
            using (var drawingContext = visual.RenderOpen())
            {
                var brush = new SolidColorBrush(Color.FromArgb(background.A, background.R, background.G, background.B));
                drawingContext.DrawRectangle(brush, null, new Rect(0, 0, width, height));
                Plot.DrawModel(drawingContext, model, width, height);
            }

            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}
