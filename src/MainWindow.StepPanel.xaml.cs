/*
 * Keeps the main window's step-by-step wizard in line with the tab page shown and with the VNA's
 * current settings. On each timer tick while the setup page is open, the code reads back the start
 * and stop frequency, IF bandwidth, sweep points and source power over the netStream and tcpClient
 * connection. Any value that differs is copied into the configuration and its text box. On the
 * setup, combiner, calibration, DUT and results pages, each tick also re-reads the receiver and
 * port power calibration states. Every tab change runs tabControlMain_SelectionChanged, which
 * refreshes the step panel radio buttons and then calls stepChanged; stepChanged winds down the
 * page being left and shows only the buttons of the page entered. The remaining methods set
 * ranges, formats and unit buttons for the measurement parameter boxes, converting between Hz and
 * the selected display units.
 */
namespace ThirdOrderIntercept
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Security.Cryptography;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using NLog;
    using OxyPlot;
    using OxyPlot.Series;
    using System.Dynamic;
    using BrateLor;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Called Functions

        /// <summary>
        /// Called periodically by the timer to query parameters shown on in the displayed gui.
        /// </summary>
        /// <param name="sender">Timer object.</param>
        /// <param name="e">Not used.</param>
        private void timerStatusUpdate_Tick(object sender, EventArgs e)
        {
            // No settings are polled on the waiting, settings or introduction pages, or when the
            // instrument is not connected and ready. Only the introduction page still queries.
            if (tabControlMain.SelectedIndex == (int)PageIndexEnum.PageWaitingForVna ||
                tabControlMain.SelectedIndex == indexOfSettingsPage ||
                tabControlMain.SelectedIndex == indexOfIntroductionPage ||
                vnaConnectionState != VnaConnectionStateEnum.CONNECTED_READY)
            {
                // Pages that are not polled show no message panel; it is hidden again on every
                // tick while they are shown.
                hideMessagePanel();
                // On the introduction page, query the vna identification string.

                if (tabControlMain.SelectedIndex == indexOfIntroductionPage)
                {
                    // The identification string on the introduction page is refreshed on every tick
                    // while that page is open.
                    vna.idnString = sendReceive(netStream, tcpClient, "*IDN?");
                }
            }
            else
            if (!vnaReceiverCalibratonBackgroundWorker.IsBusy &&
                !vnaSpectrumMeasurementBackgroundWorker.IsBusy &&
                !vnaIp3MeasurementBackgroundWorker.IsBusy)
            {
                // Only the setup page reads parameters back from the VNA; a value that differs
                // from the configuration overwrites it and its text box, so the configuration
                // follows the instrument's current settings.
                if (tabControlMain.SelectedIndex == indexOfSetupMeasurementPage)
                {
                    // Set when any read-back value differed; it gates the default buttons and the
                    // center frequency range recheck below.
                    bool configurationChanged = false;
                    string data = "";
                    int numberOfPoints = 0;
                    double parameterValue = 0;

                    // The non-short-circuit |= makes the stop frequency query run even when the
                    // start frequency already changed; with || the stop query would be skipped for
                    // that tick.
                    configurationChanged = updateVnaStartFrequency();
                    configurationChanged |= updateVnaStopFrequency();

                    // The reply is parsed with the invariant culture, so a decimal point is read
                    // correctly whatever the PC's regional settings are.
                    data = sendReceive(netStream, tcpClient, String.Format("SENSe{0}:BWIDth:RESolution?", vnaChannelNumber));
                    try
                    {
                        parameterValue = Double.Parse(data, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        logger.Info(ex, "parsing if bandwidth");
                        // An unreadable reply leaves the configured value as it is.
                        parameterValue = configuration.IfBandwidth;
                    }
                    // Doubles are compared exactly: a reply that parses to the stored value
                    // changes nothing, so the box is not rewritten on every tick.
                    if (parameterValue != configuration.IfBandwidth)
                    {
                        configuration.IfBandwidth = parameterValue;
                        // The configuration keeps Hz while the box shows the selected IF bandwidth
                        // units; for example, 1000 Hz appears as 1 with kHz selected.
                        textBoxIfBandwidth.Value = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.IfBandwidthUnits, configuration.IfBandwidth);
                        configurationChanged = true;
                    }

                    // Sweep point count; an unreadable reply falls back to the stored count, so
                    // nothing is reported as changed.
                    data = sendReceive(netStream, tcpClient, String.Format("SENSe{0}:SWEep:POINts?", vnaChannelNumber));
                    try
                    {
                        // int.Parse rejects a reply with a decimal part such as 201.0, which then
                        // also takes the fallback below.
                        numberOfPoints = int.Parse(data, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        logger.Info(ex, "parsing number of sweep points");
                        numberOfPoints = configuration.NumberOfPoints;
                    }
                    if (numberOfPoints != configuration.NumberOfPoints)
                    {
                        // The sweep point box takes the count as it is, with no unit conversion.
                        configuration.NumberOfPoints = numberOfPoints;
                        textBoxSweepPoints.Value = configuration.NumberOfPoints;
                        configurationChanged = true;
                    }

                    // The channel's source power level is read back and compared with
                    // configuration.DutGain, using the same fallback pattern as above.
                    data = sendReceive(netStream, tcpClient, String.Format("SOURce{0}:POWer:LEVel:IMMediate:AMPLitude?", vnaChannelNumber));
                    try
                    {
                        parameterValue = Double.Parse(data, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        logger.Info(ex, "parsing power level");
                        // A bad reply falls back to the stored value, so no change is reported.
                        parameterValue = configuration.DutGain;
                    }
                    if (parameterValue != configuration.DutGain)
                    {
                        configuration.DutGain = parameterValue;
                        // The gain box shows the stored value with its sign flipped, which matches
                        // its limits in initMeasurementParameterUi (the negated source power
                        // range); a stored -10 shows as +10.
                        textBoxDutGain.Value = -configuration.DutGain;
                        updateDutGainInputPowerAnnunciator(configuration);
                        configurationChanged = true;
                    }

                    // The default buttons and range flags are recomputed only after a change, so
                    // an unchanged instrument costs just the queries.
                    if (configurationChanged)
                    {
                        updateDefaultButtonsEnabledState();

                        // Checked against vnaMinimumFrequency and vnaMaximumFrequency using the
                        // frequencies just read back.
                        Tuple<bool, bool> isCenterFrequencyOutOfRange = validateCenterFrequencies(configuration, vnaMinimumFrequency, vnaMaximumFrequency);
                        isStartingCenterFrequencyToLo = isCenterFrequencyOutOfRange.Item1;
                        isEndingCenterFrequencyToHi = isCenterFrequencyOutOfRange.Item2;
                    }

                    // Runs on every setup page tick, whether or not anything changed.
                    updateMessagePanel();
                }

                // On the setup, power combiner, calibration, DUT and results pages, update displayed vna receiver and power calibration states.

                if ((tabControlMain.SelectedIndex == indexOfSetupMeasurementPage) ||
                    (tabControlMain.SelectedIndex == indexOfConnectPowerCombinerPage) ||
                    (tabControlMain.SelectedIndex == indexOfCalibrateVnaPortPowerPage) ||
                    (tabControlMain.SelectedIndex == indexOfCalibrateVnaReceiverPage) ||
                    (tabControlMain.SelectedIndex == indexOfConnectDutPage) ||
                    (tabControlMain.SelectedIndex == indexOfResultsPage))
                {
                    // Query for VNA receiver calibration state, and override existing state.

                    string isReceiverCalibratedString = sendReceive(netStream, tcpClient, String.Format("SENSe{0}:CORRection:RECeiver{1}:STATe?", vnaChannelNumber, 2));

                    // Any reply containing the character 1 counts as on: "1" gives true, while "0"
                    // or an empty reply gives false.
                    if (isReceiverCalibratedString.Contains("1"))
                    {
                        isVnaReceiverCalibrated = true;
                    }
                    else
                    {
                        isVnaReceiverCalibrated = false;
                    }

                    // Query for VNA Port 1 (DUT source port) power calibration state.  Note that 1 is defined to be DUT input/source, and 3 is defined to be DUT output/receiver.

                    string isPort1CalibratedString = sendReceive(netStream, tcpClient, String.Format("SOURce{0}:POWer:PORT{1}:CORRection:STATe?", vnaChannelNumber, 1));

                    // Same test as the receiver state, applied to the DUT source port.
                    if (isPort1CalibratedString.Contains("1"))
                    {
                        isPort1PowerCalibrated = true;
                    }
                    else
                    {
                        isPort1PowerCalibrated = false;
                    }

                    // Query for VNA Port 3 (DUT output port) power calibration state.  Note that 1 is defined to be DUT input/source, and 3 is defined to be DUT output/receiver.

                    string isPort3CalibratedString = sendReceive(netStream, tcpClient, String.Format("SOURce{0}:POWer:PORT{1}:CORRection:STATe?", vnaChannelNumber, 3));

                    // Same test again, applied to the DUT output port.
                    if (isPort3CalibratedString.Contains("1"))
                    {
                        isPort3PowerCalibrated = true;
                    }
                    else
                    {
                        isPort3PowerCalibrated = false;
                    }

                    // If the vna source power port calibration page is being displayed, update its indicator.

                    if (tabControlMain.SelectedIndex == indexOfCalibrateVnaPortPowerPage)
                    {
                        // Refreshed after the three flags above are read, so the page indicator
                        // shows this tick's states.
                        refreshCalibrateVnaPowerPage();
                    }

                    // If the vna receiver calibration tab is being displayed, update its indicator.

                    if (tabControlMain.SelectedIndex == indexOfCalibrateVnaReceiverPage)
                    {
                        refreshCalibrateVnaReceiverPage();
                    }

                    // Updated after the calibration flags, so the panel reflects the values just
                    // read.
                    updateMessagePanel();
                }
                else
                if (tabControlMain.SelectedIndex == indexOfViewSpectrumPage)
                {
                    // The spectrum page sends no queries here; only the message panel is
                    // refreshed.
                    updateMessagePanel();
                }
            }
        }

        /// <summary>
        /// Reads the VNA start frequency and turns it into the starting center frequency by adding
        /// the frequency offset; returns true only when that result differs from the configuration.
        /// Example: with an offset of 1,000,000 Hz, a reply of 99000000 gives 100,000,000 Hz.
        /// </summary>
        private bool updateVnaStartFrequency()
        {
            bool configurationChanged = false;
            string data = "";
            long parameterValue = 0;

            data = sendReceive(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:STARt?", vnaChannelNumber));
            try
            {
                // Double.Parse accepts exponent form such as 1E9; the cast then truncates toward
                // zero to whole Hz, so 1.0000000005E9 becomes 1000000000.
                parameterValue = (long)Double.Parse(data, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                logger.Info(ex, "parsing start frequency");
                // An unreadable reply leaves the configured value as it is.
                parameterValue = configuration.StartingCenterFrequency - configuration.FrequencyOffset;
            }

            // The fallback subtracts the offset first, so this addition restores the stored value
            // and no change is reported.
            parameterValue = parameterValue + configuration.FrequencyOffset;

            // A change refreshes the box in its selected units and also the frequency range
            // annunciator.
            if (parameterValue != configuration.StartingCenterFrequency)
            {
                configuration.StartingCenterFrequency = parameterValue;

                textBoxStartingCenterFrequency.Value = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits, configuration.StartingCenterFrequency);

                updateFrequencyRangeAnnunciator(configuration);
                configurationChanged = true;
            }
            return configurationChanged;
        }

        /// <summary>
        /// Mirror of updateVnaStartFrequency for the stop side: the ending center frequency is the
        /// VNA stop frequency minus the offset. Example: with an offset of 1,000,000 Hz, a reply of
        /// 2001000000 gives 2,000,000,000 Hz.
        /// </summary>
        private bool updateVnaStopFrequency()
        {
            bool configurationChanged = false;
            string data = "";
            long parameterValue = 0;

            data = sendReceive(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:STOP?", vnaChannelNumber));
            try
            {
                parameterValue = (long)Double.Parse(data, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                logger.Info(ex, "parsing start frequency");
                // Adding the offset here cancels the subtraction below, so an unreadable reply
                // leaves the ending center frequency unchanged.
                parameterValue = configuration.EndingCenterFrequency + configuration.FrequencyOffset;
            }

            parameterValue = parameterValue - configuration.FrequencyOffset;

            // Same change handling as the start side, using the ending frequency units.
            if (parameterValue != configuration.EndingCenterFrequency)
            {
                configuration.EndingCenterFrequency = parameterValue;

                textBoxEndingCenterFrequency.Value = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits, configuration.EndingCenterFrequency);

                updateFrequencyRangeAnnunciator(configuration);
                configurationChanged = true;
            }
            return configurationChanged;
        }
        #endregion
        #region Step Panel

        /// <summary>
        /// Disables all step panel buttons.
        /// </summary>
        private void disableAllStepPanelButtons()
        {
            // Only the enabled state is cleared; the checked state and visibility are left as they
            // are.
            radioButtonStepPanel_1.IsEnabled = false;
            radioButtonStepPanel_2.IsEnabled = false;
            radioButtonStepPanel_3.IsEnabled = false;
            radioButtonStepPanel_4.IsEnabled = false;
            radioButtonStepPanel_5.IsEnabled = false;
            radioButtonStepPanel_6.IsEnabled = false;
            radioButtonStepPanel_7.IsEnabled = false;
            radioButtonStepPanel_8.IsEnabled = false;
        }

        /// <summary>
        /// Updates the start panel for each tab control page.
        /// </summary>
        private void updateStepPanel()
        {
            // When the intro page is turned off, its step button is collapsed. The Back button on
            // the setup measurement page is hidden for the same reason.
            if (Properties.Settings.Default.dontShowIntroPage)
            {
                radioButtonStepPanel_1.Visibility = Visibility.Collapsed;
            }
            else
            {
                radioButtonStepPanel_1.Visibility = Visibility.Visible;
            }

            // Each page enables and checks its own step button and enables the next one. Nothing
            // here disables earlier buttons, so steps already reached stay selectable until the
            // default case or disableAllStepPanelButtons clears them.
            switch (tabControlMain.SelectedIndex)
            {
                case indexOfIntroductionPage:
                    hideMessagePanel();
                    radioButtonStepPanel_1.IsEnabled = true;
                    // Checking the button can raise radioButtonStepPanel_Checked, which maps it
                    // back to this same page index.
                    radioButtonStepPanel_1.IsChecked = true;
                    radioButtonStepPanel_2.IsEnabled = true;
                    break;
                case indexOfSetupMeasurementPage:
                    radioButtonStepPanel_2.IsEnabled = true;
                    radioButtonStepPanel_2.IsChecked = true;
                    radioButtonStepPanel_3.IsEnabled = true;
                    break;
                case indexOfConnectPowerCombinerPage:
                    radioButtonStepPanel_3.IsEnabled = true;
                    radioButtonStepPanel_3.IsChecked = true;
                    radioButtonStepPanel_4.IsEnabled = true;
                    break;
                case indexOfCalibrateVnaPortPowerPage:
                    radioButtonStepPanel_4.IsEnabled = true;
                    radioButtonStepPanel_4.IsChecked = true;
                    radioButtonStepPanel_5.IsEnabled = true;
                    break;
                case indexOfCalibrateVnaReceiverPage:
                    radioButtonStepPanel_5.IsEnabled = true;
                    radioButtonStepPanel_5.IsChecked = true;
                    radioButtonStepPanel_6.IsEnabled = true;
                    break;
                case indexOfConnectDutPage:
                    radioButtonStepPanel_6.IsEnabled = true;
                    radioButtonStepPanel_6.IsChecked = true;
                    radioButtonStepPanel_7.IsEnabled = true;
                    break;
                case indexOfViewSpectrumPage:
                    radioButtonStepPanel_7.IsEnabled = true;
                    radioButtonStepPanel_7.IsChecked = true;
                    radioButtonStepPanel_8.IsEnabled = true;
                    break;
                // The results step enables no further button; it refreshes the results tab
                // contents instead.
                case indexOfResultsPage:
                    radioButtonStepPanel_8.IsEnabled = true;
                    radioButtonStepPanel_8.IsChecked = true;
                    updateTabControlResults();
                    break;
                // The whole step panel is disabled while settings are open; stepChanged shows the
                // settings OK and Cancel buttons in its place.
                case indexOfSettingsPage:
                    stepPanel.IsEnabled = false;
                    hideMessagePanel();
                    break;
                // Any page without a case here disables and unchecks every step button and hides
                // the message panel.
                default:
                    stepPanel.IsEnabled = false;
                    messagePanel.Visibility = Visibility.Collapsed;
                    hideMessagePanel();
                    radioButtonStepPanel_1.IsEnabled = false;
                    radioButtonStepPanel_1.IsChecked = false;
                    radioButtonStepPanel_2.IsEnabled = false;
                    radioButtonStepPanel_2.IsChecked = false;
                    radioButtonStepPanel_3.IsEnabled = false;
                    radioButtonStepPanel_3.IsChecked = false;
                    radioButtonStepPanel_4.IsEnabled = false;
                    radioButtonStepPanel_4.IsChecked = false;
                    radioButtonStepPanel_5.IsEnabled = false;
                    radioButtonStepPanel_5.IsChecked = false;
                    radioButtonStepPanel_6.IsEnabled = false;
                    radioButtonStepPanel_6.IsChecked = false;
                    radioButtonStepPanel_7.IsEnabled = false;
                    radioButtonStepPanel_7.IsChecked = false;
                    radioButtonStepPanel_8.IsEnabled = false;
                    radioButtonStepPanel_8.IsChecked = false;
                    break;
            }
        }

        /// <summary>
        /// Step panel radio button event handler checked.
        /// </summary>
        /// <param name="sender">Radio button sender object.</param>
        /// <param name="e">Not used.</param>
        private void radioButtonStepPanel_Checked(object sender, RoutedEventArgs e)
        {
            // The first checked button, in order 1 to 8, decides the page; exceptions raised while
            // switching pages are only traced.
            try
            {
                // The Checked event can fire while the window is still being built, before
                // tabControlMain is assigned; the null test skips that case.
                if (tabControlMain != null)
                {
                    if (radioButtonStepPanel_1.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfIntroductionPage;
                    }
                    else
                    if (radioButtonStepPanel_2.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfSetupMeasurementPage;
                    }
                    else
                    if (radioButtonStepPanel_3.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfConnectPowerCombinerPage;
                    }
                    else
                    if (radioButtonStepPanel_4.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfCalibrateVnaPortPowerPage;
                    }
                    else
                    if (radioButtonStepPanel_5.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfCalibrateVnaReceiverPage;
                    }
                    else
                    if (radioButtonStepPanel_6.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfConnectDutPage;
                    }
                    else
                    if (radioButtonStepPanel_7.IsChecked == true)
                    {
                        tabControlMain.SelectedIndex = indexOfViewSpectrumPage;
                    }
                    else
                    if (radioButtonStepPanel_8.IsChecked == true)
                    {
                        // Step 8 goes through selectResultsPage instead of setting the index
                        // directly.
                        selectResultsPage();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Trace(ex);
            }
        }

        /// <summary>
        /// Tab control selection changed event handler.
        /// </summary>
        /// <param name="sender">Tab control object.</param>
        /// <param name="e">Not used.</param>
        private void tabControlMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the tab pages, such as list or
            // combo boxes; only the tab control's own change is handled.
            if (e.OriginalSource == tabControlMain)
            {
                // Both calls must run before the assignment below, because stepChanged reads
                // previousMainTabControlSelectedIndex as the page being left.
                updateStepPanel();
                stepChanged();
                previousMainTabControlSelectedIndex = tabControlMain.SelectedIndex;
                // returnFromSettingsIndex keeps the last page that was not the settings page, so
                // it still names the page the settings were opened from.
                if (tabControlMain.SelectedIndex != indexOfSettingsPage)
                {
                    returnFromSettingsIndex = previousMainTabControlSelectedIndex;
                }
             }
        }

        /// <summary>
        /// Handles a step change, due to selecting a page from the step panel, or pressing a navigation button.
        /// </summary>
        private void stepChanged()
        {
            // Set false when arriving from the settings page, so that returning to the results
            // page does not start a new intercept measurement.
            bool validNewTabIndex = true;

            // This first switch handles the page being left; the second switch below handles the
            // page entered.
            switch (previousMainTabControlSelectedIndex)
            {
                // Leaving the spectrum page cancels the stream read, then presets and
                // reconfigures the instrument. The intermodulation warning is kept only when
                // moving on to the results page.
                case indexOfViewSpectrumPage:
                    cancelReadStream();
                    presetVna();
                    configureVna();
                    if (tabControlMain.SelectedIndex != indexOfResultsPage)
                    {
                        // Clearing both the current and previous values keeps the low
                        // intermodulation warning from carrying over to other pages.
                        isIntermodulationLevelsTooLow = false;
                        isIntermodulationLevelsTooLowPrevious = isIntermodulationLevelsTooLow;
                        updateMessagePanel();
                    }
                    break;
                case indexOfResultsPage:
                    // Leaving the results page always clears the warning, whatever page comes
                    // next.
                    isIntermodulationLevelsTooLow = false;
                    isIntermodulationLevelsTooLowPrevious = isIntermodulationLevelsTooLow;
                    updateMessagePanel();
                    break;
                case indexOfSettingsPage:
                    validNewTabIndex = false;
                    break;
            }

            // turn off all step page activities.  Each step page turns on what steps are needed.

            stopSpectrumMeasurement();

            // Step 8 is disabled on every page change; only the spectrum and results pages
            // enable it again.
            radioButtonStepPanel_8.IsEnabled = false;

            // Every navigation control is reset to hidden or disabled here, then the switch below
            // turns on only what the entered page needs; a new control must be handled in both
            // places.
            buttonSettings.IsEnabled = true;
            gridNavigationButtonPanel.Visibility = Visibility.Visible;
            buttonBack.Visibility = Visibility.Collapsed;
            buttonNext.Visibility = Visibility.Collapsed;
            buttonBack.IsEnabled = false;
            buttonNext.IsEnabled = false;
            buttonLoadSetup.Visibility = Visibility.Collapsed;
            buttonSaveSetup.Visibility = Visibility.Collapsed;
            buttonStart.Visibility = Visibility.Collapsed;
            buttonExportSpectrumGraph.Visibility = Visibility.Collapsed;
            buttonExit.Visibility = Visibility.Collapsed;
            buttonSettingsOk.Visibility = Visibility.Collapsed;
            buttonSettingsCancel.Visibility = Visibility.Collapsed;
            panelTransportControls.Visibility = Visibility.Collapsed;
            buttonCalibrateVnaReceiver.Visibility = Visibility.Collapsed;
            // Hidden rather than collapsed, so the annunciator panel keeps its layout space on
            // pages that do not show it.
            panelAnnunciators.Visibility = Visibility.Hidden;

            switch (tabControlMain.SelectedIndex)
            {
                case indexOfIntroductionPage:
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    // Making Next the default button lets Enter advance the wizard on this page.
                    buttonNext.IsDefault = true;
                    break;
                case indexOfSetupMeasurementPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    // Back leads only to the introduction page, so it is shown only while that
                    // page is turned on.
                    if (!Properties.Settings.Default.dontShowIntroPage)
                    {
                        buttonBack.Visibility = Visibility.Visible;
                        buttonBack.IsEnabled = true;
                    }
                    buttonNext.IsDefault = true;
                    buttonLoadSetup.Visibility = Visibility.Visible;
                    break;
                case indexOfConnectPowerCombinerPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonBack.IsEnabled = true;
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    buttonNext.IsDefault = true;
                    break;
                case indexOfCalibrateVnaPortPowerPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonBack.IsEnabled = true;
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    // The calibration pages refresh their indicators on entry; the timer then
                    // keeps them current.
                    refreshCalibrateVnaPowerPage();
                    break;
                case indexOfCalibrateVnaReceiverPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonBack.IsEnabled = true;
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    buttonCalibrateVnaReceiver.Visibility = Visibility.Visible;
                    refreshCalibrateVnaReceiverPage();
                    break;
                case indexOfConnectDutPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonBack.IsEnabled = true;
                    buttonNext.Visibility = Visibility.Visible;
                    buttonNext.IsEnabled = true;
                    buttonSaveSetup.Visibility = Visibility.Visible;
                    buttonNext.IsDefault = true;
                    break;
                case indexOfViewSpectrumPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonBack.IsEnabled = true;
                    buttonExportSpectrumGraph.Visibility = Visibility.Visible;
                    buttonStart.Visibility = Visibility.Visible;
                    // Step 8 is enabled again here, because the disable above runs for this page
                    // too.
                    radioButtonStepPanel_8.IsEnabled = true;
                    // Called after stopSpectrumMeasurement above, so the stop always comes before
                    // the start.
                    startSpectrumMeasurement();
                    break;
                case indexOfResultsPage:
                    panelAnnunciators.Visibility = Visibility.Visible;
                    buttonBack.Visibility = Visibility.Visible;
                    buttonExit.Visibility = Visibility.Visible;
                    panelTransportControls.Visibility = Visibility.Visible;
                    radioButtonStepPanel_8.IsEnabled = true;

                    // Any other arrival on the results page starts a third-order intercept
                    // measurement.
                    if (validNewTabIndex)
                    {
                        startThirdOrderInterceptMeasurement();
                    }
                    break;
                case indexOfSettingsPage:
                    // The settings button is disabled while its own page is open.
                    buttonSettings.IsEnabled = false;
                    buttonSettingsOk.Visibility = Visibility.Visible;
                    buttonSettingsCancel.Visibility = Visibility.Visible;
                    break;
                default:
                    // Pages without a case here show no navigation buttons at all.
                    gridNavigationButtonPanel.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Back step button event handler.
        /// </summary>
        /// <param name="sender">Back step button sender object.</param>
        /// <param name="e">Not used.</param>
        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            // Back never goes below the introduction page, which is the first step.
            if (tabControlMain.SelectedIndex > indexOfIntroductionPage)
            {
                // Back and Next move by one tab index, so the tab pages must stay in step order
                // within the tab control.
                tabControlMain.SelectedIndex--;
            }
        }

        /// <summary>
        /// Next step button event handler.
        /// </summary>
        /// <param name="sender">Next step button sender object.</param>
        /// <param name="e">Not used.</param>
        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            // Next stops at the spectrum page. The results page is reached through the step
            // panel or the start button.
            if (tabControlMain.SelectedIndex < indexOfViewSpectrumPage)
            {
                // Relies on the same consecutive page order as Back.
                tabControlMain.SelectedIndex++;
            }
        }

        #endregion

        #region Hello Help Tab Page

        /// <summary>
        /// Check box checked changed event handler.
        /// </summary>
        /// <param name="sender">Check box sender object.</param>
        /// <param name="e">Not used.</param>
        private void checkBoxDontShowIntroPageAgain_Changed(object sender, RoutedEventArgs e)
        {
            // Saved at once so the choice persists across runs; updateStepPanel and stepChanged
            // read it to hide step 1 and the setup page's Back button.
            Properties.Settings.Default.dontShowIntroPage = (bool)checkBoxDontShowIntroPageAgain.IsChecked;
            Properties.Settings.Default.Save();
        }


        #endregion

        /// <summary>
        /// Initializes the graphical user interface (GUI) measurement parameters.
        /// </summary>
        private void initMeasurementParameterUi()
        {
            // The start and end boxes get limits narrowed by the frequency offset, plus a format
            // for their selected units.
            updateStartingCenterFrequencyMinMax();
            textBoxStartingCenterFrequency.FormatString = DisplayUtilities.GetFrequencyFormatString(configuration.StartingCenterFrequencyUnits, false, false);

            updateEndingCenterFrequencyMinMax();
            textBoxEndingCenterFrequency.FormatString = DisplayUtilities.GetFrequencyFormatString(configuration.EndingCenterFrequencyUnits, false, false);

            // The offset, step count, IF bandwidth and sweep point limits are fixed numbers set
            // directly on the boxes, with no unit conversion.
            textBoxFrequencyOffset.MinValue = 0;
            textBoxFrequencyOffset.MaxValue = 1000;
            textBoxFrequencyOffset.FormatString = DisplayUtilities.GetFrequencyFormatString(configuration.FrequencyOffsetUnits, false, false);

            textBoxNumberOfSteps.MinValue = 1;
            textBoxNumberOfSteps.MaxValue = 1000;

            textBoxIfBandwidth.MinValue = 1;
            textBoxIfBandwidth.MaxValue = 2000000;
            textBoxIfBandwidth.FormatString = DisplayUtilities.GetFrequencyFormatString(configuration.IfBandwidthUnits, false, false);

            textBoxSweepPoints.MinValue = 2;
            textBoxSweepPoints.MaxValue = 500001;

            // The gain limits are the source power limits negated and swapped; for example, a
            // source range of -30 to +10 gives -10 to +30.
            textBoxDutGain.MinValue = -vnaMaximumSourcePower;
            textBoxDutGain.MaxValue = -vnaMinimumSourcePower;
            // The format shows an explicit sign with one decimal: 5 shows as +5.0, -12.3 as -12.3,
            // and zero as +0.0 because zero uses the first section.
            textBoxDutGain.FormatString = "{0:+0.0;-0.0}";

            textBoxStartingInputPower.MinValue = vnaMinimumSourcePower;
            textBoxStartingInputPower.MaxValue = vnaMaximumSourcePower;
            textBoxStartingInputPower.FormatString = "{0:+0.0;-0.0}";
            // The input power defaults span the full source range, the start at the minimum and
            // the end at the maximum, overwriting any earlier values.
            configuration.DefaultStartingInputPower = vnaMinimumSourcePower;
            configuration.StartingInputPower = configuration.DefaultStartingInputPower;
            textBoxStartingInputPower.Value = configuration.StartingInputPower;

            textBoxEndingInputPower.MinValue = vnaMinimumSourcePower;
            textBoxEndingInputPower.MaxValue = vnaMaximumSourcePower;
            textBoxEndingInputPower.FormatString = "{0:+0.0;-0.0}";
            configuration.DefaultEndingInputPower = vnaMaximumSourcePower;
            configuration.EndingInputPower = configuration.DefaultEndingInputPower;
            textBoxEndingInputPower.Value = configuration.EndingInputPower;

            // Between 2 and 10 power points.
            textBoxInputPowerRangeSteps.MinValue = 2;
            textBoxInputPowerRangeSteps.MaxValue = 10;
        }

        /// <summary>
        /// Updates the controls' starting center frequency parameter.
        /// </summary>
        private void updateStartingCenterFrequencyMinMax()
        {
            // The center range is narrowed by the offset on both sides, because the VNA sweep runs
            // from the start center minus the offset to the end center plus the offset. For
            // example, a 10 MHz instrument minimum with a 1 MHz offset gives an 11 MHz lowest
            // center.
            textBoxStartingCenterFrequency.MinValue = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits, vnaMinimumFrequency + configuration.FrequencyOffset);
            textBoxStartingCenterFrequency.MaxValue = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits, vnaMaximumFrequency - configuration.FrequencyOffset);
        }

        /// <summary>
        /// Updates the controls' ending center frequency parameter.
        /// </summary>
        private void updateEndingCenterFrequencyMinMax()
        {
            // Same limits as the starting box, converted with the ending box's units.
            textBoxEndingCenterFrequency.MinValue = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits, vnaMinimumFrequency + configuration.FrequencyOffset);
            textBoxEndingCenterFrequency.MaxValue = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits, vnaMaximumFrequency - configuration.FrequencyOffset);
        }

        /// <summary>
        /// Sets the checked/unchecked state of the checkboxes next to the text boxes for their respective units.
        /// </summary>
        private void setUnitButtonsState()
        {
            // Set center frequency unit buttons.

            switch (configuration.StartingCenterFrequencyUnits)
            {
                // Center frequency units fall back to MHz for any value not listed.
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                    radioButtonStartingCenterFrequencyUnits_kHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                default:
                    radioButtonStartingCenterFrequencyUnits_MHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ:
                    radioButtonStartingCenterFrequencyUnits_GHz.IsChecked = true;
                    break;
            }

            switch (configuration.EndingCenterFrequencyUnits)
            {
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                    radioButtonEndingCenterFrequencyUnits_kHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                default:
                    radioButtonEndingCenterFrequencyUnits_MHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ:
                    radioButtonEndingCenterFrequencyUnits_GHz.IsChecked = true;
                    break;
            }

            // Set frequency offset unit buttons.

            switch (configuration.FrequencyOffsetUnits)
            {
                // Offset and IF bandwidth units fall back to kHz instead.
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ:
                    radioButtonFrequencyOffsetUnits_Hz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                default:
                    radioButtonFrequencyOffsetUnits_kHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                    radioButtonFrequencyOffsetUnits_MHz.IsChecked = true;
                    break;
            }

            // Set IF bandwidth unit buttons.

            switch (configuration.IfBandwidthUnits)
            {
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ:
                    radioButtonIfBandwidthUnits_Hz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                default:
                    radioButtonIfBandwidthUnits_kHz.IsChecked = true;
                    break;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                    radioButtonIfBandwidthUnits_MHz.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Frequency radio buttons checked event handler.
        /// </summary>
        /// <param name="sender">Hold radio button sender object.</param>
        /// <param name="e">Not used.</param>
        private void radioButtonStartingCenterFrequencyUnits_Checked(object sender, RoutedEventArgs e)
        {
            // The box still shows a typed value in the units checked before this change.
            DisplayUtilities.FrequencyUnitsEnum previousUnits = configuration.StartingCenterFrequencyUnits;

            // The newly checked button decides the new units; if none of the three is checked, the
            // units stay as they were.
            if (radioButtonStartingCenterFrequencyUnits_kHz.IsChecked == true)
            {
                configuration.StartingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            else
            if (radioButtonStartingCenterFrequencyUnits_MHz.IsChecked == true)
            {
                configuration.StartingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }
            else
            if (radioButtonStartingCenterFrequencyUnits_GHz.IsChecked == true)
            {
                configuration.StartingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ;
            }

            // The limits are recomputed first, so the box accepts the range in the new units.
            updateStartingCenterFrequencyMinMax();

            // When an edit finished without Enter, the typed value is still in the box in the old
            // units, so it is committed here. Without this step it would be lost when the value is
            // rewritten below.
            if (isStartingCenterFrequencyEditCompleteWasProcessed && !textBoxStartingCenterFrequency.IsEnterWasPressed)
            {
                isStartingCenterFrequencyEditCompleteWasProcessed = false;

                // Example: 1500 typed with MHz selected becomes 1,500,000,000 Hz, even after
                // switching to GHz.
                configuration.StartingCenterFrequency = DisplayUtilities.ConvertToHzFromSelectedUnits(previousUnits, textBoxStartingCenterFrequency.Value);

                // Keeps the start no higher than the end by raising the end to match.
                if (configuration.StartingCenterFrequency > configuration.EndingCenterFrequency)
                {
                    configuration.EndingCenterFrequency = configuration.StartingCenterFrequency;
                    textBoxEndingCenterFrequency.Value = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits, configuration.EndingCenterFrequency);
                }

                updateDefaultButtonsEnabledState();
            }

            // The format and value are redrawn in the new units from the Hz value; 1,500,000,000
            // Hz shows as 1.5 after switching to GHz.
            textBoxStartingCenterFrequency.FormatString = DisplayUtilities.GetFrequencyFormatString(configuration.StartingCenterFrequencyUnits, false, false);
            textBoxStartingCenterFrequency.Value = DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits, configuration.StartingCenterFrequency);

            // Passes the updated configuration to setVnaStartStopFrequencies, even when only the
            // units changed.
            setVnaStartStopFrequencies(configuration);
        }
    }
}
