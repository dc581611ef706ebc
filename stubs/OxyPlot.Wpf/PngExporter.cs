// Stand-in for the PngExporter of OxyPlot.Wpf, which is not served. The drawing is handed on to
// the PngExporter of OxyPlot.SkiaSharp; this class only lays the picture over its Background.
using System.IO;
using SkiaSharp;

namespace OxyPlot.Wpf
{
    public class PngExporter
    {
        public int Width { get; set; } = 600;

        public int Height { get; set; } = 400;

        /// <summary>
        /// Undefined or transparent leaves the parts the plot does not paint transparent.
        /// </summary>
        public OxyColor Background { get; set; } = OxyColors.Undefined;

        public void Export(IPlotModel model, Stream stream)
        {
            using (var plot = new MemoryStream())
            {
                new OxyPlot.SkiaSharp.PngExporter { Width = Width, Height = Height }.Export(model, plot);
                if (Background.IsInvisible())
                {
                    plot.WriteTo(stream);
                    return;
                }
                using (var picture = SKBitmap.Decode(plot.ToArray()))
                using (var bitmap = new SKBitmap(picture.Width, picture.Height))
                {
                    using (var canvas = new SKCanvas(bitmap))
                    {
                        canvas.Clear(new SKColor(Background.R, Background.G, Background.B, Background.A));
                        canvas.DrawBitmap(picture, 0, 0);
                    }
                    using (var image = SKImage.FromBitmap(bitmap))
                    using (var png = image.Encode(SKEncodedImageFormat.Png, 100))
                    {
                        png.SaveTo(stream);
                    }
                }
            }
        }
    }
}
