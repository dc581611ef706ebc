/*
 * Draws and rescales the spectrum and OIP3 graphs of the main window with OxyPlot, and runs two
 * background workers that send SCPI commands to the VNA over a shared TCP stream. The spectrum
 * worker waits for the IP3 worker and for any stream read to finish, then configures the
 * instrument once. It then loops: it triggers a single sweep, reads the frequencies and the
 * formatted trace data, and posts each sweep to the UI thread. There the trace is redrawn, the
 * tone and intermodulation markers are placed, and a caution is shown when intermodulation lies
 * within 40 dB below the tones. The calibration worker waits for the stream to go idle and sends
 * receiver calibration commands; on completion, correction is turned back on, the modal dialog
 * closes and the instrument is preset and reconfigured. Shared fields such as isReadingStream, the
 * spectrum cancel flag and the connection state coordinate the worker threads with the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using BrateLor;

using NLog;

using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace ThirdOrderIntercept
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fits the spectrum graph axes to the current points of the first series. The X limits
        /// come from the lowest and highest frequency and are also set as absolute limits, so the
        /// user cannot pan or zoom past the sweep.
        /// </summary>
        private void autoScaleSpectrumGraph()
        {
            // An empty series makes First() throw; the catch logs it and skips the redraw.
            try
            {
                // auto scale the x axis
                List<DataPoint> xSortedDataPointList = ((LineSeries)SpectrumGraphModel.Series[0]).Points.OrderBy(o => o.X).ToList();

                LinearAxis xAxis = (LinearAxis)SpectrumGraphModel.GetAxis("xAxis");
                // Reset clears any user zoom or pan, so the new Minimum and Maximum take effect.
                xAxis.Reset();
                xAxis.Minimum = xSortedDataPointList.First().X;
                xAxis.Maximum = xSortedDataPointList.Last().X;
                xAxis.AbsoluteMinimum = xAxis.Minimum;
                xAxis.AbsoluteMaximum = xAxis.Maximum;

                // auto scale the y axis
                LinearAxis yAxis = (LinearAxis)SpectrumGraphModel.GetAxis("yAxis");
                yAxis.Reset();

                List<DataPoint> ySortedDataPointList = ((LineSeries)SpectrumGraphModel.Series[0]).Points.OrderBy(o => o.Y).ToList();

                // A 5 dB margin is added on each side, e.g. points from -80 to -10 dBm give an
                // axis from -85 to -5.
                yAxis.Minimum = ySortedDataPointList.First().Y - 5;
                yAxis.Maximum = ySortedDataPointList.Last().Y + 5;

                SpectrumGraphModel.InvalidatePlot(true);
            }
            catch (Exception exc)
            {
                logger.Error(exc, "auto scaling spectrum graph");
            }
        }

        private void initThirdOrderInterceptGraph()
        {
            // A fresh model is built on each call, so the axes and series of any earlier model are
            // not reused.
            ThirdOrderInterceptGraphModel = new PlotModel();

            ThirdOrderInterceptGraphModel.PlotAreaBorderColor = OxyColor.FromRgb(160, 160, 160);
            ThirdOrderInterceptGraphModel.TextColor = OxyColor.FromRgb(160, 160, 160);

            ThirdOrderInterceptGraphModel.DefaultFont = "Roboto Medium";
            ThirdOrderInterceptGraphModel.Padding = new OxyThickness(10, 20, 20, 10);

            // add the the y axis
            LinearAxis yAxis = new LinearAxis();
            // This key is how GetAxis finds the axis again in autoScaleThirdOrderInterceptGraph.
            yAxis.Key = "yAxis";

            ThirdOrderInterceptGraphModel.Axes.Add(yAxis);

            yAxis.Title = "OIP3 (dBm)";
            yAxis.Position = AxisPosition.Left;
            yAxis.Minimum = 0;
            yAxis.AbsoluteMinimum = 0;
            yAxis.Maximum = 50;
            // The default view is 0 to 50 dBm, but panning and zooming may reach up to 100 and
            // never go below 0.
            yAxis.AbsoluteMaximum = 100;
            yAxis.MajorStep = 5;
            yAxis.AxislineColor = OxyColor.FromRgb(47, 47, 47);
            yAxis.MajorGridlineColor = OxyColor.FromRgb(47, 47, 47);
            yAxis.MajorGridlineStyle = LineStyle.Solid;
            yAxis.MajorTickSize = 0;
            yAxis.MinorTickSize = 0;
            // Whole values print with no decimals and others with one, e.g. 5 shows as "5" and 7.5
            // as "7.5".
            yAxis.LabelFormatter = val => val % 1 == 0 ? val.ToString("0") : val.ToString("0.0");

            // add the the x axis
            LinearAxis xAxis = new LinearAxis();
            xAxis.Key = "xAxis";

            ThirdOrderInterceptGraphModel.Axes.Add(xAxis);

            xAxis.Title = "Frequency";
            xAxis.Position = AxisPosition.Bottom;
            // 100 kHz to 8 GHz is the fallback span, kept when the measurement points below cannot
            // supply one.
            xAxis.Minimum = 100e3;
            xAxis.AbsoluteMinimum = xAxis.Minimum;
            xAxis.Maximum = 8e9;
            xAxis.AbsoluteMaximum = xAxis.Maximum;
            xAxis.AxislineColor = OxyColor.FromRgb(47, 47, 47);
            xAxis.MajorGridlineColor = OxyColor.FromRgb(47, 47, 47);
            xAxis.MajorGridlineStyle = LineStyle.Solid;
            xAxis.MajorTickSize = 0;
            xAxis.MinorTickSize = 0;
            xAxis.LabelFormatter = val => xAxisLabelFormatter(val);

            // The span comes from the first input power item's measurement points, and only when
            // it has at least two. inputPowerList must hold at least one item, or the index throws
            // here.
            if (inputPowerList[0].MeasurementPointList != null && inputPowerList[0].MeasurementPointList.Count > 1)
            {
                long startingFrequencyHz = inputPowerList[0].MeasurementPointList[0].CenterFreq;
                long endingFrequencyHz = inputPowerList[0].MeasurementPointList[inputPowerList[0].MeasurementPointList.Count - 1].CenterFreq;

                // Only an ascending first-to-last pair replaces the defaults; an equal or
                // descending pair leaves the span at 100 kHz to 8 GHz.
                if (startingFrequencyHz < endingFrequencyHz)
                {
                    xAxis.Minimum = startingFrequencyHz;
                    xAxis.AbsoluteMinimum = xAxis.Minimum;
                    xAxis.Maximum = endingFrequencyHz;
                    xAxis.AbsoluteMaximum = xAxis.Maximum;
                }
            }

            // add the line series
            foreach (InputPowerItem inputPowerItem in inputPowerList)
            {
                LineSeries lineSeries = new LineSeries();
                
                try
                {
                    lineSeries.StrokeThickness = 1.5;
                    // In OxyPlot's tracker format, {0} is the series title, {2} the X value and
                    // {4} the Y value. The popup therefore shows the item text, the frequency in
                    // Hz and the OIP3 to three decimals.
                    lineSeries.TrackerFormatString = "{0}\nFrequency: {2:0.#########} Hz\nOIP3: {4:0.000} dBm";
                    // The tracker snaps to measured points instead of showing values interpolated
                    // between them.
                    lineSeries.CanTrackerInterpolatePoints = false;
                    // Only the red, green and blue channels of the item's brush color are copied;
                    // its alpha is not.
                    lineSeries.Color = OxyColor.FromRgb(inputPowerItem.Color.Color.R, inputPowerItem.Color.Color.G, inputPowerItem.Color.Color.B);
                    lineSeries.Title = inputPowerItem.Text;
                    ThirdOrderInterceptGraphModel.Series.Add(lineSeries);
                }
                catch (Exception exc)
                {
                    // A throw before Series.Add leaves that item without a series and is only
                    // logged.
                    logger.Error(exc, "create and configure line series for third order intercept graph");
                }
            }

            // The finished model is handed to the view, which renders it from here on.
            ThirdOrderInterceptGraph.Model = ThirdOrderInterceptGraphModel;
        }

        /// <summary>
        /// Refits the OIP3 graph. X is set to the first item's frequency span as in
        /// initThirdOrderInterceptGraph. Y is fitted to the series chosen in
        /// comboBoxResultsInputPower with a 5 dB margin, e.g. OIP3 values from 20 to 32 dBm give an
        /// axis from 15 to 37.
        /// </summary>
        private void autoScaleThirdOrderInterceptGraph()
        {
            try
            {
                // auto scale the x axis

                if (inputPowerList[0].MeasurementPointList != null && inputPowerList[0].MeasurementPointList.Count > 1)
                {
                    LinearAxis xAxis = (LinearAxis)ThirdOrderInterceptGraphModel.GetAxis("xAxis");
                    // Reset runs only when a span is available, so with fewer than two points the
                    // X axis keeps whatever zoom the user left.
                    xAxis.Reset();

                    long startingFrequencyHz = inputPowerList[0].MeasurementPointList[0].CenterFreq;
                    long endingFrequencyHz = inputPowerList[0].MeasurementPointList[inputPowerList[0].MeasurementPointList.Count - 1].CenterFreq;

                    if (startingFrequencyHz < endingFrequencyHz)
                    {
                        xAxis.Minimum = startingFrequencyHz;
                        xAxis.AbsoluteMinimum = xAxis.Minimum;
                        xAxis.Maximum = endingFrequencyHz;
                        xAxis.AbsoluteMaximum = xAxis.Maximum;
                    }
                }

                // auto scale the y axis

                LinearAxis yAxis = (LinearAxis)ThirdOrderInterceptGraphModel.GetAxis("yAxis");
                yAxis.Reset();

                // A SelectedIndex of -1 or one beyond the series count throws, and so does an
                // empty series at First(); the catch logs it and skips the redraw.
                List<DataPoint> ySortedDataPointList = ((LineSeries)ThirdOrderInterceptGraphModel.Series[comboBoxResultsInputPower.SelectedIndex]).Points.OrderBy(o => o.Y).ToList();

                yAxis.Minimum = ySortedDataPointList.First().Y - 5;
                yAxis.Maximum = ySortedDataPointList.Last().Y + 5;

                ThirdOrderInterceptGraphModel.InvalidatePlot(true);
            }
            catch (Exception exc)
            {
                logger.Error(exc, "auto scaling third order intercept graph");
            }
        }

        /// <summary>
        /// Runs on a worker thread. It waits until isReadingStream is false so its commands do not
        /// mix with a read in progress on the shared socket. It then switches off receiver 2
        /// correction on the channel and sends the receiver 2 acquire command with argument 1.
        /// </summary>
        private void vnaReceiverCalibratonBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The empty body re-reads isReadingStream back to back and never yields, so the wait
            // ends only when another thread clears the flag.
            do
            {

            } while (isReadingStream);

            send(netStream, tcpClient, String.Format("SENSe{0}:CORRection:RECeiver{1}:STATe {2}", vnaChannelNumber, 2, "OFF"), true);
            send(netStream, tcpClient, String.Format("SENSe{0}:CORRection:RECeiver{1}:COLLect:TCHannel:ACQuire {2}", vnaChannelNumber, 2, 1), true);

            // Cancellation is checked only after both commands, so a cancel requested during the
            // wait still lets them go out; it only marks the result as cancelled.
            if (vnaReceiverCalibratonBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. Correction is switched back on only for a
        /// run that was not cancelled while the instrument is CONNECTED_READY. The dialog closes in
        /// every case, and presetVna always runs before configureVna.
        /// </summary>
        private void vnaReceiverCalibratonBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && vnaConnectionState == VnaConnectionStateEnum.CONNECTED_READY)
            {
                send(netStream, tcpClient, String.Format("SENSe{0}:CORRection:RECeiver{1}:STATe {2}", vnaChannelNumber, 2, "ON"), true);
            }

            ModalDialog.CancelModalDialog();

            presetVna();
            configureVna();
        }

        /// <summary>
        /// Streams spectrum sweeps from the instrument until the worker is cancelled.
        /// </summary>
        private void vnaSpectrumMeasurementBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The flag is cleared before any wait, so updates queued by this run are not dropped
            // because of an earlier cancel. The UI delegate below checks it and discards sweeps
            // once a cancel has been seen.
            isSpectrumBackgroundWorkerCanceled = false;

            // The worker first waits for the IP3 measurement worker to finish, so the two workers
            // never drive the instrument at once. It then waits for any stream read to end.
            do
            {

            } while (vnaIp3MeasurementBackgroundWorker.IsBusy);

            do
            {

            } while (isReadingStream);

            // One-time setup before the loop: offsets on in port mode, trace parameter T2, and the
            // point count and IF bandwidth from configuration.
            send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:STATe {1}", vnaChannelNumber, "ON"), true);
            send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:TYPE {1}", vnaChannelNumber, "PORT"), true);
            send(netStream, tcpClient, String.Format("CALCulate{0}:PARameter{1}:DEFine {2}", vnaChannelNumber, vnaTraceNumber, "T2"), true);
            send(netStream, tcpClient, String.Format("SENSe{0}:SWEep:POINts {1}", vnaChannelNumber, configuration.NumberOfPoints), true);
            send(netStream, tcpClient, String.Format("SENSe{0}:BWIDth:RESolution {1}", vnaChannelNumber, configuration.IfBandwidth), true);

            if (configuration.InputPowerSelection == Configuration.InputPowerSelectionEnum.GAIN)
            {
                // In GAIN mode the power level is derived from the configured DUT gain.
                setVnaPowerLevel(configuration.DutGain);
            }
            else
            {
                // InputPowerSelectionEnum.RANGE

                // The selection is read on the UI thread, and the level is sent from this worker,
                // so its commands do not interleave with the worker's own on the shared socket.
                setVnaPowerLevel(Dispatcher.Invoke(new Func<double>(getSelectedSpectrumGraphInputPower)));
            }

            // Turns on the auxiliary source, routed to port 3.
            send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:PORT {1}", vnaChannelNumber, "3"), true);
            send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:STATe {1}", vnaChannelNumber, "ON"), true);

            // The R family skips this command. In the loop, both R and TR also skip
            // INITiate:IMMediate and rely on the single trigger alone.
            if (vna.family != VnaFamilyEnum.R)
            {
                send(netStream, tcpClient, String.Format("INITiate{0}:CONTinuous {1}", vnaChannelNumber, "OFF"), true);
            }

            // With BUS as the trigger source, each TRIGger:SEQuence:SINGle sent in the loop starts
            // a sweep.
            send(netStream, tcpClient, String.Format("TRIGger:SEQuence:SOURce {0}", "BUS"), true);

            // Each pass handles one sweep. While the instrument is not CONNECTED_READY, or a
            // center/span change is in progress, a pass sends nothing and the loop comes straight
            // back, checking only for cancellation.
            while (true)
            {
                if (vnaSpectrumMeasurementBackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    isSpectrumBackgroundWorkerCanceled = true;
                    // ABORt is sent before returning, and e.Cancel marks the run as cancelled for
                    // RunWorkerCompleted.
                    send(netStream, tcpClient, "ABORt", true);
                    return;
                }

                if (vnaConnectionState == VnaConnectionStateEnum.CONNECTED_READY)
                {
                    if (!isVnaCenterAndSpanBeingChanged)
                    {
                        try
                        {
                            if (vna.family != VnaFamilyEnum.R && vna.family != VnaFamilyEnum.TR)
                            {
                                send(netStream, tcpClient, String.Format("INITiate{0}:IMMediate", vnaChannelNumber), true);
                            }

                            send(netStream, tcpClient, "TRIGger:SEQuence:SINGle", true);
                            
                            // get frequency data
                            string freqDataString = sendReceive(netStream, tcpClient, string.Format("SENSe{0}:FREQuency:DATA?", vnaChannelNumber));

                            // Frequencies arrive as one comma-separated line. Parsing uses the
                            // invariant culture, so '.' is the decimal mark whatever the machine's
                            // locale. A parse failure drops to the outer catch, is traced, and the
                            // sweep is skipped.
                            List<double> traceFreqDataList = freqDataString.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToList();

                            // get trace data
                            string traceData = sendReceive(netStream, tcpClient, String.Format("CALCulate{0}:TRACe{1}:DATA:FDATa?", vnaChannelNumber, vnaTraceNumber));

                            // The formatted data holds two values per point, so this list is twice
                            // as long as the frequency list; below, only the first of each pair is
                            // used.
                            List<double> traceMeasDataList = traceData.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToList();

                            // A sweep with fewer than two frequencies is not drawn.
                            if (traceFreqDataList.Count > 1)
                            {
                                // InvokeAsync queues the redraw on the UI thread without waiting,
                                // so the next sweep can start while this one draws. The two lists
                                // are new objects on every pass, so each queued update keeps its
                                // own sweep.
                                Dispatcher.InvokeAsync(new Action(delegate ()
                                {
                                    // A redraw that was queued before a cancel is dropped when it
                                    // finally runs.
                                    if (isSpectrumBackgroundWorkerCanceled)
                                    {
                                        return;
                                    }

                                    try
                                    {
                                        // A level stays 0 if its marker frequency is not in the
                                        // sweep, and that 0 then feeds the max and min below.
                                        double imMarkerLevelLower = 0;
                                        double toneMarkerLevel1 = 0;
                                        double toneMarkerLevel2 = 0;
                                        double imMarkerLevelUpper = 0;

                                        // get the frequency range
                                        LinearAxis xAxis = (LinearAxis)SpectrumGraphModel.GetAxis("xAxis");
                                        xAxis.Minimum = traceFreqDataList[0];
                                        xAxis.AbsoluteMinimum = xAxis.Minimum;
                                        xAxis.Maximum = traceFreqDataList[traceFreqDataList.Count - 1];
                                        xAxis.AbsoluteMaximum = xAxis.Maximum;

                                        bool isFoundFc_LoIm3 = false;
                                        bool isFoundFc1 = false;
                                        bool isFoundFc2 = false;
                                        bool isFoundFc_HiIm3 = false;

                                        spectrumGraphTraceSeries.Points.Clear();
                                        spectrumGraphToneMarkerSeries.Points.Clear();
                                        spectrumGraphImMarkerSeries.Points.Clear();

                                        for (int i = 0; i < traceFreqDataList.Count; i++)
                                        {
                                            double freq = traceFreqDataList[i];
                                            // Index i*2 takes the first value of each pair; e.g.
                                            // data "-40.1,0,-38.2,0" gives -40.1 dBm at the first
                                            // frequency and -38.2 at the second. A shorter list
                                            // throws here, leaving the trace partly drawn, and the
                                            // catch only traces it.
                                            double power = traceMeasDataList[i * 2];

                                            spectrumGraphTraceSeries.Points.Add(new DataPoint(freq, power));

                                            if (selectedThirdOrderInterceptMeasurementPoint != null)
                                            {
                                                // Matching uses exact double equality, so a marker
                                                // is found only when its frequency lies exactly on
                                                // the sweep grid. The else-if chain assigns each
                                                // sweep point to at most one marker.
                                                if (freq == selectedThirdOrderInterceptMeasurementPoint.LoImFreq)
                                                {
                                                    isFoundFc_LoIm3 = true;
                                                    imMarkerLevelLower = power;

                                                    spectrumGraphImMarkerSeries.Points.Add(new DataPoint(freq, power));

                                                    // lower 3rd-order intermodulation
                                                    LabelLowerIm3MarkerFrequency.Content = DisplayUtilities.FormatFrequencyStringWithUnitsFromHz((long)freq, false, true, false);
                                                    LabelLowerIm3MarkerLevel.Content = String.Format("{0:+0.000;-0.000} {1}", power, "dBm");
                                                }
                                                else if (freq == selectedThirdOrderInterceptMeasurementPoint.Tone1Freq)
                                                {
                                                    isFoundFc1 = true;
                                                    toneMarkerLevel1 = power;

                                                    spectrumGraphToneMarkerSeries.Points.Add(new DataPoint(freq, power));

                                                    // tone 1
                                                    LabelTone1MarkerFrequency.Content = DisplayUtilities.FormatFrequencyStringWithUnitsFromHz((long)freq, false, true, false);
                                                    LabelTone1MarkerLevel.Content = String.Format("{0:+0.000;-0.000} {1}", power, "dBm");
                                                }
                                                else if (freq == selectedThirdOrderInterceptMeasurementPoint.Tone2Freq)
                                                {
                                                    isFoundFc2 = true;
                                                    toneMarkerLevel2 = power;

                                                    spectrumGraphToneMarkerSeries.Points.Add(new DataPoint(freq, power));

                                                    // tone 2
                                                    LabelTone2MarkerFrequency.Content = DisplayUtilities.FormatFrequencyStringWithUnitsFromHz((long)freq, false, true, false);
                                                    LabelTone2MarkerLevel.Content = String.Format("{0:+0.000;-0.000} {1}", power, "dBm");
                                                }
                                                else if (freq == selectedThirdOrderInterceptMeasurementPoint.HiImFreq)
                                                {
                                                    isFoundFc_HiIm3 = true;
                                                    imMarkerLevelUpper = power;

                                                    spectrumGraphImMarkerSeries.Points.Add(new DataPoint(freq, power));

                                                    // upper 3rd-order intermodulation
                                                    LabelUpperIm3MarkerFrequency.Content = DisplayUtilities.FormatFrequencyStringWithUnitsFromHz((long)freq, false, true, false);
                                                    LabelUpperIm3MarkerLevel.Content = String.Format("{0:+0.000;-0.000} {1}", power, "dBm");
                                                }
                                            }
                                        }

                                        // The stronger tone sets the tone reference line, and the
                                        // weaker intermodulation product sets the IM line.
                                        double toneMarkerLevelMax = Math.Max(toneMarkerLevel1, toneMarkerLevel2);
                                        lineAnnotationToneLevel.Y = toneMarkerLevelMax;
                                        lineAnnotationToneLevel.Text = String.Format("{0:+0.000;-0.000} {1}", toneMarkerLevelMax, "dBm");

                                        double imMarkerLevelMin = Math.Min(imMarkerLevelLower, imMarkerLevelUpper);
                                        lineAnnotationImLevel.Y = imMarkerLevelMin;

                                        // Negative when the IM products lie below the tones; the
                                        // value is in dBc relative to the stronger tone.
                                        double difference = imMarkerLevelMin - toneMarkerLevelMax;

                                        // Example: tones at -10 dBm and IM at -45 dBm give -35
                                        // dBc, which is within 40 dB, so the caution state is
                                        // shown. IM at -60 dBm gives -50 dBc and takes the nominal
                                        // branch, as does any difference of 0 or above.
                                        if (difference < 0 && Math.Abs(difference) <= 40)
                                        {
                                            isIntermodulationLevelsTooLow = true;

                                            lineAnnotationImLevel.Text = "INTERMODULATION LOW " + (String.Format("{0:+0.000;-0.000} {1}", difference, "dBc"));
                                            lineAnnotationImLevel.Color = markerGraphColorCaution;
                                            spectrumGraphImMarkerSeries.MarkerStroke = lineAnnotationImLevel.Color;

                                            LabelLowerIm3MarkerFrequency.Foreground = markerTextForegroundColorCaution;
                                            LabelLowerIm3MarkerLevel.Foreground = markerTextForegroundColorCaution;
                                            BorderLowerIm3MarkerInfo.Background = markerTextBackgroundColorCaution;

                                            LabelUpperIm3MarkerFrequency.Foreground = markerTextForegroundColorCaution;
                                            LabelUpperIm3MarkerLevel.Foreground = markerTextForegroundColorCaution;
                                            BorderUpperIm3MarkerInfo.Background = markerTextBackgroundColorCaution;
                                        }
                                        else
                                        {
                                            isIntermodulationLevelsTooLow = false;

                                            lineAnnotationImLevel.Text = String.Format("{0:+0.000;-0.000} {1}", difference, "dBc");
                                            lineAnnotationImLevel.Color = markerGraphColorNominal;
                                            spectrumGraphImMarkerSeries.MarkerStroke = lineAnnotationImLevel.Color;

                                            LabelLowerIm3MarkerFrequency.Foreground = markerTextForegroundColorNominal;
                                            LabelLowerIm3MarkerLevel.Foreground = markerTextForegroundColorNominal;
                                            BorderLowerIm3MarkerInfo.Background = markerTextBackgroundColorNominal;

                                            LabelUpperIm3MarkerFrequency.Foreground = markerTextForegroundColorNominal;
                                            LabelUpperIm3MarkerLevel.Foreground = markerTextForegroundColorNominal;
                                            BorderUpperIm3MarkerInfo.Background = markerTextBackgroundColorNominal;
                                        }

                                        // updateMessagePanel runs only when the caution state
                                        // flips, not on every sweep; the previous value is stored
                                        // after the update.
                                        if (isIntermodulationLevelsTooLowPrevious != isIntermodulationLevelsTooLow)
                                        {
                                            updateMessagePanel();
                                            isIntermodulationLevelsTooLowPrevious = isIntermodulationLevelsTooLow;
                                        }

                                        // These checks come after the caution and nominal colors,
                                        // so a missing frequency's error colors override them.
                                        // With no selected measurement point, all four flags stay
                                        // false and all four markers show the error.
                                        if (!isFoundFc_LoIm3)
                                        {
                                            LabelLowerIm3MarkerFrequency.Content = "FREQUENCY RANGE ERROR";
                                            LabelLowerIm3MarkerLevel.Content = "";
                                            LabelLowerIm3MarkerFrequency.Foreground = markerTextForegroundColorError;
                                            LabelLowerIm3MarkerLevel.Foreground = markerTextForegroundColorError;
                                            BorderLowerIm3MarkerInfo.Background = markerTextBackgroundColorError;
                                        }

                                        if (!isFoundFc1)
                                        {
                                            LabelTone1MarkerFrequency.Content = "FREQUENCY RANGE ERROR";
                                            LabelTone1MarkerLevel.Content = "";
                                            LabelTone1MarkerFrequency.Foreground = markerTextForegroundColorError;
                                            LabelTone1MarkerLevel.Foreground = markerTextForegroundColorError;
                                            BorderTone1MarkerInfo.Background = markerTextBackgroundColorError;
                                        }

                                        if (!isFoundFc2)
                                        {
                                            LabelTone2MarkerFrequency.Content = "FREQUENCY RANGE ERROR";
                                            LabelTone2MarkerLevel.Content = "";
                                            LabelTone2MarkerFrequency.Foreground = markerTextForegroundColorError;
                                            LabelTone2MarkerLevel.Foreground = markerTextForegroundColorError;
                                            BorderTone2MarkerInfo.Background = markerTextBackgroundColorError;
                                        }

                                        if (!isFoundFc_HiIm3)
                                        {
                                            LabelUpperIm3MarkerFrequency.Content = "FREQUENCY RANGE ERROR";
                                            LabelUpperIm3MarkerLevel.Content = "";
                                            LabelUpperIm3MarkerFrequency.Foreground = markerTextForegroundColorError;
                                            LabelUpperIm3MarkerLevel.Foreground = markerTextForegroundColorError;
                                            BorderUpperIm3MarkerInfo.Background = markerTextBackgroundColorError;
                                        }

                                        // Passing true makes OxyPlot pick up the changed series
                                        // data as well as repaint.
                                        SpectrumGraphModel.InvalidatePlot(true);
                                    }
                                    catch (Exception exc)
                                    {
                                        // Any failure in the redraw is only traced, and the worker
                                        // keeps sweeping.
                                        logger.Trace(exc);
                                    }
                                }
                                ));
                            }
                        }
                        catch (Exception exc)
                        {
                            // A failed command or parse skips this sweep only; the loop continues
                            // with the next pass.
                            logger.Trace(exc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing runs on completion; on cancel, DoWork itself sends ABORt before it returns.
        /// </summary>
        private void vnaSpectrumMeasurementBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }
}
