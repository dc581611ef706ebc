/*
 * Drives the wizard pages for VNA calibration, the live spectrum view and the third order
 * intercept results. The refresh methods rebuild each step's instruction text from the calibration
 * flags, and they choose which button Enter activates. The start methods always call presetVna and
 * then configureVna. They then build inputPowerList from configuration and the VNA frequency
 * limits, bind it to the combo boxes and grids, and launch a BackgroundWorker only when it is
 * idle; the stop paths only request cancellation. Selection handlers retune the instrument by
 * writing SCPI strings through send over netStream and tcpClient, keeping the chosen point in
 * selectedThirdOrderInterceptMeasurementPoint.
 */
using BrateLor;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using ThirdOrderIntercept.Properties;
using ThirdOrderIntercept.User_Controls;

namespace ThirdOrderIntercept
{
    public partial class MainWindow : Window
    {
        #region Initialization

        /// <summary>
        /// Both port flags must be true for the finished state, so a calibrated port 1 with an
        /// uncalibrated port 3 still shows the full instructions. Each branch rewrites the whole
        /// label, so calling this again after a flag changes fully replaces the page state.
        /// </summary>
        private void refreshCalibrateVnaPowerPage()
        {
            if (isPort1PowerCalibrated && isPort3PowerCalibrated)
            {
                // Inlines are cleared before new runs are added; without this, each refresh would
                // append a second copy of the text.
                this.upperLabelStep3.Inlines.Clear();
                this.upperLabelStep3.Inlines.Add(new Run("The VNA Output Power Has Been Calibrated"));
                this.gridStep3.Background = (Brush)this.FindResource("IconBackgroundCheckmark");
                this.textBlockInfoStep3.Visibility = Visibility.Hidden;
                this.lowerLabelStep3.Inlines.Clear();
                this.lowerLabelStep3.Inlines.Add(new Run("Click "));
                this.lowerLabelStep3.Inlines.Add(new Bold(new Run("NEXT ")));
                this.lowerLabelStep3.Inlines.Add(new Run("to Continue"));
                // Enter activates NEXT only after calibration; in the other branch NEXT is not the
                // default, so Enter cannot skip the step.
                this.buttonNext.IsDefault = true;
            }
            else
            {
                this.upperLabelStep3.Inlines.Clear();
                this.upperLabelStep3.Inlines.Add(new Run("Perform a "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("Power Calibration ")));
                this.upperLabelStep3.Inlines.Add(new Run("on "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("Ports 1 ")));
                this.upperLabelStep3.Inlines.Add(new Run("and "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("3 ")));
                this.upperLabelStep3.Inlines.Add(new Run("of the "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("VNA ")));
                this.upperLabelStep3.Inlines.Add(new Run("at the "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("OUTPUT Port ")));
                this.upperLabelStep3.Inlines.Add(new Run("of the "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("Power Combiner ")));
                this.upperLabelStep3.Inlines.Add(new Run("Using an External  "));
                this.upperLabelStep3.Inlines.Add(new Bold(new Run("Power Meter")));
                // A null background removes the checkmark icon that the finished branch sets, for
                // when a calibration flag goes back to false.
                this.gridStep3.Background = null;
                this.textBlockInfoStep3.Visibility = Visibility.Visible;
                this.lowerLabelStep3.Inlines.Clear();
                this.lowerLabelStep3.Inlines.Add(new Run("Click "));
                this.lowerLabelStep3.Inlines.Add(new Bold(new Run("NEXT ")));
                this.lowerLabelStep3.Inlines.Add(new Run("to Continue After Performing the "));
                this.lowerLabelStep3.Inlines.Add(new Bold(new Run("Power Calibration")));
                this.buttonNext.IsDefault = false;
            }
        }

