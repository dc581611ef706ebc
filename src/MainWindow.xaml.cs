/*
 * Drives the main window of a third-order intercept measurement tool that talks to a VNA over a
 * TCP socket. The constructor sets up NLog targets, hidden-header tab paging, three
 * BackgroundWorkers, state-file dialogs, saved-setting defaults and two DispatcherTimers.
 * timerVnaReady then polls every 250 ms through a connection state machine kept in
 * vnaConnectionState. NOT_CONNECTED opens a TcpClient with a one second limit, and
 * CONNECTED_NOT_READY asks the instrument whether it is ready. Once it is ready, one pass reads
 * identity, software version, and frequency and power limits, presets and configures the
 * instrument, stops the timer and opens the first working page. Polling is skipped while the
 * settings page is shown.
 */
using BrateLor;
using NLog;
using NLog.Config;
using NLog.Targets;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using ThirdOrderIntercept.User_Controls;


namespace ThirdOrderIntercept
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Plot models for the spectrum view and the intercept result view; only this class can
        /// replace them.
        /// </summary>
        public PlotModel SpectrumGraphModel { get; private set; }
        public PlotModel ThirdOrderInterceptGraphModel { get; private set; }

        const string programName = "Third Order Intercept - CalteRio";
        /// <summary>
        /// Current step of the connection state machine run by timerVnaReady_Tick; it starts as
        /// NOT_CONNECTED in the constructor.
        /// </summary>
        VnaConnectionStateEnum vnaConnectionState;

        const string vnaStateFileExtension_S2_S4 = ".sta";

        const string vnaTempUserStateFilename = "IP3TempUserStateFile";
        const string vnaTempPreMeasurementCalDataFile = "IP3TempPreMeasurementCalDataFile";

        /// <summary>
        /// Set only when the instrument's software version parses and compares at or above 20.1.3;
        /// it stays false on any parse failure.
        /// </summary>
        bool isVnaSoftwareVersionHasCalibrationSaveAndLoadCommands = false;

        bool isUiEnabled = true;
        bool isMessagePanelDisplayed = false;

        bool isPort1PowerCalibrated = false;
        bool isPort3PowerCalibrated = false;
        bool isVnaReceiverCalibrated = false;

        Vna vna = new Vna();
        /// <summary>
        /// long.MinValue marks a limit the instrument has not reported yet; a failed parse of its
        /// reply leaves the marker in place.
        /// </summary>
        long vnaMinimumFrequency = long.MinValue;
        long vnaMaximumFrequency = long.MinValue;
        /// <summary>
        /// Power limits start at int.MinValue widened to double and keep that value if the
        /// instrument's reply cannot be parsed.
        /// </summary>
        double vnaMinimumSourcePower = int.MinValue;
        double vnaMaximumSourcePower = int.MinValue;

        Configuration configuration = new Configuration();

        bool isStartingCenterFrequencyToLo = false;
        bool isEndingCenterFrequencyToHi = false;
        bool isIntermodulationLevelsTooLow = false;
        bool isIntermodulationLevelsTooLowPrevious = false;

        /// <summary>
        /// timerVnaReady runs the connection state machine and stops itself once the VNA is ready;
        /// timerStatusUpdate ticks once per second.
        /// </summary>
        DispatcherTimer timerVnaReady = new DispatcherTimer();
        DispatcherTimer timerStatusUpdate = new DispatcherTimer();

        bool isShouldSaveSetup = true;
        bool isShouldConfirmExit = true;

        bool isThirdOrderInterceptMeasurementContinuous = false;

        int previousMainTabControlSelectedIndex = -1;
        int returnFromSettingsIndex = -1;

        bool isVnaCenterAndSpanBeingChanged = false;

        bool isStartingCenterFrequencyEditCompleteWasProcessed = false;
        bool isEndingCenterFrequencyEditCompleteWasProcessed = false;
        bool isFrequencyOffsetEditCompleteWasProcessed = false;
        bool isIfBandwidthFrequencyEditCompleteWasProcessed = false;

        List<InputPowerItem> inputPowerList = new List<InputPowerItem>();
        ThirdOrderInterceptMeasurementItem selectedThirdOrderInterceptMeasurementPoint = new ThirdOrderInterceptMeasurementItem();

        /// <summary>
        /// Only the IP3 measurement worker reports progress; all three support cancellation.
        /// </summary>
        BackgroundWorker vnaReceiverCalibratonBackgroundWorker = new BackgroundWorker();
        BackgroundWorker vnaSpectrumMeasurementBackgroundWorker = new BackgroundWorker();
        BackgroundWorker vnaIp3MeasurementBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Shared by every sendReceive and send call; both are replaced whenever a new connection
        /// is attempted.
        /// </summary>
        TcpClient tcpClient;
        NetworkStream netStream;

        const string defaultIpAddress = "127.0.0.1";
        const int defaultPort = 5025;

        /// <summary>
        /// These flags are marked volatile because they are read and written across the UI thread
        /// and worker threads without a lock.
        /// </summary>
        volatile bool isReadingStream = false;
        volatile bool isCancelReadStream = false;

        bool isSpectrumBackgroundWorkerCanceled = false;
        bool isvnaIp3MeasurementBackgroundWorkerCanceled = false;

        /// <summary>
        /// The trace, tone marker and intermodulation marker series, plus the two level
        /// annotations, are created once here and kept for the spectrum plot.
        /// </summary>
        LineSeries spectrumGraphTraceSeries = new LineSeries();
        LineSeries spectrumGraphToneMarkerSeries = new LineSeries();
        LineSeries spectrumGraphImMarkerSeries = new LineSeries();

        LineAnnotation lineAnnotationToneLevel = new LineAnnotation();
        LineAnnotation lineAnnotationImLevel = new LineAnnotation();

        OxyColor toneMarkerGraphColor = OxyColor.FromRgb(246, 246, 246);

        /// <summary>
        /// Markers have three severities: nominal, caution and error. Each one has a text
        /// foreground brush, a text background brush and a graph colour, and the nominal and error
        /// text foregrounds match toneMarkerGraphColor.
        /// </summary>
        SolidColorBrush markerTextForegroundColorNominal = new SolidColorBrush(System.Windows.Media.Color.FromRgb(246, 246, 246));
        SolidColorBrush markerTextBackgroundColorNominal = new SolidColorBrush(System.Windows.Media.Color.FromRgb(85, 77, 82));
        OxyColor markerGraphColorNominal = OxyColor.FromRgb(102, 187, 106);

        SolidColorBrush markerTextForegroundColorCaution = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
        SolidColorBrush markerTextBackgroundColorCaution = new SolidColorBrush(System.Windows.Media.Color.FromRgb(249, 168, 37));
        OxyColor markerGraphColorCaution = OxyColor.FromRgb(249, 168, 37);

        SolidColorBrush markerTextForegroundColorError = new SolidColorBrush(System.Windows.Media.Color.FromRgb(246, 246, 246));
        SolidColorBrush markerTextBackgroundColorError = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 47, 47));
        OxyColor markerGraphColorError = OxyColor.FromRgb(211, 47, 47);

        /// <summary>
        /// Channel and trace indices used when addressing the instrument; both start at 1.
        /// </summary>
        long vnaChannelNumber = 1;
        long vnaTraceNumber = 1;

        OpenFileDialog openConfigurationFileDialog;
        SaveFileDialog saveConfigurationFileDialog;
        SaveFileDialog exportFileDialog = new SaveFileDialog();

        public const string TempResultsGraphPngFilename = "t.png";

        /// <summary>
        /// Win32 MoveWindow: moves and resizes the window with the given handle, repainting it if
        /// bRepaint is true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public MainWindow()
        {
            // Runs first because every named control used below is created here.
            InitializeComponent();

            //Configure log targets
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget logFile = new FileTarget("logfile") { FileName = @"Third Order Intercept\log.txt" };
            ConsoleTarget logConsole = new ConsoleTarget("logconsole");
            // The file receives Warn through Fatal, and the console receives Debug through Fatal,
            // so Info messages such as a lost connection reach the console only.
            config.AddRule(LogLevel.Warn, LogLevel.Fatal, logFile);
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, logConsole);
            LogManager.Configuration = config;


            this.Title = programName;

            // A container style that collapses every tab header, so pages change only when code
            // sets tabControlMain.SelectedIndex.
            Style style = new Style();
            style.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
            tabControlMain.ItemContainerStyle = style;

            labelAppVersion.Content = getAssemblyCopyrightString(Assembly.GetExecutingAssembly()) + " v" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + " ";

            vnaReceiverCalibratonBackgroundWorker.DoWork += vnaReceiverCalibratonBackgroundWorker_DoWork;
            vnaReceiverCalibratonBackgroundWorker.RunWorkerCompleted += vnaReceiverCalibratonBackgroundWorker_RunWorkerCompleted;
            vnaReceiverCalibratonBackgroundWorker.WorkerReportsProgress = false;
            vnaReceiverCalibratonBackgroundWorker.WorkerSupportsCancellation = true;

            vnaSpectrumMeasurementBackgroundWorker.DoWork += vnaSpectrumMeasurementBackgroundWorker_DoWork;
            vnaSpectrumMeasurementBackgroundWorker.RunWorkerCompleted += vnaSpectrumMeasurementBackgroundWorker_RunWorkerCompleted;
            vnaSpectrumMeasurementBackgroundWorker.WorkerReportsProgress = false;
            vnaSpectrumMeasurementBackgroundWorker.WorkerSupportsCancellation = true;

            vnaIp3MeasurementBackgroundWorker.DoWork += vnaIp3MeasurementBackgroundWorker_DoWork;
            vnaIp3MeasurementBackgroundWorker.ProgressChanged += vnaIp3MeasurementBackgroundWorker_ProgressChanged;
            vnaIp3MeasurementBackgroundWorker.RunWorkerCompleted += vnaIp3MeasurementBackgroundWorker_RunWorkerCompleted;
            vnaIp3MeasurementBackgroundWorker.WorkerReportsProgress = true;
            vnaIp3MeasurementBackgroundWorker.WorkerSupportsCancellation = true;

            // Loads the saved intro-page preference into its checkbox before any page is chosen.
            checkBoxDontShowIntroPageAgain.IsChecked = ThirdOrderIntercept.Properties.Settings.Default.dontShowIntroPage;

            // An empty saved address is replaced with the loopback default and saved at once, so
            // the first connection attempt always has a host.
            if (string.IsNullOrEmpty(ThirdOrderIntercept.Properties.Settings.Default.ipAddress))
            {
                ThirdOrderIntercept.Properties.Settings.Default.ipAddress = defaultIpAddress;
                ThirdOrderIntercept.Properties.Settings.Default.Save();
            }

            // Starts on the waiting page with the step buttons disabled; stepPanel is enabled
            // again only once the VNA reports ready.
            tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;
            disableAllStepPanelButtons();
            stepChanged();

            // Limits the port box to the TCP port range 0–65535, which never needs more than five
            // digits.
            portMaskedTextBox.MinValue = 0;
            portMaskedTextBox.MaxValue = 65535;
            portMaskedTextBox.MaxLength = 5;

            configuration = new Configuration();

            // Script the import and export of VNA state files
            openConfigurationFileDialog = new OpenFileDialog();

            openConfigurationFileDialog.Title = "Load VNA State File";
            // Both dialogs filter on the same extension, so loaded and saved state files share one
            // file type.
            openConfigurationFileDialog.Filter = "VNA State Files (*" + vnaStateFileExtension_S2_S4 + ")|*" + vnaStateFileExtension_S2_S4;
            openConfigurationFileDialog.FilterIndex = 1;
            openConfigurationFileDialog.DefaultExt = vnaStateFileExtension_S2_S4;

            saveConfigurationFileDialog = new SaveFileDialog();

            saveConfigurationFileDialog.Title = "Save VNA State File";
            saveConfigurationFileDialog.Filter = "VNA State Files (*" + vnaStateFileExtension_S2_S4 + ")|*" + vnaStateFileExtension_S2_S4;
            saveConfigurationFileDialog.FilterIndex = 1;
            saveConfigurationFileDialog.DefaultExt = vnaStateFileExtension_S2_S4;

            isShouldSaveSetup = true;

            // Empty directory settings fall back to the user's documents folder, and each is saved
            // as soon as it is filled in.
            if (string.IsNullOrEmpty(ThirdOrderIntercept.Properties.Settings.Default.configurationFileDirectoryTargetPath))
            {
                ThirdOrderIntercept.Properties.Settings.Default.configurationFileDirectoryTargetPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ThirdOrderIntercept.Properties.Settings.Default.Save();
            }

            if (string.IsNullOrEmpty(ThirdOrderIntercept.Properties.Settings.Default.exportFileDirectoryTargetPath))
            {
                ThirdOrderIntercept.Properties.Settings.Default.exportFileDirectoryTargetPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ThirdOrderIntercept.Properties.Settings.Default.Save();
            }

            // Applies the saved hover-help choice; the help button and hover-help checkbox are
            // then disabled or hidden at the end of the constructor.
            enableHoverHelp(ThirdOrderIntercept.Properties.Settings.Default.showHoverHelp);

            vnaConnectionState = VnaConnectionStateEnum.NOT_CONNECTED;

            // Both timers start here, so the first connection attempt happens about 250 ms after
            // construction, on the UI thread.
            timerVnaReady.Tick += new EventHandler(timerVnaReady_Tick);
            timerVnaReady.Interval = new TimeSpan(0, 0, 0, 0, 250);
            timerVnaReady.IsEnabled = true;
            timerVnaReady.Start();

            timerStatusUpdate.Tick += new EventHandler(timerStatusUpdate_Tick);
            timerStatusUpdate.Interval = new TimeSpan(0, 0, 0, 1, 0);
            timerStatusUpdate.IsEnabled = true;
            timerStatusUpdate.Start();


            buttonHelp.IsEnabled = false;
            checkBoxShowHoverHelp.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each tick is one step of the connection state machine. DispatcherTimer ticks run on the
        /// UI thread, so blocking calls here pause the window and ticks never overlap.
        /// </summary>
        private void timerVnaReady_Tick(object sender, EventArgs e)
        {
            string responseString = "";

            // Skipped on the settings page so address and port can be edited without connection
            // attempts going on in the background; the timer keeps ticking.
            if(tabControlMain.SelectedIndex != (int)PageIndexEnum.PageSettings)
            {
                switch (vnaConnectionState)
                {
                    // Any other state, including CONNECTED_READY if this timer runs again, falls
                    // into this branch and starts a new connection.
                    case VnaConnectionStateEnum.NOT_CONNECTED:
                    default:
                        {
                            // A new client is made on every attempt. A failed or timed-out client
                            // from an earlier tick is not reused; it is closed here.
                            if (tcpClient != null)
                            {
                                tcpClient.Close();
                            }
                            tcpClient = new TcpClient();

                            try
                            {
                                // Wait(1000) blocks up to one second and returns false on timeout.
                                // A refused or failed connection that ends sooner makes Wait
                                // throw, which the catch below handles.
                                if (tcpClient.ConnectAsync(ThirdOrderIntercept.Properties.Settings.Default.ipAddress, ThirdOrderIntercept.Properties.Settings.Default.portNumber).Wait(1000))
                                {
                                    // The stream is taken only after a successful connect, and the
                                    // next tick moves on to the readiness query.
                                    netStream = tcpClient.GetStream();

                                    vnaConnectionState = VnaConnectionStateEnum.CONNECTED_NOT_READY;
                                }
                                else
                                {
                                    // On timeout the state stays NOT_CONNECTED, so the next tick
                                    // tries again with a new client.
                                    labelVnaInfo.Foreground = Brushes.Red;
                                    labelVnaInfo.Content = "VNA NOT CONNECTED";

                                    tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;
                                }
                            }
                            catch (Exception exception)
                            {
                                // Logged at Info, which the rules set up in the constructor send
                                // to the console only.
                                logger.Info(exception, "vna connection lost");

                                labelVnaInfo.Foreground = Brushes.Red;
                                labelVnaInfo.Content = "VNA NOT CONNECTED";

                                tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;
                            }

                            break;
                        }
                    case VnaConnectionStateEnum.CONNECTED_NOT_READY:
                        {
                            // Any reply containing "1" counts as ready; otherwise the state is
                            // unchanged and the query is repeated on the next tick.
                            if (sendReceive(netStream, tcpClient, "SYST:READy?").Contains("1"))
                            {
                                vnaConnectionState = VnaConnectionStateEnum.CONNECTED_READY;

                                // Stopped before the slow setup queries below, so the rest of this
                                // pass runs once per connection.
                                timerVnaReady.Stop();
                                timerVnaReady.IsEnabled = false;

                                //Get VNA information and display it in the app.

                                vna.idnString = sendReceive(netStream, tcpClient, "*IDN?");

                                try
                                {
                                    // A failure here is only logged; the fields of vna printed
                                    // below keep whatever values they already held.
                                    vna.PopulateInfo(vna.idnString);
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "populating vna info");
                                }

                                labelVnaInfo.Foreground = Brushes.Gray;
                                labelVnaInfo.Content = vna.modelString + "   SN:" + vna.serialNumberString + "   " + vna.versionString;

                                // We currently support only 4-Port VNAs models
                                var isModelSupported = false;

                                // Only the S4 family is accepted; S2, TR, R and any family not
                                // listed leave isModelSupported false.
                                if (vna.family == VnaFamilyEnum.S4)
                                {
                                    isModelSupported = true;
                                }
                                else if (vna.family == VnaFamilyEnum.S2)
                                {
                                    isModelSupported = false;
                                }
                                else if (vna.family == VnaFamilyEnum.TR)
                                {
                                    isModelSupported = false;
                                }
                                else if (vna.family == VnaFamilyEnum.R)
                                {
                                    isModelSupported = false;
                                }

                                if (isModelSupported == false)
                                {
                                    // Disables the UI, shows the error dialog and shuts the
                                    // application down. isShouldConfirmExit is cleared just before
                                    // Shutdown, and the return skips all remaining setup.
                                    enableUi(false, true);

                                    ModalDialog.ShowModalDialog("IconDialogError",
                                        "SORRY",
                                        "This Plug-in is not supported by the connected instrument.\n" +
                                        "Please contact CalteRio support at support@vendor.example or +1 555-0100.",
                                        ModalDialog.ModalDialogType.OK,
                                        ModalDialog.ModalDialogButton.BUTTON_1,
                                        true,
                                        "Button 1",
                                        "Button 2",
                                        "Button 3");

                                    isShouldConfirmExit = false;
                                    System.Windows.Application.Current.Shutdown();
                                    return;
                                }

                                isVnaSoftwareVersionHasCalibrationSaveAndLoadCommands = false;

                                try
                                {
                                    // Example: " v20.2.1/abc" trims to "v20.2.1/abc", drops every
                                    // "v" to "20.2.1/abc", and is cut at the slash found at index
                                    // 6 to "20.2.1". That is at least 20.1.3, so the flag becomes
                                    // true.
                                    string cleanedVersionForCompare = vna.versionString.Trim();
                                    cleanedVersionForCompare = cleanedVersionForCompare.Replace("v", string.Empty);

                                    int indexOfFirstSlash = cleanedVersionForCompare.LastIndexOf("/");

                                    // A slash at index 0 or no slash at all leaves the string
                                    // whole, and System.Version then parses it as is or throws.
                                    if (indexOfFirstSlash > 0)
                                    {
                                        cleanedVersionForCompare = cleanedVersionForCompare.Substring(0, indexOfFirstSlash);
                                    }

                                    System.Version vnaSoftwareVersion = new System.Version(cleanedVersionForCompare);
                                    System.Version minimumSoftwareVersion = new System.Version("20.1.3");

                                    if (vnaSoftwareVersion.CompareTo(minimumSoftwareVersion) >= 0)
                                    {
                                        isVnaSoftwareVersionHasCalibrationSaveAndLoadCommands = true;
                                    }
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "checking vna software version");
                                }

                                responseString = sendReceive(netStream, tcpClient, "SERVice:SWEep:FREQuency:MINimum?");

                                try
                                {
                                    // InvariantCulture keeps "." as the decimal point whatever the
                                    // PC's locale. The double is truncated to whole hertz, so
                                    // "1.5E9" gives 1500000000.
                                    vnaMinimumFrequency = (long)Double.Parse(responseString, CultureInfo.InvariantCulture);
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "parsing vna minimum frequency to a double");
                                }

                                responseString = sendReceive(netStream, tcpClient, "SERVice:SWEep:FREQuency:MAXimum?");

                                try
                                {
                                    vnaMaximumFrequency = (long)Double.Parse(responseString, CultureInfo.InvariantCulture);
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "parsing vna maximum frequency to a double");
                                }

                                // Runs only after both frequency limits are queried; the units and
                                // range checks that follow work on the configuration's current
                                // center frequencies.
                                updateVnaStartFrequency();
                                updateVnaStopFrequency();

                                configuration.StartingCenterFrequencyUnits = DisplayUtilities.GetFrequencyUnitsFromValueInHz(configuration.StartingCenterFrequency);
                                configuration.EndingCenterFrequencyUnits = DisplayUtilities.GetFrequencyUnitsFromValueInHz(configuration.EndingCenterFrequency);

                                setUnitButtonsState();

                                // Item1 is stored as the starting-frequency-too-low flag and Item2
                                // as the ending-frequency-too-high flag.
                                var isCenterFrequencyOutOfRange = validateCenterFrequencies(configuration, vnaMinimumFrequency, vnaMaximumFrequency);
                                isStartingCenterFrequencyToLo = isCenterFrequencyOutOfRange.Item1;
                                isEndingCenterFrequencyToHi = isCenterFrequencyOutOfRange.Item2;

                                // Source power minimum and maximum set the bounds for number input boxes on UI
                                responseString = sendReceive(netStream, tcpClient, "SERVice:SWEep:POWer:MINimum?");

                                try
                                {
                                    // Parsed without truncation because power is kept in
                                    // fractional units; a parse failure keeps the int.MinValue
                                    // marker.
                                    vnaMinimumSourcePower = Double.Parse(responseString, CultureInfo.InvariantCulture);
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "parsing vna minimum source power to an double");
                                }

                                responseString = sendReceive(netStream, tcpClient, "SERVice:SWEep:POWer:MAXimum?");

                                try
                                {
                                    vnaMaximumSourcePower = Double.Parse(responseString, CultureInfo.InvariantCulture);
                                }
                                catch (Exception exception)
                                {
                                    logger.Warn(exception, "parsing vna maximum source power to an double");
                                }

                                // Get VNA to known state
                                send(netStream, tcpClient, "SYSTem:PRESet", true);

                                // Initialize UI controls to their defaults
                                initMeasurementParameterUi();

                                // Runs after the preset and after the UI defaults are set, so the
                                // settings it sends to the instrument are not wiped by the preset.
                                configureVna();

                                // Advance to the main tab.
                                if (ThirdOrderIntercept.Properties.Settings.Default.dontShowIntroPage)
                                {
                                    tabControlMain.SelectedIndex = (int)PageIndexEnum.PageSetupMeasurement;
                                }
                                else
                                {
                                    tabControlMain.SelectedIndex = (int)PageIndexEnum.PageIntroduction;
                                }
                                stepPanel.IsEnabled = true;
                            }
                            else
                            {
                                // The state stays CONNECTED_NOT_READY, and the still-running timer
                                // asks again in 250 ms.
                                labelVnaInfo.Content = "VNA CONNECTED - NOT READY";
                            }

                            break;
                        }
                }
            }
        }
    }
}
