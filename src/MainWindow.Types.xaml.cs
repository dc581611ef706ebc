/*
 * Holds the shared types and constants for the measurement window's partial class. Each
 * InputPowerItem groups, for one input power value, the ThirdOrderInterceptMeasurementItem points
 * measured at it. A ComboBoxMeasurementPointItem refers to one of those points and pairs it with
 * display text. Both item types override ToString to return Text, so a WPF ComboBox that has no
 * item template shows that text. The page enum fixes the order of the wizard pages, and the
 * integer constants copy those positions.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using NLog;

using Excel = Microsoft.Office.Interop.Excel;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot;
using OxyPlot.Annotations;

using System.Collections.Concurrent;
using System.Diagnostics.Eventing.Reader;
using static ThirdOrderIntercept.MainWindow;
using static System.Net.Mime.MediaTypeNames;

namespace ThirdOrderIntercept 
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Ten fixed trace brushes, made once and shared by every window instance because the array
        /// is static.
        /// </summary>
        private static readonly SolidColorBrush[] thirdOrderInterceptGraphTraceColors = new SolidColorBrush[]
        {
            new SolidColorBrush(Color.FromRgb(255, 255, 0)),    // yellow
            new SolidColorBrush(Color.FromRgb(0,   255, 255)),  // cyan
            new SolidColorBrush(Color.FromRgb(255, 51,  255)),  // pink
            new SolidColorBrush(Color.FromRgb(0,   255, 0)),    // green
            new SolidColorBrush(Color.FromRgb(153, 204, 153)),  // light green
            new SolidColorBrush(Color.FromRgb(255, 102, 51)),   // orange
            new SolidColorBrush(Color.FromRgb(255, 153, 153)),  // salmon
            new SolidColorBrush(Color.FromRgb(204, 204, 255)),  // light purple
            new SolidColorBrush(Color.FromRgb(204, 102, 181)),  // raspberry
            new SolidColorBrush(Color.FromRgb(50,  102, 227)),  // royal purple
        };

        /// <summary>
        /// Three connection states, ordered from no link, to linked but not yet usable, to linked
        /// and ready.
        /// </summary>
        private enum VnaConnectionStateEnum
        {
            NOT_CONNECTED,
            CONNECTED_NOT_READY,
            CONNECTED_READY
        };

        /// <summary>
        /// Members take the values 0 to 9 in declaration order. Inserting or reordering a member
        /// shifts every value after it and every index constant below.
        /// </summary>
        private enum PageIndexEnum
        {
            PageWaitingForVna,
            PageIntroduction,
            PageSetupMeasurement,
            PageConnectPowerCombiner,
            PageCalibrateVnaPower,
            PageCalibrateVnaReceiver,
            PageConnectDut,
            PageViewSpectrum,
            PageResults,
            PageSettings
        };

        /// <summary>
        /// Plain int copies of the enum values, so a page position can serve as a constant integer,
        /// for example as a switch case label, without a cast each time. For example,
        /// PageSetupMeasurement is the third member, so this next constant is 2.
        /// </summary>
        private const int indexOfIntroductionPage = (int)PageIndexEnum.PageIntroduction;
        private const int indexOfSetupMeasurementPage = (int)PageIndexEnum.PageSetupMeasurement;
        private const int indexOfConnectPowerCombinerPage = (int)PageIndexEnum.PageConnectPowerCombiner;
        private const int indexOfCalibrateVnaPortPowerPage = (int)PageIndexEnum.PageCalibrateVnaPower;
        private const int indexOfCalibrateVnaReceiverPage = (int)PageIndexEnum.PageCalibrateVnaReceiver;
        private const int indexOfConnectDutPage = (int)PageIndexEnum.PageConnectDut;
        private const int indexOfViewSpectrumPage = (int)PageIndexEnum.PageViewSpectrum;
        private const int indexOfResultsPage = (int)PageIndexEnum.PageResults;
        private const int indexOfSettingsPage = (int)PageIndexEnum.PageSettings;

        public class InputPowerItem
        {
            public double Value { get; set; }
            public string Text { get; set; }
            public SolidColorBrush Color { get; set; }
            /// <summary>
            /// Initialised to an empty list, so points can be added right away without a null
            /// check.
            /// </summary>
            public List<ThirdOrderInterceptMeasurementItem> MeasurementPointList { get; set; } = new List<ThirdOrderInterceptMeasurementItem>();
            public override string ToString() => Text;
        }
        /// <summary>
        /// One measurement point. Frequencies are whole hertz held in long, so values above about
        /// 2.1 GHz do not overflow an int.
        /// </summary>
        public class ThirdOrderInterceptMeasurementItem
        {
            public long CenterFreq { get; set; }        // center frequency [Hz]
            public long LoImFreq { get; set; }          // lower IM3 product frequency [Hz]
            public long Tone1Freq { get; set; }         // lower tone frequency [Hz]
            public long Tone2Freq { get; set; }         // upper tone frequency [Hz]
            public long HiImFreq { get; set; }          // upper IM3 product frequency [Hz]
            /// <summary>
            /// Magnitudes start as NaN, so a point not yet measured can be told apart from a real 0
            /// dBm reading.
            /// </summary>
            public double LoImMagnitude { get; set; } = double.NaN;  // measured (and corrected) magnitude of lower IM3 product in dBm
            public double Tone1Magnitude { get; set; } = double.NaN; // measured (and corrected) magnitude of lower tone in dBm
            public double Tone2Magnitude { get; set; } = double.NaN; // measured (and corrected) magnitude of upper tone in dBm
            public double HiImMagnitude { get; set; } = double.NaN;  // measured (and corrected) magnitude of upper IM3 product in dBm
            public double Ip3Magnitude { get; set; } = double.NaN;   // the measurenent third order intercept point in dBm
        }

        private class verticalMarker
        {
            public LineAnnotation lineAnnotation { get; set; }
            public double y { get; set; }
            /// <summary>
            /// NaN means "not given". A NaN x leaves the annotation's X untouched, and a NaN y
            /// leaves the y property at 0.
            /// </summary>
            public verticalMarker(OxyColor color, double x = double.NaN, double y = double.NaN)
            {
                lineAnnotation = new LineAnnotation();       // a vertical line        
                lineAnnotation.Type = LineAnnotationType.Vertical;
                lineAnnotation.LineStyle = LineStyle.Solid;
                lineAnnotation.Color = color;
                if (!double.IsNaN(x))
                {
                    lineAnnotation.X = x;
                }
                if (!double.IsNaN(y))
                {
                    // The y value is kept only on this wrapper and is never copied into the
                    // LineAnnotation, since a vertical line has no fixed y.
                    this.y = y;
                }
            }
        }

        public class ComboBoxMeasurementPointItem
        {
            public string Text { get; set; }
            public ThirdOrderInterceptMeasurementItem MeasurementPoint { get; set; }
            public override string ToString() => Text;
        }
    }
}