        /// <summary>
        /// The default button moves between NEXT and CALIBRATE RECEIVER, so exactly one of the two
        /// answers Enter in each state.
        /// </summary>
        private void refreshCalibrateVnaReceiverPage()
        {
            if (isVnaReceiverCalibrated)
            {
                this.upperLabelStep4.Inlines.Clear();
                this.upperLabelStep4.Inlines.Add(new Run("The VNA Receiver Port Has Been Calibrated"));
                this.gridStep4.Background = (Brush)this.FindResource("IconBackgroundCheckmark");
                this.lowerLabelStep4.Inlines.Clear();
                this.lowerLabelStep4.Inlines.Add(new Run("Click"));
                this.lowerLabelStep4.Inlines.Add(new Bold(new Run(" NEXT ")));
                this.lowerLabelStep4.Inlines.Add(new Run("to Continue"));
                this.buttonNext.IsDefault = true;
                // Cleared here because the uncalibrated branch makes the calibrate button the
                // default; leaving it set would give two default buttons.
                this.buttonCalibrateVnaReceiver.IsDefault = false;
            }
            else
            {
                this.upperLabelStep4.Inlines.Clear();
                this.upperLabelStep4.Inlines.Add(new Run("Connect the "));
                this.upperLabelStep4.Inlines.Add(new Bold(new Run("OUTPUT Port ")));
                this.upperLabelStep4.Inlines.Add(new Run("of the "));
                this.upperLabelStep4.Inlines.Add(new Bold(new Run("Power Combiner ")));
                this.upperLabelStep4.Inlines.Add(new Run("to "));
                this.upperLabelStep4.Inlines.Add(new Bold(new Run("Port 2 ")));
                this.upperLabelStep4.Inlines.Add(new Run("of the "));
                this.upperLabelStep4.Inlines.Add(new Bold(new Run("VNA")));
                this.gridStep4.Background = null;
                this.lowerLabelStep4.Inlines.Clear();
                this.lowerLabelStep4.Inlines.Add(new Run("Click"));
                this.lowerLabelStep4.Inlines.Add(new Bold(new Run(" CALIBRATE RECEIVER ")));
                this.lowerLabelStep4.Inlines.Add(new Run("When Ready"));
                this.buttonCalibrateVnaReceiver.IsDefault = true;
                this.buttonNext.IsDefault = false;
            }
        }

        /// <summary>
        /// Delegates to startVnaReceiverCalibration, which keeps the UI thread inside a modal
        /// dialog until that dialog returns.
        /// </summary>
        private void buttonCalibrateVnaReceiver_Click(object sender, RoutedEventArgs e)
        {
            startVnaReceiverCalibration();
        }

        /// <summary>
        /// Instrument setup runs synchronously on the UI thread before the worker starts. The modal
        /// dialog then blocks this method, and only a BUTTON_1 result leads to cancellation. Any
        /// result re-enables the UI.
        /// </summary>
        private void startVnaReceiverCalibration()
        {
            presetVna();
            configureVna();
            // RunWorkerAsync throws InvalidOperationException on a busy BackgroundWorker, so a
            // calibration still running from an earlier call is left alone rather than restarted.
            if (!vnaReceiverCalibratonBackgroundWorker.IsBusy)
            {
                vnaReceiverCalibratonBackgroundWorker.RunWorkerAsync();
            }
            enableUi(false, true);
            // ShowModalDialog blocks until a button result is returned; the check below treats
            // BUTTON_1, the one labelled CANCEL, as the request to stop.
            ModalDialog.ModalDialogButton selectedButton = ModalDialog.ShowModalDialog("IconDialogWait", "PLEASE WAIT", "Calibrating VNA Receiver Port...", ModalDialog.ModalDialogType.CUSTOM_1_BUTTON, ModalDialog.ModalDialogButton.BUTTON_2, false, "CANCEL", "Button 2", "Button 3");
            if (ModalDialog.ModalDialogButton.BUTTON_1 == selectedButton)
            {
                // cancelReadStream runs before CancelAsync, so the stream is dealt with before the
                // worker is flagged.
                cancelReadStream();
                if (vnaReceiverCalibratonBackgroundWorker.IsBusy)
                {
                    // CancelAsync only sets CancellationPending and returns at once, so the worker
                    // may still be finishing when the UI is re-enabled below.
                    vnaReceiverCalibratonBackgroundWorker.CancelAsync();
                }
            }
            enableUi(true, true);
        }

        private void comboBoxSpectrumGraphInputPower_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selection change immediately sends the new power to the VNA; with nothing
            // selected the value passed is 0.0.
            setVnaPowerLevel(getSelectedSpectrumGraphInputPower());
        }

