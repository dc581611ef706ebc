// Stand-in for the PlotView control of OxyPlot.Wpf, which is not served. It shows its model as a
// picture drawn by PngExporter at the control's size, and draws it again whenever the model's
// InvalidatePlot is called or the control is resized. It takes no mouse or keyboard input.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OxyPlot.Wpf
{
    public class PlotView : FrameworkElement, IPlotView
    {
        private PlotModel model;
        private BitmapSource picture;

        public PlotView()
        {
            SizeChanged += (sender, e) => InvalidatePlot(false);
        }

        public PlotModel Model
        {
            get
            {
                return model;
            }
            set
            {
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(null);
                }
                model = value;
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(this);
                }
                InvalidatePlot(true);
            }
        }

        public PlotModel ActualModel => model;

        Model IView.ActualModel => model;

        public IController ActualController => null;

        public OxyRect ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);

        /// <summary>
        /// May be called from any thread; the picture is drawn on the control's own.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            Dispatcher.InvokeAsync(draw);
        }

        private void draw()
        {
            picture = null;
            if (model != null && ActualWidth >= 1 && ActualHeight >= 1)
            {
                using (var stream = new MemoryStream())
                {
                    new PngExporter { Width = (int)ActualWidth, Height = (int)ActualHeight }.Export(model, stream);
                    stream.Position = 0;
                    picture = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
            }
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (picture != null)
            {
                drawingContext.DrawImage(picture, new Rect(RenderSize));
            }
        }

        public void HideTracker()
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }
    }
}
