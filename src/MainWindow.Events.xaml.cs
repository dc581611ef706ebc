/*
 * Handles the main window's button events and builds two of its displays: the caution/error
 * message panel and the spectrum plot. Export reads ThirdOrderInterceptGraphModel and
 * inputPowerList, writes PDF, PNG, SVG or CSV, and remembers the chosen folder in
 * Settings.Default. Exit, settings and help follow a shared pattern: modal dialogs are wrapped in
 * enableUi(false, isBlur: true) and enableUi(true, isBlur: true), and settings are persisted with
 * Settings.Default.Save. An IP address or port change closes netStream and tcpClient and restarts
 * timerVnaReady, while other settings changes return to returnFromSettingsIndex.
 * updateMessagePanel turns status flags into a message list, and initSpectrumGraph creates the
 * series and annotation fields that the marker display uses.
 */
using Microsoft.Win32;
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ThirdOrderIntercept.Properties;
using ThirdOrderIntercept.User_Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media;
using BrateLor;
using System.Threading;
using System.Windows.Forms;
using TextBox = System.Windows.Controls.TextBox;
using Clipboard = System.Windows.Clipboard;
using System.Globalization;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace ThirdOrderIntercept
{
    public partial class MainWindow : Window
	{
        /// <summary>
        /// The selected results tab picks the export: the graph tab offers PDF, PNG or SVG of
        /// ThirdOrderInterceptGraphModel, and any other tab offers the table as PDF or CSV. Each
        /// branch does nothing if the save dialog is cancelled.
        /// </summary>
        private void buttonExportResults_Click(object sender, RoutedEventArgs e)
        {
            exportFileDialog.InitialDirectory = Settings.Default.exportFileDirectoryTargetPath;
            // Clearing the name stops the previous export's file name from being offered again.
            // The starting folder still comes from the saved setting.
            exportFileDialog.FileName = "";

            if (tabControlResults.SelectedItem == tabResultsGraph)
            {
                exportFileDialog.Title = "Export Third Order Intercept Graph";
                exportFileDialog.Filter = "Portable Document Format (*.pdf)|*.pdf|Portable Network Graphic (*.png)|*.png|Scalable Vector Graphics (*.svg)|*.svg";
                // FilterIndex counts from one, so 2 preselects the PNG entry, the second of the
                // three filters above.
                exportFileDialog.FilterIndex = 2;
                exportFileDialog.DefaultExt = ".png";

                if (exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The folder is saved only after OK, so the next export opens where this one
                    // went. A cancelled dialog leaves the setting as it was.
                    Settings.Default.exportFileDirectoryTargetPath = Path.GetDirectoryName(exportFileDialog.FileName);
                    Settings.Default.Save();

                    // A file that cannot be written, for example one still open in a viewer, shows
                    // the error dialog instead of ending the application.
                    try
                    {
                        // File.Create truncates an existing file. The using block closes the
                        // stream before Process.Start, so the viewer opens a complete file.
                        using (Stream stream = File.Create(exportFileDialog.FileName))
                        {
                            // After the dialog closes, FilterIndex holds the filter the user
                            // picked. The format therefore follows the chosen filter, not the
                            // extension typed in the name.
                            switch (exportFileDialog.FilterIndex)
                            {
                                case 1:
                                    // All three exporters use the same fixed 600 by 400 size, so
                                    // the PDF, PNG and SVG outputs match in layout.
                                    new OxyPlot.PdfExporter { Width = 600, Height = 400 }.Export(ThirdOrderInterceptGraphModel, stream);
                                    break;

                                case 2:
                                    // The PNG exporter is the only one given an explicit white
                                    // background.
                                    new OxyPlot.Wpf.PngExporter { Width = 600, Height = 400, Background = OxyPlot.OxyColors.White }.Export(ThirdOrderInterceptGraphModel, stream);
                                    break;

                                case 3:
                                    new OxyPlot.SvgExporter { Width = 600, Height = 400 }.Export(ThirdOrderInterceptGraphModel, stream);
                                    break;
                            }
                        }
                        // Process.Start with a file path opens the file in whatever program the
                        // shell associates with its extension.
                        Process.Start(exportFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        // The UI is disabled and blurred only while the modal error dialog is up,
                        // and enabled again once it closes.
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
            else
            {
                exportFileDialog.Title = "Export Third Order Intercept Results Table";
                exportFileDialog.Filter = "Portable Document Format (*.pdf)|*.pdf|Comma-Separated Values (*.csv)|*.csv";
                // FilterIndex 1 makes PDF the default for table exports, with CSV as the second
                // choice.
                exportFileDialog.FilterIndex = 1;
                exportFileDialog.DefaultExt = ".pdf";

                if (exportFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Settings.Default.exportFileDirectoryTargetPath = Path.GetDirectoryName(exportFileDialog.FileName);
                    Settings.Default.Save();

                    switch (exportFileDialog.FilterIndex)
                    {
                        // export pdf
                        case 1:
                            // The PDF path first renders the graph to a temporary PNG file and
                            // closes it. It then builds and saves the document, and removes the
                            // temporary file only after the PDF has been opened.
                            try
                            {
                                // save temp PNG for PDF report
                                using (Stream stream = File.Create(TempResultsGraphPngFilename))
                                {
                                    new OxyPlot.Wpf.PngExporter { Width = 600, Height = 400, Background = OxyPlot.OxyColors.White }.Export(ThirdOrderInterceptGraphModel, stream);
                                }

                                PdfDocumentForResults pdfDocumentForResults = new PdfDocumentForResults();
                                // The document is built from the same inputPowerList that the CSV
                                // branch writes out.
                                var document = pdfDocumentForResults.CreateDocument(inputPowerList);
                                document.UseCmykColor = true;

                                // The Core build of PDFsharp finds Windows' own fonts (Arial, and
                                // Courier New for MigraDoc's error font) only when told to.
                                PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;

                                // The true argument asks the MigraDoc renderer for Unicode text
                                // encoding. RenderDocument must run before Save, or there is no
                                // rendered PDF to write.
                                var pdfRenderer = new MigraDoc.Rendering.PdfDocumentRenderer(true) { Document = document };
                                pdfRenderer.RenderDocument();
                                pdfRenderer.Save(exportFileDialog.FileName);

                                Process.Start(exportFileDialog.FileName);

                                // delete temp PNG.
                                try
                                {
                                    // The cleanup has its own try, so a failed delete is only
                                    // logged. It never raises the export error dialog for a PDF
                                    // that was already saved.
                                    if (File.Exists(TempResultsGraphPngFilename))
                                        File.Delete(TempResultsGraphPngFilename);
                                    else
                                        logger.Warn("temporary results graph file not found");
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex, "deleting temporary results graph file");
                                }
                            }
                            catch (Exception ex)
                            {
                                // trap exception when trying to open table for editing
                                enableUi(false, isBlur: true);

                                ModalDialog.ShowModalDialog(
                                    "IconDialogError",
                                    "COULD NOT EXPORT",
                                    $"The table could not be exported due to the following error:{Environment.NewLine}{ex.Message}",
                                    ModalDialog.ModalDialogType.OK,
                                    ModalDialog.ModalDialogButton.BUTTON_1);

                                enableUi(true, isBlur: true);
                            }

                            break;

                        // export CSV
                        case 2:

                            //HEADER
                            try
                            {
                                // The header is written with append set to false, which creates
                                // the file or empties an existing one. Every data row after it
                                // reopens the file with append set to true.
                                using (StreamWriter stream = new StreamWriter(exportFileDialog.FileName, false))
                                {
                                    // Each header name is a string literal inside the
                                    // interpolation, so the line is seven plain names separated by
                                    // commas, matching the seven fields of every data row.
                                    stream.WriteLine($"{"Input Power (dBm)"},{"Center Freq (Hz)"},{"Lower IM3 (dBm)"},{"Tone 1 (dBm)"},{"Tone 2 (dBm)"},{"Upper IM3 (dBm)"},{"OIP3 (dBm)"}");
                                }

                                // A null list produces a file with only the header row.
                                if (inputPowerList != null)
                                {
                                    foreach (InputPowerItem item in inputPowerList)
                                    {
                                        // Each measurement point becomes one row, and its input
                                        // power value is repeated at the start of each row. For
                                        // example, two input powers with three points each give
                                        // six data rows.
                                        foreach (ThirdOrderInterceptMeasurementItem measurementPointItem in item.MeasurementPointList)
                                        {
                                            using (StreamWriter stream = new StreamWriter(exportFileDialog.FileName, true))
                                            {
                                                // Magnitudes and the input power are formatted with
                                                // this fixed culture instead of the current thread
                                                // culture, so their text does not depend on the
                                                // user's regional settings.
                                                CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture("en-EN");
                                                // A NaN magnitude becomes an empty field, so every
                                                // row keeps seven columns. For example, with Value
                                                // -10, CenterFreq 1000000000, LoIm -72.5, Tone1 NaN,
                                                // Tone2 -10.1, HiIm -73 and Ip3 NaN, the row is
                                                // -10,1000000000,-72.5,,-10.1,-73, with empty fourth
                                                // and seventh fields.
                                                stream.WriteLine($"{item.Value.ToString(cultureInfo)},{measurementPointItem.CenterFreq},{(double.IsNaN(measurementPointItem.LoImMagnitude) ? "" : measurementPointItem.LoImMagnitude.ToString(cultureInfo))},{(double.IsNaN(measurementPointItem.Tone1Magnitude) ? "" : measurementPointItem.Tone1Magnitude.ToString(cultureInfo))},{(double.IsNaN(measurementPointItem.Tone2Magnitude) ? "" : measurementPointItem.Tone2Magnitude.ToString(cultureInfo))},{(double.IsNaN(measurementPointItem.HiImMagnitude) ? "" : measurementPointItem.HiImMagnitude.ToString(cultureInfo))},{(double.IsNaN(measurementPointItem.Ip3Magnitude) ? "" : measurementPointItem.Ip3Magnitude.ToString(cultureInfo))}");
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // trap exception when trying to open table for editing
                                enableUi(false, isBlur: true);

                                ModalDialog.ShowModalDialog(
                                    "IconDialogError",
                                    "COULD NOT EXPORT",
                                    $"The table could not be exported due to the following error:{Environment.NewLine}{ex.Message}",
                                    ModalDialog.ModalDialogType.OK,
                                    ModalDialog.ModalDialogButton.BUTTON_1);

                                enableUi(true, isBlur: true);
                                // Returning here skips the Excel step, so no spreadsheet is opened
                                // on a file that failed to write.
                                return;
                            }

                            // try to open the CSV in Excel
                            Microsoft.Office.Interop.Excel.Application xl = null;
                            try
                            {
                                // Excel is optional. Any failure is traced, and the CSV file
                                // already on disk stays as it is.
                                xl = new Microsoft.Office.Interop.Excel.Application();
                                // Type.Missing fills every optional parameter of Workbooks.Open,
                                // so Excel uses its own defaults for how the CSV is read.
                                Microsoft.Office.Interop.Excel.Workbook xlWorkbook = xl.Workbooks.Open(exportFileDialog.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                // Excel interop collections count from one, so index 1 is the
                                // first and only sheet of the opened CSV.
                                var xlWorkSheet = (xlWorkbook.Worksheets[1] as Microsoft.Office.Interop.Excel.Worksheet);
                                xlWorkSheet.Columns.AutoFit();
                                // Excel is made visible only after the columns are fitted, so the
                                // user sees the finished layout.
                                xl.Visible = true;
                            }
                            catch (Exception ex)
                            {
                                logger.Trace(ex);
                                // An Excel started but never shown is closed, so it does not keep
                                // running unseen.
                                if (xl != null)
                                {
                                    xl.Quit();
                                }
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The save prompt appears only when the setup has something to save and the user setting
        /// asks for it. Otherwise the main window is closed, and its Closing handler decides what
        /// happens next.
        /// </summary>
        private void buttonExit_Click(object sender, RoutedEventArgs e)
        {
            if (isShouldSaveSetup && Settings.Default.askToSaveSetup)
            {
                enableUi(false, isBlur: true);

                ModalDialog.ModalDialogButton result =
                ModalDialog.ShowModalDialog(
                    "IconDialogQuestion",
                    "SAVE THIRD ORDER INTERCEPT SETUP",
                    "Would you like to save this setup for future use?",
                    ModalDialog.ModalDialogType.YES_NO_CANCEL,
                    ModalDialog.ModalDialogButton.BUTTON_3);

                switch (result)
                {
                    case ModalDialog.ModalDialogButton.BUTTON_1: // YES SELECTED

                        saveConfigurationFileDialog.InitialDirectory = Settings.Default.configurationFileDirectoryTargetPath;
                        saveConfigurationFileDialog.FileName = "";

                        // Cancelling the file dialog skips the shutdown, so choosing YES and then
                        // cancelling leaves the application running.
                        if (saveConfigurationFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            saveIp3Configuration(saveConfigurationFileDialog.FileName);

                            isShouldConfirmExit = false;  // for MainWindow Closing event
                            System.Windows.Application.Current.Shutdown();
                        }
                        break;

                    case ModalDialog.ModalDialogButton.BUTTON_2: // NO SELECTED

                        isShouldConfirmExit = false;  // for MainWindow Closing event
                        System.Windows.Application.Current.Shutdown();
                        break;

                    case ModalDialog.ModalDialogButton.BUTTON_3: // CANCEL SELECTED

                        // don't exit
                        break;
                }

                // This runs after every choice, including after Shutdown has been requested.
                enableUi(true, isBlur: true);
            }
            else
                System.Windows.Application.Current.MainWindow.Close();  // and trap "Closing" event
        }

        /// <summary>
        /// The controls are reloaded from the saved settings on each visit, so edits left over from
        /// a cancelled visit are discarded.
        /// </summary>
        private void buttonSettings_Click(object sender, RoutedEventArgs e)
        {
            checkBoxDontShowIntroduction.IsChecked = Settings.Default.dontShowIntroPage;
            checkBoxAskToSaveSetup.IsChecked = Settings.Default.askToSaveSetup;
            checkBoxShowHoverHelp.IsChecked = Settings.Default.showHoverHelp;
            ipMaskedTextBox.SetIpAddress(Settings.Default.ipAddress);
            portMaskedTextBox.Value = Settings.Default.portNumber;

            // Only the tab changes here; returnFromSettingsIndex, which exitSettings uses to come
            // back, is not set in this method.
            tabControlMain.SelectedIndex = indexOfSettingsPage;
        }


        /// <summary>
        /// The defaults only fill the controls. Nothing is persisted until the settings OK button
        /// is pressed.
        /// </summary>
        private void buttonDefaultVnaNetworkSettings_Click(object sender, RoutedEventArgs e)
        {
            ipMaskedTextBox.SetIpAddress(defaultIpAddress);
            portMaskedTextBox.Value = defaultPort;
        }

        private void buttonSettingsOk_Click(object sender, RoutedEventArgs e)
        {
            bool networkParametersChanged = false;

            // The introduction checkbox on the settings page is copied to the one on the
            // introduction page, so both show the same value.
            checkBoxDontShowIntroPageAgain.IsChecked = checkBoxDontShowIntroduction.IsChecked;

            Settings.Default.dontShowIntroPage = (bool)checkBoxDontShowIntroduction.IsChecked;

            // When the introduction is to be shown again, the first step button is re-enabled so
            // that step can be reached.
            if (checkBoxDontShowIntroPageAgain.IsChecked == false)
            {
                radioButtonStepPanel_1.IsEnabled = true;               
            }

            Settings.Default.askToSaveSetup = (bool)checkBoxAskToSaveSetup.IsChecked;

            Settings.Default.showHoverHelp = (bool)checkBoxShowHoverHelp.IsChecked;

            enableHoverHelp(Settings.Default.showHoverHelp);

            // The flag is set only when a value really differs from the saved one. For example,
            // pressing OK with the same IP address and port takes the exitSettings path.
            if (Settings.Default.ipAddress != ipMaskedTextBox.GetIpAddress())
            {
                networkParametersChanged = true;
                Settings.Default.ipAddress = ipMaskedTextBox.GetIpAddress();
            }
            if (Settings.Default.portNumber != portMaskedTextBox.Value)
            {
                networkParametersChanged = true;
                Settings.Default.portNumber = portMaskedTextBox.Value;
            }
            // One Save persists the checkbox values and any network change together.
            Settings.Default.Save();

            // After a network change the app goes to the waiting page, not back to the earlier tab.
            // It closes the current stream and client and restarts the readiness timer, which
            // reconnects with the new address and port.
            if (networkParametersChanged)
            {
                tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;

                // only close this if its open. We supported swtiiching network settings after
                // we have connected successfully.
                // Closing this now that we've changed the settings, the next time
                // we check for the VNA ready connection, it'll try to reopen it
                if (netStream != null)
                    netStream.Close();
                if (tcpClient != null)
                    tcpClient.Close();
                // Unlike exitSettings, this path re-enables only the settings button and leaves
                // stepPanel as it is.
                buttonSettings.IsEnabled = true;
                vnaConnectionState = VnaConnectionStateEnum.NOT_CONNECTED;
                // restart the VNA tmer that checks if we connected
                timerVnaReady.IsEnabled = true;
                timerVnaReady.Start();
            }
            else
            {
                exitSettings();
            }
        }

        private void buttonSettingsCancel_Click(object sender, RoutedEventArgs e)
        {
            exitSettings();
        }

        /// <summary>
        /// Returns to the tab held in returnFromSettingsIndex and re-enables the settings button
        /// and the step panel. Cancel and OK without a network change both end here.
        /// </summary>
        private void exitSettings()
        {
            tabControlMain.SelectedIndex = returnFromSettingsIndex;
            buttonSettings.IsEnabled = true;
            stepPanel.IsEnabled = true;
        }

        private void enableHoverHelp(bool enabled)
        {
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            showHelp();
        }

        /// <summary>
        /// The help path is relative, so it is resolved against the process's current working
        /// directory. Any failure, such as a missing file, is logged as a warning and no dialog is
        /// shown.
        /// </summary>
        private void showHelp()
        {
            try
            {
                Process process = new Process();
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                // With Process.Start, the .chm file opens in the program the shell associates with
                // it.
                process.StartInfo.FileName = @"Plugins\Third Order Intercept\help.chm";
                process.Start();

                // PROBLEM - OS opens the help window asynchronously. To get the process MainWindowHandle, your program has to sleep a bit and hope that the system is fast enough to open the window )bad practice)
                Thread.Sleep(100);
              
                // Places the help window at the top-left of the screen with a 960 by 720 size.
                MoveWindow(process.MainWindowHandle, 0, 0, 960, 720, true);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "unable to load help");
            }
        }
         
       
        /// <summary>
        /// Looks up a Storyboard by key in the window's resources and runs it against the given
        /// panel. A missing key, or a resource of another type, leaves sb null, and Begin then
        /// throws.
        /// </summary>
        private void showHidePanel(string storyboard, System.Windows.Controls.Border panel)
        {
            Storyboard sb = Resources[storyboard] as Storyboard;
            sb.Begin(panel);
        }

        private void showMessagePanel()
        {          
            // The flag stops the show animation from replaying while the panel is already up. The
            // panel is made visible before the storyboard starts, so the animation can be seen.
            if (!isMessagePanelDisplayed)
            {
                messagePanel.Visibility = Visibility.Visible;
                showHidePanel("storyboardShowMessagePanel", messagePanel);
                isMessagePanelDisplayed = true;
            }
        }

        /// <summary>
        /// The hide storyboard runs only if the panel is shown, but the annunciator is cleared on
        /// every call.
        /// </summary>
        private void hideMessagePanel()
        {
            if (isMessagePanelDisplayed)
            {
                showHidePanel("storyboardHideMessagePanel", messagePanel);
                isMessagePanelDisplayed = false;
            }
            updateCautionErrorAnnunciator(false, false);
        }

        /// <summary>
        /// Rebuilds the message list from scratch on every call, so a cleared condition drops out
        /// of the list. Only the frequency range check sets errorRequired. The other conditions add
        /// CAUTION items, and they never clear an error once it is set. For example, low IM levels
        /// plus a starting frequency that is too low give two items with red ERROR styling.
        /// </summary>
        private void updateMessagePanel()
        {
            bool panelRequired = false;
            bool errorRequired = false;
            listMessages.ListItems.Clear();

            if (isIntermodulationLevelsTooLow)
            {
                ListItem item = new ListItem(new Paragraph(new Run("LOW Intermodulation Levels")));
                item.Margin = new Thickness(0, 0, 0, 10);
                listMessages.ListItems.Add(item);
                panelRequired = true;
                // This is the first check, so setting the flag to false here cannot undo an error
                // from a later check.
                errorRequired = false;
            }

            if (isStartingCenterFrequencyToLo || isEndingCenterFrequencyToHi)
            {
                string s;
                // When both ends are out of range, they share one combined message instead of two
                // separate items.
                if (isStartingCenterFrequencyToLo && isEndingCenterFrequencyToHi)
                    s = "Starting Center Frequency Too LOW and Ending Center Frequency Too HIGH";
                else if (isStartingCenterFrequencyToLo)
                    s = "Starting Center Frequency Too LOW";
                else
                    s = "Ending Center Frequency Too HIGH";

                ListItem item = new ListItem(new Paragraph(new Run(s)));
                item.Margin = new Thickness(0, 0, 0, 10);
                listMessages.ListItems.Add(item);
                panelRequired = true;
                errorRequired = true;
            }

            if (!isVnaReceiverCalibrated)
            {
                // The \n splits the text into two lines inside the list item.
                ListItem item = new ListItem(new Paragraph(new Run("VNA Port 2 Receiver\n NOT Calibrated")));
                item.Margin = new Thickness(0, 0, 0, 10);
                listMessages.ListItems.Add(item);
                panelRequired = true;
            }

            // As with the range check, two failing ports produce one combined message, and a
            // single failing port produces its own message.
            if (!isPort1PowerCalibrated || !isPort3PowerCalibrated)
            {
                string s;
                if (!isPort1PowerCalibrated && !isPort3PowerCalibrated)
                {
                    s = "VNA Ports 1 and 3 Power NOT Calibrated";
                }
                else if (!isPort1PowerCalibrated)
                    s = "VNA Port 1 Power\n NOT Calibrated";
                else
                    s = "VNA Port 3 Power\n NOT Calibrated";

                ListItem item = new ListItem(new Paragraph(new Run(s)));
                item.Margin = new Thickness(0, 0, 0, 10);
                listMessages.ListItems.Add(item);
                panelRequired = true;
            }

            if (panelRequired)
            {
                if (errorRequired)
                {
                    labelMessagePanel.Content = "ERROR";
                    // BrushConverter parses the #AARRGGBB strings into new brushes on each call.
                    // ERROR uses white and light grey on red, while CAUTION uses black on amber.
                    labelMessagePanel.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FFFFFFFF");
                    textBoxMessagePanel.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FFD8D8D8");
                    horizontalLineMessagePanel.Fill = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FFD8D8D8");
                    messagePanel.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FFD32F2F");
                }
                else
                {
                    labelMessagePanel.Content = "CAUTION";
                    labelMessagePanel.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FF000000");
                    textBoxMessagePanel.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FF000000");
                    horizontalLineMessagePanel.Fill = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FF000000");
                    messagePanel.Background = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FFF9A825");
                }

                showMessagePanel();
            }
            else
            {
                hideMessagePanel();
            }

            // The annunciator gets the same two flags the panel used, so both always show the same
            // state.
            updateCautionErrorAnnunciator(panelRequired, errorRequired);
        }
      
        // INIT SPECTRUM GRAPH
        private void initSpectrumGraph()
        {
            // Each call replaces the whole model and re-creates the series and annotation fields,
            // so any data plotted earlier is discarded.
            SpectrumGraphModel = new OxyPlot.PlotModel();
            SpectrumGraphModel.PlotAreaBorderColor = OxyPlot.OxyColor.FromRgb(160, 160, 160);
            SpectrumGraphModel.TextColor = OxyPlot.OxyColor.FromRgb(160, 160, 160);
            SpectrumGraphModel.DefaultFont = "Roboto Medium";
            SpectrumGraphModel.Padding = new OxyPlot.OxyThickness(10, 20, 20, 10);

            // The first view spans -110 to 20 dBm in 10 dB steps. The absolute limits of -1000 and
            // 1000 dBm bound how far the user can pan or zoom.
            OxyPlot.Axes.LinearAxis yAxis = new OxyPlot.Axes.LinearAxis
            {
                Key = "yAxis",
                Title = "Amplitude (dBm)",
                Position = OxyPlot.Axes.AxisPosition.Left,
                Minimum = -110,
                AbsoluteMinimum = -1000,
                Maximum = 20,
                AbsoluteMaximum = 1000,
                MajorStep = 10,

                // appearance
                AxislineColor = OxyPlot.OxyColor.FromRgb(47, 47, 47),
                MajorGridlineColor = OxyPlot.OxyColor.FromRgb(47, 47, 47),
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                MajorTickSize = 0,
                MinorTickSize = 0,
                LabelFormatter = val =>
                {
                    // Whole values print with no decimals and others with one. For example, -50
                    // becomes "-50" and -52.5 becomes "-52.5".
                    if (val % 1 == 0)
                        return val.ToString("0");
                    else
                        return val.ToString("0.0");
                }
            };

            SpectrumGraphModel.Axes.Add(yAxis);

            // The view and the absolute limits are both 100 kHz to 8 GHz, so the user cannot pan
            // outside that range. Tick labels go through xAxisLabelFormatter.
            OxyPlot.Axes.LinearAxis xAxis = new OxyPlot.Axes.LinearAxis
            {
                Key = "xAxis",
                Title = "Frequency",
                Position = OxyPlot.Axes.AxisPosition.Bottom,
                Minimum = 100000,
                AbsoluteMinimum = 100000,
                Maximum = 8e9,
                AbsoluteMaximum = 8e9,

                // appearance
                AxislineColor = OxyPlot.OxyColor.FromRgb(47, 47, 47),
                MajorGridlineColor = OxyPlot.OxyColor.FromRgb(47, 47, 47),
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                MajorTickSize = 0,
                MinorTickSize = 0,
                LabelFormatter = xAxisLabelFormatter
            };

            SpectrumGraphModel.Axes.Add(xAxis);

            // traces
            spectrumGraphTraceSeries = new OxyPlot.Series.LineSeries();
            spectrumGraphTraceSeries.Color = OxyPlot.OxyColor.FromRgb(53, 124, 190);
            spectrumGraphTraceSeries.StrokeThickness = 1;
            SpectrumGraphModel.Series.Add(spectrumGraphTraceSeries);

            // markers
            spectrumGraphToneMarkerSeries = new OxyPlot.Series.LineSeries();
            // A transparent line with diamond markers draws only the marker points, with no
            // connecting line. The same setup is used for the IM marker series below.
            spectrumGraphToneMarkerSeries.Color = OxyPlot.OxyColors.Transparent;
            spectrumGraphToneMarkerSeries.MarkerType = OxyPlot.MarkerType.Diamond;
            spectrumGraphToneMarkerSeries.MarkerSize = 4;
            spectrumGraphToneMarkerSeries.MarkerStrokeThickness = 1;
            spectrumGraphToneMarkerSeries.MarkerStroke = toneMarkerGraphColor;
            spectrumGraphToneMarkerSeries.MarkerFill = OxyPlot.OxyColors.Transparent;
            SpectrumGraphModel.Series.Add(spectrumGraphToneMarkerSeries);

            spectrumGraphImMarkerSeries = new OxyPlot.Series.LineSeries();
            spectrumGraphImMarkerSeries.Color = OxyPlot.OxyColors.Transparent;
            spectrumGraphImMarkerSeries.MarkerType = OxyPlot.MarkerType.Diamond;
            spectrumGraphImMarkerSeries.MarkerSize = 4;
            spectrumGraphImMarkerSeries.MarkerStrokeThickness = 1;
            spectrumGraphImMarkerSeries.MarkerStroke = markerGraphColorNominal;
            spectrumGraphImMarkerSeries.MarkerFill = OxyPlot.OxyColors.Transparent;
            SpectrumGraphModel.Series.Add(spectrumGraphImMarkerSeries);

            // Tracker
            string trackerFormatString = "{0}\nFrequency: {2:0.#########} Hz\nAmplitude: {4:0.000} dBm";
            spectrumGraphTraceSeries.TrackerFormatString = trackerFormatString;
            // Turning interpolation off makes the tracker snap to measured points instead of
            // values between them.
            spectrumGraphTraceSeries.CanTrackerInterpolatePoints = false;
            spectrumGraphToneMarkerSeries.TrackerFormatString = trackerFormatString;
            spectrumGraphToneMarkerSeries.CanTrackerInterpolatePoints = false;
            spectrumGraphImMarkerSeries.TrackerFormatString = trackerFormatString;
            spectrumGraphImMarkerSeries.CanTrackerInterpolatePoints = false;

            // init marker info
            LabelLowerIm3MarkerFrequency.Foreground = markerTextForegroundColorNominal;
            LabelLowerIm3MarkerLevel.Foreground = markerTextForegroundColorNominal;
            BorderLowerIm3MarkerInfo.Background = markerTextBackgroundColorNominal;

            LabelTone1MarkerFrequency.Foreground = markerTextForegroundColorNominal;
            LabelTone1MarkerLevel.Foreground = markerTextForegroundColorNominal;
            BorderTone1MarkerInfo.Background = markerTextBackgroundColorNominal;

            LabelTone2MarkerFrequency.Foreground = markerTextForegroundColorNominal;
            LabelTone2MarkerLevel.Foreground = markerTextForegroundColorNominal;
            BorderTone2MarkerInfo.Background = markerTextBackgroundColorNominal;

            LabelUpperIm3MarkerFrequency.Foreground = markerTextForegroundColorNominal;
            LabelUpperIm3MarkerLevel.Foreground = markerTextForegroundColorNominal;
            BorderUpperIm3MarkerInfo.Background = markerTextBackgroundColorNominal;

            // tone markers
            lineAnnotationToneLevel = new OxyPlot.Annotations.LineAnnotation();
            lineAnnotationToneLevel.Type = OxyPlot.Annotations.LineAnnotationType.Horizontal;
            lineAnnotationToneLevel.Color = toneMarkerGraphColor;
            lineAnnotationToneLevel.TextColor = OxyPlot.OxyColors.White;

            SpectrumGraphModel.Annotations.Add(lineAnnotationToneLevel);

            // IM3 markers
            lineAnnotationImLevel = new OxyPlot.Annotations.LineAnnotation();
            lineAnnotationImLevel.Type = OxyPlot.Annotations.LineAnnotationType.Horizontal;
            lineAnnotationImLevel.Color = markerGraphColorNominal;
            lineAnnotationImLevel.TextColor = OxyPlot.OxyColors.White;

            SpectrumGraphModel.Annotations.Add(lineAnnotationImLevel);

            SpectrumGraph.Model = SpectrumGraphModel;
        }

        /// <summary>
        /// The axis value is cast to long to choose the units, which drops any fractional Hz. The
        /// scaled value is then shown with up to four decimals, followed by the units text from
        /// DisplayUtilities.
        /// </summary>
        string xAxisLabelFormatter(double value)
        {
            DisplayUtilities.FrequencyUnitsEnum frequencyUnits = DisplayUtilities.GetFrequencyUnitsFromValueInHz((long)value);
            double scaledValue = DisplayUtilities.ConvertToSelectedUnitsFromHz(frequencyUnits, value);
            string frequencyUnitsString = DisplayUtilities.GetFrequencyUnitsString(frequencyUnits, true);

            return scaledValue.ToString("0.####") + frequencyUnitsString;
        }
    }
}