        /// <summary>
        /// Returns 0.0 when the combo box is not yet assigned, has no selection, or holds something
        /// other than an InputPowerItem; otherwise returns the item's Value, for example -10 for an
        /// item whose Value is -10.
        /// </summary>
        private double getSelectedSpectrumGraphInputPower()
        {
            double retVal = 0.0;
            if (comboBoxSpectrumGraphInputPower != null && comboBoxSpectrumGraphInputPower.SelectedItem != null && comboBoxSpectrumGraphInputPower.SelectedItem is InputPowerItem)
            {
                retVal = (comboBoxSpectrumGraphInputPower.SelectedItem as InputPowerItem).Value;
            }
            return retVal;
        }

        private void populateSpectrumGraphCenterFrequencyComboBox(List<ThirdOrderInterceptMeasurementItem> measurementPointList)
        {
            // Clearing first makes the box hold exactly the given points; a null list leaves it
            // empty with no selection and no retune.
            comboBoxSpectrumGraphCenterFrequency.Items.Clear();
            if (measurementPointList != null)
            {
                foreach (ThirdOrderInterceptMeasurementItem item in measurementPointList)
                {
                    ComboBoxMeasurementPointItem comboBoxItem = new ComboBoxMeasurementPointItem();
                    // The text is only for display; the item keeps a reference to the measurement
                    // point itself, which the selection handler reads back.
                    comboBoxItem.Text = DisplayUtilities.FormatFrequencyStringWithUnitsFromHz(item.CenterFreq, false, false, false);
                    comboBoxItem.MeasurementPoint = item;
                    comboBoxSpectrumGraphCenterFrequency.Items.Add(comboBoxItem);
                }
                // Moving the selection to the first entry raises SelectionChanged, which sends
                // that point's center, span and marker settings to the VNA.
                comboBoxSpectrumGraphCenterFrequency.SelectedIndex = 0;
            }
        }

        private void comboBoxSpectrumGraphCenterFrequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs only when a ComboBoxMeasurementPointItem is selected, so clearing the items or
            // a null selection sends nothing to the instrument.
            if (comboBoxSpectrumGraphCenterFrequency != null && comboBoxSpectrumGraphCenterFrequency.SelectedItem != null && comboBoxSpectrumGraphCenterFrequency.SelectedItem is ComboBoxMeasurementPointItem)
            {
                selectedThirdOrderInterceptMeasurementPoint = (comboBoxSpectrumGraphCenterFrequency.SelectedItem as ComboBoxMeasurementPointItem).MeasurementPoint;
                setVnaCenterAndSpan(selectedThirdOrderInterceptMeasurementPoint, configuration.FrequencyOffset);
            }
        }

        /// <summary>
        /// Tunes one measurement point. Port 1 and the auxiliary port 3 each get equal start and
        /// stop frequencies, so they hold Tone1 and Tone2 across the sweep. Port 2 receives across
        /// the displayed window, and markers 1 to 4 go to LoImFreq, Tone1Freq, Tone2Freq and
        /// HiImFreq. A null point sends nothing and only toggles the flag.
        /// </summary>
        private void setVnaCenterAndSpan(ThirdOrderInterceptMeasurementItem point, long FrequencyOffset)
        {
            // The flag is raised for the whole command sequence and lowered after it, including
            // when point is null.
            isVnaCenterAndSpanBeingChanged = true;
            if (point != null)
            {
                // Called before the first command is written, so no read on the stream is left
                // pending while the settings change.
                cancelReadStream();
                // Set the VNA frequency sweep parameters, center and span
                send(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:CENTer {1}", vnaChannelNumber, point.CenterFreq), true);
                // The span is ten tone offsets. For example, an offset of 1,000,000 Hz gives a
                // span of 10,000,000 Hz, and with a 1 GHz center port 2 then receives from
                // 995,000,000 to 1,005,000,000 Hz. Span is a multiple of ten, so span / 2 is exact
                // in long arithmetic.
                long span = FrequencyOffset * 10;
                send(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:SPAN {1}", vnaChannelNumber, span), true);
                // Set the VNA receive port frequencies to the tone 1 frequency
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:PORT{1}:FREQuency:STARt {2}", vnaChannelNumber, 1, point.Tone1Freq), true);
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:PORT{1}:FREQuency:STOP {2}", vnaChannelNumber, 1, point.Tone1Freq), true);
                // Set the VNA receive port frequencies to the center frequency for the measurement
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:PORT{1}:FREQuency:STARt {2}", vnaChannelNumber, 2, point.CenterFreq - span / 2), true);
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:PORT{1}:FREQuency:STOP {2}", vnaChannelNumber, 2, point.CenterFreq + span / 2), true);
                // Set the VNA auxillary port transmit frequencies to the tone 2 frequency
                send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:PORT {1}", vnaChannelNumber, 3), true);
                send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:FREQuency:STARt {1}", vnaChannelNumber, point.Tone2Freq), true);
                send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:FREQuency:STOP {1}", vnaChannelNumber, point.Tone2Freq), true);
                // Markers 1 and 4 are switched on before the four marker positions are written
                // below; marker 1 reads the lower IM3 product.
                send(netStream, tcpClient, String.Format("CALCulate{0}:SELected:MARKer{1}:STATe {2}", vnaChannelNumber, 1, "ON"), true);
                send(netStream, tcpClient, String.Format("CALCulate{0}:SELected:MARKer{1}:STATe {2}", vnaChannelNumber, 4, "ON"), true);
                // Set markers to the IM3 and Tone frequencies
                send(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:X {2}", vnaChannelNumber, 1, point.LoImFreq), true);
                send(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:X {2}", vnaChannelNumber, 2, point.Tone1Freq), true);
                send(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:X {2}", vnaChannelNumber, 3, point.Tone2Freq), true);
                send(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:X {2}", vnaChannelNumber, 4, point.HiImFreq), true);
            }
            isVnaCenterAndSpanBeingChanged = false;
        }

        private void startSpectrumMeasurement()
        {
            // Order matters. The instrument is reset and configured first. Binding the power list
            // and setting SelectedIndex can raise SelectionChanged, which sends the power level.
            // Populating the frequencies then retunes to the first point, and only after that does
            // the worker start. inputPowerList[0] is read directly, so buildInputPowerList must
            // leave at least one entry.
            presetVna();
            configureVna();
            buildInputPowerList(configuration, vnaMinimumFrequency, vnaMaximumFrequency);
            comboBoxSpectrumGraphInputPower.ItemsSource = inputPowerList;
            comboBoxSpectrumGraphInputPower.SelectedIndex = 0;
            // Populate the center frequencies for the selected input power
            populateSpectrumGraphCenterFrequencyComboBox(inputPowerList[0].MeasurementPointList);
            // Init the Third Order Measurement Graph
            initSpectrumGraph();
            // Blank the measurement boxes
            LabelLowerIm3MarkerFrequency.Content = "";
            // All eight marker labels are blanked, so readings from a previous run or point are
            // not shown alongside the new setup.
            LabelLowerIm3MarkerLevel.Content = "";
            LabelTone1MarkerFrequency.Content = "";
            LabelTone1MarkerLevel.Content = "";
            LabelTone2MarkerFrequency.Content = "";
            LabelTone2MarkerLevel.Content = "";
            LabelUpperIm3MarkerFrequency.Content = "";
            LabelUpperIm3MarkerLevel.Content = "";
            // Start the measurements
            if (!vnaSpectrumMeasurementBackgroundWorker.IsBusy)
            {
                // When a previous worker is still busy, for example with a cancellation still
                // pending, no second run is started, although the lists and graph above have
                // already been rebuilt.
                vnaSpectrumMeasurementBackgroundWorker.RunWorkerAsync();
            }
        }

        private void stopSpectrumMeasurement()
        {
            // Only requests cancellation and returns at once; the IsBusy check avoids signalling
            // an idle worker.
            if (vnaSpectrumMeasurementBackgroundWorker.IsBusy)
            {
                vnaSpectrumMeasurementBackgroundWorker.CancelAsync();
            }
        }

        private void buttonAutoScaleSpectrumGraph_Click(object sender, RoutedEventArgs e)
        {
            autoScaleSpectrumGraph();
        }

        private void buttonExportSpectrumGraph_Click(object sender, RoutedEventArgs e)
        {
            // The shared dialog is reconfigured on every export so that settings from another
            // export do not carry over. FilterIndex is 1-based, so 2 makes PNG the default choice.
            exportFileDialog.Title = "Export Spectrum Graph";
            exportFileDialog.Filter = "Portable Document Format (*.pdf)|*.pdf|Portable Network Graphic (*.png)|*.png|Scalable Vector Graphics (*.svg)|*.svg";
            exportFileDialog.FilterIndex = 2;
            exportFileDialog.DefaultExt = ".png";
            // Starts in the directory saved by the previous export, which persists across
            // application restarts through Settings.
            exportFileDialog.InitialDirectory = Settings.Default.exportFileDirectoryTargetPath;
            exportFileDialog.FileName = "";
            if (exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Save the last used export directory, so that it can be used for the next time, 
                // after the application closes and reopens
                Settings.Default.exportFileDirectoryTargetPath = System.IO.Path.GetDirectoryName(exportFileDialog.FileName);
                Settings.Default.Save();
                // A file that cannot be written, for example one still open in a viewer, shows the
                // error dialog instead of ending the application.
                try
                {
                    // Create a stream, to contain the image data
                    using (var stream = System.IO.File.Create(exportFileDialog.FileName))
                    {
                        // Export the image as PDF, PNG, or SVG 
                        switch (exportFileDialog.FilterIndex)
                        {
                            // The format follows the filter chosen in the dialog, not the
                            // extension typed in the name. All three formats are 600 by 400, and
                            // only PNG sets an explicit white background.
                            case 1:
                                var ExporterPdf = new OxyPlot.PdfExporter { Width = 600, Height = 400 };
                                ExporterPdf.Export(SpectrumGraphModel, stream);
                                break;
                            case 2:
                                var ExporterPng = new OxyPlot.Wpf.PngExporter { Width = 600, Height = 400, Background = OxyPlot.OxyColors.White };
                                ExporterPng.Export(SpectrumGraphModel, stream);
                                break;
                            case 3:
                                var ExporterSvg = new OxyPlot.SvgExporter { Width = 600, Height = 400 };
                                ExporterSvg.Export(SpectrumGraphModel, stream);
                                break;
                            // File.Create has already made the file, so an index outside 1 to 3
                            // leaves an empty file, which is then still opened below.
                            default:
                                break;
                        }
                    }
                    // Open the exported image file using the default application for the image type
                    System.Diagnostics.Process.Start(exportFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    // The UI is disabled and blurred while the error dialog is shown and restored
                    // afterwards, the same pairing used around the other modal dialogs here.
                    enableUi(false, isBlur: true);

                    ModalDialog.ShowModalDialog(
                        "IconDialogError",
                        "COULD NOT EXPORT",
                        $"The graph could not be exported due to the following error:{Environment.NewLine}{ex.Message}",
                        ModalDialog.ModalDialogType.OK,
                        ModalDialog.ModalDialogButton.BUTTON_1);

                    enableUi(true, isBlur: true);
                }
            }
        }

        private void buttonStart_Click(object sender, RoutedEventArgs e)
        {
            selectResultsPage();
        }

        /// <summary>
        /// The default message covers both frequencies being out of range; each else branch
        /// replaces it when only one flag is set. For example, a start that is too low with a valid
        /// end shows only the LOW message. When neither flag is set, the results page opens
        /// directly.
        /// </summary>
        private void selectResultsPage()
        {
            if (isStartingCenterFrequencyToLo || isEndingCenterFrequencyToHi)
            {
                enableUi(false, true);
                string dialogMessage = "The Starting Center Frequency is too LOW and the Ending Center Frequency is too HIGH."
                    + "\nAdjust the Starting and Ending Center Frequencies and try again.";
                if (isStartingCenterFrequencyToLo && !isEndingCenterFrequencyToHi)
                {
                    dialogMessage = "The Starting Center Frequency is too LOW. Adjust the Starting Center Frequency and try again.";
                }
                else if (!isStartingCenterFrequencyToLo && isEndingCenterFrequencyToHi)
                {
                    dialogMessage = "The Ending Center Frequency is too HIGH. Adjust the Ending Center Frequency and try again.";
                }
                // BUTTON_1 is the Setup button and is also the default. Any other result,
                // including OK, takes the else branch.
                if (ModalDialog.ShowModalDialog("IconDialogError",
                    "FREQUENCY RANGE ERROR",
                    dialogMessage,
                    ModalDialog.ModalDialogType.CUSTOM_2_BUTTONS, ModalDialog.ModalDialogButton.BUTTON_1,
                    true, "Setup", "OK", "Button 3") == ModalDialog.ModalDialogButton.BUTTON_1)
                {
                    // Setup switches to the frequency setup page. OK re-checks the step 7
                    // panel, keeping the user on the current step.
                    tabControlMain.SelectedIndex = indexOfSetupMeasurementPage;
                }
                else
                {
                    radioButtonStepPanel_7.IsChecked = true;
                }
                enableUi(true, true);
            }
            else
            {
                // Reached only when both frequency limits are within range.
                tabControlMain.SelectedIndex = indexOfResultsPage;
            }
        }

        /// <summary>
        /// Navigation, settings, export and the power selector are locked, and only Stop stays
        /// enabled, so the lists cannot be rebound while the worker fills them. Every run rebuilds
        /// inputPowerList and shows the first input power.
        /// </summary>
        private void startThirdOrderInterceptMeasurement()
        {
            presetVna();
            configureVna();
            this.stepPanel.IsEnabled = false;
            this.buttonHelp.IsEnabled = false;
            this.buttonSettings.IsEnabled = false;
            this.buttonBack.IsEnabled = false;
            this.buttonExit.IsEnabled = false;
            // Disabling the combo box before setting SelectedIndex means its SelectionChanged
            // handler skips rebinding, because that handler requires IsEnabled; the grids are
            // bound explicitly below instead.
            this.comboBoxResultsInputPower.IsEnabled = false;
            this.buttonStartIp3Measurement.IsEnabled = false;
            this.buttonStopIp3Measurement.IsEnabled = true;
            this.buttonExportResults.IsEnabled = false;
            // Build the list of measurement points for the measurement start and stop points
            buildInputPowerList(configuration, vnaMinimumFrequency, vnaMaximumFrequency);
            this.comboBoxResultsInputPower.ItemsSource = inputPowerList;
            this.comboBoxResultsInputPower.SelectedIndex = 0;
            // Bind the first Output Power list to the measurement list view
            DataGridResultsTableView.ItemsSource = null;
            // ItemsSource is set to null first, so the grid rebinds even when the new value is the
            // same list reference, which would otherwise not count as a change.
            DataGridResultsTableView.ItemsSource = inputPowerList[0].MeasurementPointList;
            DataGridResultsGraphView.ItemsSource = null;
            DataGridResultsGraphView.ItemsSource = inputPowerList[0].MeasurementPointList;
            // Init the Third Order Measurement Graph
            initThirdOrderInterceptGraph();
            // Clear previous results
            foreach (var series in ThirdOrderInterceptGraphModel.Series)
            {
                ((OxyPlot.Series.LineSeries)series).Points.Clear();
            }
            // Passing true makes OxyPlot reprocess the series data, so the cleared points
            // disappear from the graph.
            ThirdOrderInterceptGraphModel.InvalidatePlot(true);
            // Reset the progress bar
            this.progressBarResults.Value = 0;
            // Start the measurements
            if (!vnaIp3MeasurementBackgroundWorker.IsBusy)
            {
                vnaIp3MeasurementBackgroundWorker.RunWorkerAsync();
            }
        }

        private void comboBoxResultsInputPower_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The range test stops an index of -1 (no selection) or one past the list end from
            // indexing inputPowerList. With three entries, indexes 0 to 2 pass. The IsEnabled test
            // keeps selection changes made while a run has the box disabled from rebinding the
            // grids.
            if ((this.comboBoxResultsInputPower.SelectedIndex > -1)
                && (this.comboBoxResultsInputPower.SelectedIndex <= (inputPowerList.Count - 1))
                && (this.comboBoxResultsInputPower.IsEnabled == true))
            {
                // Bind the selected Input Power list to the measurement list view
                this.DataGridResultsTableView.ItemsSource = null;
                this.DataGridResultsTableView.ItemsSource = inputPowerList[this.comboBoxResultsInputPower.SelectedIndex].MeasurementPointList;
                this.DataGridResultsGraphView.ItemsSource = null;
                this.DataGridResultsGraphView.ItemsSource = inputPowerList[this.comboBoxResultsInputPower.SelectedIndex].MeasurementPointList;
            }
        }

        private void tabControlResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            updateTabControlResults();
        }

        private void updateTabControlResults()
        {
            // Tab 0 shows the graph grid and the auto scale panel. Tab 1 collapses the whole right
            // panel in GAIN mode; otherwise it keeps the panel but hides those two parts. Any
            // other index is treated like tab 0.
            switch (this.tabControlResults.SelectedIndex)
            {
                case 0:     // Graph Tab
                    this.BorderResultsRightPanel.Visibility = Visibility.Visible;
                    this.DataGridResultsGraphView.Visibility = Visibility.Visible;
                    this.StackPanelResultsGraphAutoScale.Visibility = Visibility.Visible;
                    // Only the tooltip text switches between graph and table here.
                    this.buttonExportResults.ToolTip = "Export Graph";
                    break;
                case 1:     // Table Tab
                    // In GAIN mode only the outer border is collapsed, so its inner parts keep
                    // whatever visibility they had.
                    if (configuration.InputPowerSelection == Configuration.InputPowerSelectionEnum.GAIN)
                    {
                        this.BorderResultsRightPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.BorderResultsRightPanel.Visibility = Visibility.Visible;
                        this.DataGridResultsGraphView.Visibility = Visibility.Collapsed;
                        this.StackPanelResultsGraphAutoScale.Visibility = Visibility.Collapsed;
                    }
                    this.buttonExportResults.ToolTip = "Export Table";
                    break;
                default:
                    this.BorderResultsRightPanel.Visibility = Visibility.Visible;
                    this.DataGridResultsGraphView.Visibility = Visibility.Visible;
                    this.StackPanelResultsGraphAutoScale.Visibility = Visibility.Visible;
                    this.buttonExportResults.ToolTip = "Export Graph";
                    break;
            }
        }

        private void buttonAutoScaleThirdOrderInterceptGraph_Click(object sender, RoutedEventArgs e)
        {
            autoScaleThirdOrderInterceptGraph();
        }

        private void buttonStopIp3Measurement_Click(object sender, RoutedEventArgs e)
        {
            // Only requests cancellation and does not clear
            // isThirdOrderInterceptMeasurementContinuous, so the repeat button keeps its on style.
            vnaIp3MeasurementBackgroundWorker.CancelAsync();
        }

        private void buttonStartIp3Measurement_Click(object sender, RoutedEventArgs e)
        {
            // Calls startThirdOrderInterceptMeasurement directly without the frequency range
            // checks that selectResultsPage performs.
            startThirdOrderInterceptMeasurement();
        }

        private void buttonRepeatIp3Measurement_Click(object sender, RoutedEventArgs e)
        {
            // Toggles continuous mode. Turning it on starts a run unless one is running. Turning it
            // off only changes the button style, so the current run goes on to completion.
            isThirdOrderInterceptMeasurementContinuous = !isThirdOrderInterceptMeasurementContinuous;
            if (isThirdOrderInterceptMeasurementContinuous)
            {
                this.buttonRepeatIp3Measurement.Style = this.Resources["Ip3MeasurementRepeatButtonOnStyle"] as Style;
                // While continuous mode is on, Start and the input power selector stay disabled
                // and Stop stays enabled, even between runs.
                this.buttonStartIp3Measurement.IsEnabled = false;
                this.buttonStopIp3Measurement.IsEnabled = true;
                this.comboBoxResultsInputPower.IsEnabled = false;
                // A run already in progress keeps its lists and graph and goes on repeating.
                if (!vnaIp3MeasurementBackgroundWorker.IsBusy)
                {
                    startThirdOrderInterceptMeasurement();
                }
            }
            else
            {
                this.buttonRepeatIp3Measurement.Style = this.Resources["Ip3MeasurementRepeatButtonOffStyle"] as Style;
            }
        }

        #endregion
    }
}
