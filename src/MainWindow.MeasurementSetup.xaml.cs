using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using NLog;

namespace ThirdOrderIntercept
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handler for <see cref="RadioButton"/> checked events
        /// </summary>
        /// <param name="sender"><see cref="RadioButton"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonEndingCenterFrequencyUnits_Checked(object sender, RoutedEventArgs e)
        {
            // The box still shows a typed value in the units checked before this change.
            BrateLor.DisplayUtilities.FrequencyUnitsEnum previousUnits = configuration.EndingCenterFrequencyUnits;

            // Get the radio button that is checked and update controls accordingly
            //
            if (radioButtonEndingCenterFrequencyUnits_kHz.IsChecked == true)
            {
                configuration.EndingCenterFrequencyUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            else if (radioButtonEndingCenterFrequencyUnits_MHz.IsChecked == true)
            {
                configuration.EndingCenterFrequencyUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }
            else if (radioButtonEndingCenterFrequencyUnits_GHz.IsChecked == true)
            {
                configuration.EndingCenterFrequencyUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ;
            }

            updateEndingCenterFrequencyMinMax();
            // A unit change only re-reads the text box when an edit was completed by leaving the
            // box rather than by Enter, because an Enter edit has already been stored in hertz.
            // The flag is cleared so the same edit is not applied twice.
            if (this.isEndingCenterFrequencyEditCompleteWasProcessed == true && !this.textBoxEndingCenterFrequency.IsEnterWasPressed)
            {
                this.isEndingCenterFrequencyEditCompleteWasProcessed = false;
                // The typed number is read in the units it was typed in, so 550 typed in MHz
                // before switching to GHz stays 550 MHz in hertz here.
                configuration.EndingCenterFrequency = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(previousUnits,
                                                                                                         textBoxEndingCenterFrequency.Value);

                // Keeps the rule that the starting center frequency never exceeds the ending one
                // by pulling the start down to meet the end.
                if (configuration.EndingCenterFrequency < configuration.StartingCenterFrequency)
                {
                    configuration.StartingCenterFrequency = configuration.EndingCenterFrequency;
                    textBoxStartingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits,
                                                                                                                             configuration.StartingCenterFrequency
                                                                                                                            );
                }

                updateDefaultButtonsEnabledState();
            }

            // The format string and value are refreshed after any stored change so the box shows
            // the hertz value in the new units, for example 550000000 Hz shown as 550 in MHz or
            // 0.55 in GHz.
            textBoxEndingCenterFrequency.FormatString = BrateLor.DisplayUtilities.GetFrequencyFormatString(configuration.EndingCenterFrequencyUnits,
                                                                                                                     false, false);
            textBoxEndingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits,
                                                                                                                     configuration.EndingCenterFrequency
                                                                                                                    );
            // Always resent, since the units switch may have changed the stored frequency.
            setVnaStartStopFrequencies(configuration);
        }

        /// <summary>
        /// Handler for <see cref="RadioButton"/> checked events
        /// </summary>
        /// <param name="sender"><see cref="RadioButton"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonFrequencyOffsetUnits_Checked(object sender, RoutedEventArgs e)
        {
            // The box still shows a typed value in the units checked before this change.
            BrateLor.DisplayUtilities.FrequencyUnitsEnum previousUnits = configuration.FrequencyOffsetUnits;

            // Get the radio button that is checked and update the candidate units buffer
            //
            if (radioButtonFrequencyOffsetUnits_Hz.IsChecked == true)
            {
                configuration.FrequencyOffsetUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ;
            }
            else if (radioButtonFrequencyOffsetUnits_kHz.IsChecked == true)
            {
                configuration.FrequencyOffsetUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            else if (radioButtonFrequencyOffsetUnits_MHz.IsChecked == true)
            {
                configuration.FrequencyOffsetUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }

            // Same guard as for the ending center frequency: only an edit finished by leaving the
            // box, not by Enter, is re-read in the new units.
            if (this.isFrequencyOffsetEditCompleteWasProcessed == true && !this.textBoxFrequencyOffset.IsEnterWasPressed)
            {
                this.isFrequencyOffsetEditCompleteWasProcessed = false;
                configuration.FrequencyOffset = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(previousUnits,
                                                                                                             textBoxFrequencyOffset.Value);
                updateDefaultButtonsEnabledState();
            }

            textBoxFrequencyOffset.FormatString = BrateLor.DisplayUtilities.GetFrequencyFormatString(configuration.FrequencyOffsetUnits,
                                                                                                                false, false);
            textBoxFrequencyOffset.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.FrequencyOffsetUnits,
                                                                                                            configuration.FrequencyOffset
                                                                                                           );

            // The offset narrows the allowed center frequency range at both ends, so both limits
            // are recalculated after it changes.
            updateStartingCenterFrequencyMinMax();
            updateEndingCenterFrequencyMinMax();

            setVnaStartStopFrequencies(configuration);
        }

        /// <summary>
        /// Handler for <see cref="RadioButton"/> checked events
        /// </summary>
        /// <param name="sender"><see cref="RadioButton"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonIfBandwidthUnits_Checked(object sender, RoutedEventArgs e)
        {
            // The box still shows a typed value in the units checked before this change.
            BrateLor.DisplayUtilities.FrequencyUnitsEnum previousUnits = configuration.IfBandwidthUnits;

            // Get the radio button that is checked and update the candidate units buffer
            //
            if (radioButtonIfBandwidthUnits_Hz.IsChecked == true)
            {
                configuration.IfBandwidthUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ;
            }
            else if (radioButtonIfBandwidthUnits_kHz.IsChecked == true)
            {
                configuration.IfBandwidthUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            else if (radioButtonIfBandwidthUnits_MHz.IsChecked == true)
            {
                configuration.IfBandwidthUnits = BrateLor.DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }

            // Same guard as the other unit handlers, applied to the IF bandwidth box.
            if (this.isIfBandwidthFrequencyEditCompleteWasProcessed == true && !this.textBoxIfBandwidth.IsEnterWasPressed)
            {
                this.isIfBandwidthFrequencyEditCompleteWasProcessed = false;
                configuration.IfBandwidth = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(previousUnits,
                                                                                                             this.textBoxIfBandwidth.Value);
                updateDefaultButtonsEnabledState();
            }

            this.textBoxIfBandwidth.FormatString = BrateLor.DisplayUtilities.GetFrequencyFormatString(configuration.IfBandwidthUnits,
                                                                                                                false, false);
            this.textBoxIfBandwidth.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.IfBandwidthUnits,
                                                                                                            configuration.IfBandwidth
                                                                                                           );
            // The bandwidth is sent on every unit change, even when the value in hertz is
            // unchanged.
            setVnaIfBandwidth(configuration.IfBandwidth);
        }

        /// <summary>
        /// Sets starting center frequency parameters to default values.
        /// </summary>
        private void setDefaultStartingCenterFrequency()
        {
            // Checking the MHz button raises its checked handler, which sets the units before the
            // value below is converted for display.
            radioButtonStartingCenterFrequencyUnits_MHz.IsChecked = true;
            
            // 500 MHz, the value updateDefaultButtonsEnabledState compares against.
            configuration.StartingCenterFrequency = BrateLor.Configuration.DefaultStartingCenterFrequency;
            textBoxStartingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits,
                                                                                                                     configuration.StartingCenterFrequency
                                                                                                                    );
            setVnaStartStopFrequencies(configuration);
        }

        /// <summary>
        /// Sets starting center frequency parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultStartingCenterFrequency_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultStartingCenterFrequency();
            this.updateDefaultButtonsEnabledState();
            // Clears any pending edit flag so a later unit change does not re-read the text box
            // over the default.
            this.isStartingCenterFrequencyEditCompleteWasProcessed = false;
        }

        /// <summary>
        /// Sets ending center frequency parameters to default values.
        /// </summary>
        private void setDefaultEndingCenterFrequency()
        {
            radioButtonEndingCenterFrequencyUnits_MHz.IsChecked = true;
            
            // 550 MHz, matched by the comparison in updateDefaultButtonsEnabledState.
            configuration.EndingCenterFrequency = BrateLor.Configuration.DefaultEndingCenterFrequency;
            textBoxEndingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits,
                                                                                                                 configuration.EndingCenterFrequency
                                                                                                                );
            setVnaStartStopFrequencies(configuration);
        }

        /// <summary>
        /// Sets ending center frequency parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultEndingCenterFrequency_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultEndingCenterFrequency();
            this.updateDefaultButtonsEnabledState();
            this.isEndingCenterFrequencyEditCompleteWasProcessed = false;
        }

        /// <summary>
        /// Sets frequency offset parameters to default values.
        /// </summary>
        private void setDefaultFrequencyOffset()
        {
            // The kHz units make the 100 kHz default display as 100.
            radioButtonFrequencyOffsetUnits_kHz.IsChecked = true;

            // 100 kHz, matched by the comparison in updateDefaultButtonsEnabledState.
            configuration.FrequencyOffset = BrateLor.Configuration.DefaultFrequencyOffset;
            textBoxFrequencyOffset.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.FrequencyOffsetUnits,
                                                                                                            configuration.FrequencyOffset
                                                                                                           );
            // The center frequency limits depend on the offset, so they are recalculated before
            // the sweep span is sent.
            updateStartingCenterFrequencyMinMax();
            updateEndingCenterFrequencyMinMax();

            setVnaStartStopFrequencies(configuration);
        }

        /// <summary>
        /// Sets frequency offset parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultFrequencyOffset_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultFrequencyOffset();
            this.updateDefaultButtonsEnabledState();
            this.isFrequencyOffsetEditCompleteWasProcessed = false;
        }

        /// <summary>
        /// Sets number of steps parameters to default values.
        /// </summary>
        private void setDefaultNumberOfSteps()
        {
            // 10 steps, matched by the comparison in updateDefaultButtonsEnabledState.
            configuration.NumberOfSteps = BrateLor.Configuration.DefaultNumberOfSteps;
            this.updateNumberOfStepsAnnunciator(configuration);

            textBoxNumberOfSteps.Value = configuration.NumberOfSteps;
        }

        /// <summary>
        /// Sets number of steps parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultNumberOfSteps_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultNumberOfSteps();
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Sets IF bandwidth parameters to default values.
        /// </summary>
        private void setDefaultIfBandwidth()
        {
            this.radioButtonIfBandwidthUnits_kHz.IsChecked = true;

            // 1 kHz in hertz, shown as 1 with the kHz units checked above and matched by the
            // comparison in updateDefaultButtonsEnabledState.
            configuration.IfBandwidth = BrateLor.Configuration.DefaultIfBandwidth;
            textBoxIfBandwidth.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.IfBandwidthUnits,
                                                                                                        configuration.IfBandwidth
                                                                                                       );

            this.setVnaIfBandwidth(configuration.IfBandwidth);
        }

        /// <summary>
        /// Sets IF bandwidth parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultIfBandwidth_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultIfBandwidth();
            this.updateDefaultButtonsEnabledState();
            this.isIfBandwidthFrequencyEditCompleteWasProcessed = false;
        }

        /// <summary>
        /// Sets sweep points parameter to default values.
        /// </summary>
        private void setDefaultSweepPoints()
        {
            // 401 points, matched by the comparison in updateDefaultButtonsEnabledState.
            configuration.NumberOfPoints = BrateLor.Configuration.DefaultNumberOfPoints;
            this.textBoxSweepPoints.Value = this.configuration.NumberOfPoints;

            this.setVnaNumberOfSweepPoints(configuration.NumberOfPoints);
        }

        /// <summary>
        /// Sets sweep points parameter to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultSweepPoints_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultSweepPoints();
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Sets DUT gain parameter to default values.
        /// </summary>
        private void setDefaultDutGain()
        {
            // The gain is stored with its sign flipped relative to the text box and sent as the
            // source power level, so a gain of 0 dB sets a level of 0.
            configuration.DutGain = BrateLor.Configuration.DefaultDutGain;
            // The box shows the gain, which is the negation of the stored value.
            this.textBoxDutGain.Value = -configuration.DutGain;
            this.setVnaPowerLevel(this.configuration.DutGain);
            this.updateDutGainInputPowerAnnunciator(this.configuration);
        }

        /// <summary>
        /// Sets DUT gain parameter to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultDutGain_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultDutGain();
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Sets input power range parameters to default values.
        /// </summary>
        private void setDefaultInputPowerRange()
        {
            configuration.StartingInputPower = configuration.DefaultStartingInputPower;
            this.textBoxStartingInputPower.Value = configuration.StartingInputPower;

            configuration.EndingInputPower = configuration.DefaultEndingInputPower;
            this.textBoxEndingInputPower.Value = configuration.EndingInputPower;

            // Three power steps, matched by the comparison in updateDefaultButtonsEnabledState.
            this.configuration.InputPowerRangeSteps = BrateLor.Configuration.DefaultInputPowerRangeSteps;
            this.textBoxInputPowerRangeSteps.Value = this.configuration.InputPowerRangeSteps;

            this.updateDutGainInputPowerAnnunciator(this.configuration);
        }

        /// <summary>
        /// Sets input power range parameters to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultInputPowerRange_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultInputPowerRange();
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Sets combiner loss parameter to default values.
        /// </summary>
        private void setDefaultCombinerLoss()
        {
        }

        /// <summary>
        /// Sets combiner loss parameter to default values when the default button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultCombinerLoss_Click(object sender, RoutedEventArgs e)
        {
            this.setDefaultCombinerLoss();
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Sets all measurement parameters to default values when the default all button is pressed.
        /// </summary>
        /// <param name="sender"><see cref="Button"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void buttonDefaultAll_Click(object sender, RoutedEventArgs e)
        {
            // The UI is disabled while the confirmation dialog is open and re-enabled on either
            // answer.
            this.enableUi(false, true);

            // BUTTON_1 is the yes answer; BUTTON_2 is the preselected button, so pressing Enter
            // declines.
            if (this.ModalDialog.ShowModalDialog("IconDialogQuestion", "DEFAULT THE MEASUREMENT PARAMETERS", "Are you sure you want to default all measurement parameters?",
                                                 User_Controls.ModalDialog.ModalDialogType.YES_NO, User_Controls.ModalDialog.ModalDialogButton.BUTTON_2,
                                                 true, "Button 1", "Button 2", "Button 3"
                                                ) == User_Controls.ModalDialog.ModalDialogButton.BUTTON_1)
            {
                // The start and end are set one after another without the ordering check used by
                // the edit handlers. Their defaults, 500 MHz then 550 MHz, already keep start at
                // or below end.
                this.setDefaultStartingCenterFrequency();
                this.setDefaultEndingCenterFrequency();
                this.setDefaultFrequencyOffset();
                this.setDefaultNumberOfSteps();
                this.setDefaultIfBandwidth();
                this.setDefaultSweepPoints();

                // Only the block for the active input power selection is defaulted; the other
                // keeps its values.
                switch (configuration.InputPowerSelection)
                {
                    case BrateLor.Configuration.InputPowerSelectionEnum.GAIN:
                        this.setDefaultDutGain();
                        break;

                    case BrateLor.Configuration.InputPowerSelectionEnum.RANGE:
                        this.setDefaultInputPowerRange();
                        break;
                }

                this.setDefaultCombinerLoss();

                this.updateDefaultButtonsEnabledState();
            }

            this.enableUi(true, true);
        }

        /// <summary>
        /// Updates buttons to emphasize available default selections.
        /// </summary>
        private void updateDefaultButtonsEnabledState()
        {
            // The null check guards calls made before the window's controls exist, such as checked
            // events raised while the layout is loading.
            if (this.buttonDefaultAll != null)
            {
                // Default All starts disabled and is enabled as soon as any single parameter
                // differs from its default.
                this.buttonDefaultAll.IsEnabled = false;

                // While vnaMinimumFrequency is still long.MinValue the analyzer limits are
                // unknown, so the frequency default buttons stay off.
                if ((vnaMinimumFrequency == long.MinValue) || (configuration.StartingCenterFrequency == BrateLor.Configuration.DefaultStartingCenterFrequency))
                {
                    this.buttonDefaultStartingCenterFrequency.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultStartingCenterFrequency.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                if ((vnaMaximumFrequency == long.MinValue) || (configuration.EndingCenterFrequency == BrateLor.Configuration.DefaultEndingCenterFrequency))
                {
                    this.buttonDefaultEndingCenterFrequency.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultEndingCenterFrequency.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                if (configuration.FrequencyOffset == BrateLor.Configuration.DefaultFrequencyOffset)
                {
                    this.buttonDefaultFrequencyOffset.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultFrequencyOffset.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                if (configuration.NumberOfSteps == BrateLor.Configuration.DefaultNumberOfSteps)
                {
                    this.buttonDefaultNumberOfSteps.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultNumberOfSteps.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                if (configuration.IfBandwidth == BrateLor.Configuration.DefaultIfBandwidth)
                {
                    this.buttonDefaultIfBandwidth.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultIfBandwidth.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                if (configuration.NumberOfPoints == BrateLor.Configuration.DefaultNumberOfPoints)
                {
                    this.buttonDefaultSweepPoints.IsEnabled = false;
                }
                else
                {
                    this.buttonDefaultSweepPoints.IsEnabled = true;
                    this.buttonDefaultAll.IsEnabled = true;
                }

                // Only the active mode's default button can be enabled; the other mode's button is
                // always disabled.
                switch (configuration.InputPowerSelection)
                {
                    case BrateLor.Configuration.InputPowerSelectionEnum.GAIN:
                        if (configuration.DutGain == BrateLor.Configuration.DefaultDutGain)
                        {
                            this.buttonDefaultDutGain.IsEnabled = false;
                        }
                        else
                        {
                            this.buttonDefaultDutGain.IsEnabled = true;
                            this.buttonDefaultAll.IsEnabled = true;
                        }

                        this.buttonDefaultInputPowerRange.IsEnabled = false;
                        break;

                    case BrateLor.Configuration.InputPowerSelectionEnum.RANGE:
                        this.buttonDefaultDutGain.IsEnabled = false;

                        if ((configuration.StartingInputPower == configuration.DefaultStartingInputPower) &&
                            (configuration.EndingInputPower == configuration.DefaultEndingInputPower) &&
                            (configuration.InputPowerRangeSteps == BrateLor.Configuration.DefaultInputPowerRangeSteps)
                           )
                        {
                            this.buttonDefaultInputPowerRange.IsEnabled = false;
                        }
                        else
                        {
                            this.buttonDefaultInputPowerRange.IsEnabled = true;
                            this.buttonDefaultAll.IsEnabled = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxStartingCenterFrequency_EditComplete(object sender, EventArgs e)
        {
            // The edit flag is set only when the value changed, so a later unit switch re-reads
            // the box only after a real edit.
            long f = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(configuration.StartingCenterFrequencyUnits, textBoxStartingCenterFrequency.Value);
            if (f != configuration.StartingCenterFrequency) this.isStartingCenterFrequencyEditCompleteWasProcessed = true;
            configuration.StartingCenterFrequency = f;

            // Keeps the start at or below the end by raising the end to match.
            if (configuration.StartingCenterFrequency > configuration.EndingCenterFrequency)
            {
                configuration.EndingCenterFrequency = configuration.StartingCenterFrequency;
                textBoxEndingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits,
                                                                                                                       configuration.EndingCenterFrequency
                                                                                                                      );
            }

            this.setVnaStartStopFrequencies(configuration);
            updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="NumericDoubleTextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxEndingCenterFrequency_EditComplete(object sender, EventArgs e)
        {
            long f = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(configuration.EndingCenterFrequencyUnits, textBoxEndingCenterFrequency.Value);
            if (f != configuration.EndingCenterFrequency) this.isEndingCenterFrequencyEditCompleteWasProcessed = true;
            configuration.EndingCenterFrequency = f;

            // Keeps the end at or above the start by lowering the start to match.
            if (configuration.EndingCenterFrequency < configuration.StartingCenterFrequency)
            {
                configuration.StartingCenterFrequency = configuration.EndingCenterFrequency;
                textBoxStartingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits,
                                                                                                                         configuration.StartingCenterFrequency
                                                                                                                        );
            }

            this.setVnaStartStopFrequencies(configuration);
            updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="NumericDoubleTextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxFrequencyOffset_EditComplete(object sender, EventArgs e)
        {
            long f = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(configuration.FrequencyOffsetUnits, textBoxFrequencyOffset.Value);
            if (f != configuration.FrequencyOffset) this.isFrequencyOffsetEditCompleteWasProcessed = true;
            configuration.FrequencyOffset = f;

            this.setVnaStartStopFrequencies(configuration);
            updateDefaultButtonsEnabledState();

            // The sweep is sent before the center frequency limits are recalculated for the new
            // offset.
            updateStartingCenterFrequencyMinMax();
            updateEndingCenterFrequencyMinMax();
        }

        /// <summary>
        /// Handler for <see cref="NumericIntegerTextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxNumberOfSteps_EditComplete(object sender, EventArgs e)
        {
            this.configuration.NumberOfSteps = this.textBoxNumberOfSteps.Value;
            this.updateNumberOfStepsAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="NumericDoubleTextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxIfBandwidth_EditComplete(object sender, EventArgs e)
        {
            // The bandwidth in hertz is rounded to a whole long here, although the configuration
            // stores it as a double.
            long f = BrateLor.DisplayUtilities.ConvertToHzFromSelectedUnits(configuration.IfBandwidthUnits, textBoxIfBandwidth.Value);
            if (f != configuration.IfBandwidth) this.isIfBandwidthFrequencyEditCompleteWasProcessed = true;
            configuration.IfBandwidth = f;

            this.setVnaIfBandwidth(configuration.IfBandwidth);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="NumericIntegerTextBox"/> edit complete events
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxSweepPoints_EditComplete(object sender, EventArgs e)
        {
            configuration.NumberOfPoints = textBoxSweepPoints.Value;
            this.setVnaNumberOfSweepPoints(configuration.NumberOfPoints);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="RadioButton"/> checked events
        /// </summary>
        /// <param name="sender"><see cref="RadioButton"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonInputPowerSelection_Checked(object sender, RoutedEventArgs e)
        {
            // Get the radio button that is checked and update controls accordingly
            //
            if (this.radioButtonInputPowerSelectionDutGain.IsChecked == true)
            {
                configuration.InputPowerSelection = BrateLor.Configuration.InputPowerSelectionEnum.GAIN;
            }
            else
            {
                configuration.InputPowerSelection = BrateLor.Configuration.InputPowerSelectionEnum.RANGE;
            }

            this.updateDutGainInputPowerAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events.
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxDutGain_EditComplete(object sender, EventArgs e)
        {
            // The gain is negated so the source level is set to minus the gain. For example, a 20
            // dB gain gives a -20 dBm level.
            configuration.DutGain = -this.textBoxDutGain.Value;
            this.setVnaPowerLevel(configuration.DutGain);

            this.updateDutGainInputPowerAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events.
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxStartingInputPower_EditComplete(object sender, EventArgs e)
        {
            configuration.StartingInputPower = this.textBoxStartingInputPower.Value;
            // Keeps the input power range ordered by raising the ending power to the start.
            if (configuration.StartingInputPower > configuration.EndingInputPower)
            {
                configuration.EndingInputPower = configuration.StartingInputPower;
                this.textBoxEndingInputPower.Value = configuration.EndingInputPower;
            }

            this.updateDutGainInputPowerAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events.
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxEndingInputPower_EditComplete(object sender, EventArgs e)
        {
            configuration.EndingInputPower = this.textBoxEndingInputPower.Value;
            // Keeps the range ordered by lowering the starting power to the end.
            if (configuration.EndingInputPower < configuration.StartingInputPower)
            {
                configuration.StartingInputPower = configuration.EndingInputPower;
                this.textBoxStartingInputPower.Value = configuration.StartingInputPower;
            }

            this.updateDutGainInputPowerAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events.
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxInputPowerRangeSteps_EditComplete(object sender, EventArgs e)
        {
            configuration.InputPowerRangeSteps = this.textBoxInputPowerRangeSteps.Value;
            this.updateDutGainInputPowerAnnunciator(configuration);
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for <see cref="TextBox"/> edit complete events.
        /// </summary>
        /// <param name="sender"><see cref="TextBox"/> object that generated the event.</param>
        /// <param name="e">Event arguments</param>
        private void textBoxCombinerLoss_EditComplete(object sender, EventArgs e)
        {
            this.updateDefaultButtonsEnabledState();
        }

        /// <summary>
        /// Handler for measurement parameter <see cref="TextBox"/> got focus events.
        /// </summary>
        /// <param name="sender">Object that generated the event.</param>
        /// <param name="e">Event arguments.</param>
        private void textBoxMeasurementParameter_GotFocus(object sender, RoutedEventArgs e)
        {
            // While a parameter box has focus, Enter must finish the edit rather than press Next.
            // The edit flags reset so that only edits made during this focus count.
            this.buttonNext.IsDefault = false;
            this.isStartingCenterFrequencyEditCompleteWasProcessed = false;
            this.isEndingCenterFrequencyEditCompleteWasProcessed = false;
            this.isFrequencyOffsetEditCompleteWasProcessed = false;
            this.isIfBandwidthFrequencyEditCompleteWasProcessed = false;
        }

        /// <summary>
        /// Handler for measurement parameter <see cref="TextBox"/> lost focus events.
        /// </summary>
        /// <param name="sender">Object that generated the event.</param>
        /// <param name="e">Event arguments.</param>
        private void textBoxMeasurementParameter_LostFocus(object sender, RoutedEventArgs e)
        {
            // Once focus leaves the box, Enter presses Next again.
            this.buttonNext.IsDefault = true;
        }

        /// <summary>
        /// Sends command to VNA to set VNA configuration's start and stop frequencies and updates the frequency range and offset annunciators
        /// </summary>
        /// <param name="c">Configuration data</param>
        private void setVnaStartStopFrequencies(BrateLor.Configuration c)
        {
            // The analyzer sweeps from the lowest lower tone to the highest upper tone, so the
            // span is widened by the offset on both sides. Example: centers 500 MHz to 550 MHz
            // with a 100 kHz offset give start 499.9 MHz and stop 550.1 MHz.
            long newStartFrequency = c.StartingCenterFrequency - c.FrequencyOffset;
            this.send(netStream, tcpClient, string.Format("SENSe{0}:FREQuency:STARt {1}", this.vnaChannelNumber, newStartFrequency), true);

            long newStopFrequency = c.EndingCenterFrequency + c.FrequencyOffset;
            this.send(netStream, tcpClient, string.Format("SENSe{0}:FREQuency:STOP {1}", this.vnaChannelNumber, newStopFrequency), true);

            this.updateFrequencyRangeAnnunciator(c);
            this.updateFrequencyOffsetAnnunciator(c);

            // Item1 flags a starting center frequency too low for the analyzer and Item2 an ending
            // one too high, both judged against the analyzer's frequency limits with the offset
            // already applied.
            Tuple<bool, bool> isCenterFrequencyOutOfRange = this.validateCenterFrequencies(c, this.vnaMinimumFrequency, this.vnaMaximumFrequency);
            this.isStartingCenterFrequencyToLo = isCenterFrequencyOutOfRange.Item1;
            this.isEndingCenterFrequencyToHi = isCenterFrequencyOutOfRange.Item2;
        }

        /// <summary>
        /// Sets VNA IF bandwidth.
        /// </summary>
        /// <param name="ifBandwidthVal">IF bandwidth value.</param>
        private void setVnaIfBandwidth(double ifBandwidthVal)
        {
            this.send(netStream, tcpClient, string.Format("SENSe{0}:BWIDth:RESolution {1}", this.vnaChannelNumber, ifBandwidthVal), true);
        }

        /// <summary>
        /// Sets VNA sweep points.
        /// </summary>
        /// <param name="numberOfPointsVal">Sweep points value.</param>
        private void setVnaNumberOfSweepPoints(int numberOfPointsVal)
        {
            this.send(netStream, tcpClient, string.Format("SENSe{0}:SWEep:POINts {1}", this.vnaChannelNumber, numberOfPointsVal), true);
        }

        /// <summary>
        /// Sets VNA power level.
        /// </summary>
        /// <param name="level">Power level.</param>
        private void setVnaPowerLevel(double level)
        {
            // The same level goes to the main source and to auxiliary port 3, which is selected
            // first so the following amplitude command applies to it.
            this.send(netStream, tcpClient, string.Format("SOURce{0}:POWer:LEVel:IMMediate:AMPLitude {1}", this.vnaChannelNumber, level), true);

            // Set Port 3 auxiliary power level
            //
            this.send(netStream, tcpClient, string.Format("SOURce{0}:AUXiliary:PORT {1}", this.vnaChannelNumber, "3"), true);

            this.send(netStream, tcpClient, string.Format("SOURce{0}:AUXiliary:POWer:AMPLitude {1}", this.vnaChannelNumber, level), true);
        }

        /// <summary>
        /// Gets name of configuration file to load, and validates and loads configuration information to update UI.
        /// </summary>
        /// <param name="sender">Button object that generated the event.</param>
        /// <param name="e">Event arguments.</param>
        private void buttonLoadSetup_Click(object sender, RoutedEventArgs e)
        {
            this.openConfigurationFileDialog.InitialDirectory = Properties.Settings.Default.configurationFileDirectoryTargetPath;
            this.openConfigurationFileDialog.FileName = "";
            if (this.openConfigurationFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder is remembered for the next open or save dialog.
                Properties.Settings.Default.configurationFileDirectoryTargetPath = System.IO.Path.GetDirectoryName(this.openConfigurationFileDialog.FileName);
                Properties.Settings.Default.Save();

                // The analyzer loads the file itself before the tool reads it, so the analyzer
                // setup is applied even when the file has no intercept section.
                this.send(netStream, tcpClient, string.Format("MMEMory:LOAD \"{0}\"", openConfigurationFileDialog.FileName), true);
                try
                {
                    // The analyzer is reconfigured only when the file has an intercept settings
                    // section. Errors in reading are logged and shown, and the analyzer keeps the
                    // setup already loaded.
                    if (this.configuration.Read(openConfigurationFileDialog.FileName))
                    {
                        if (configuration.IsIp3SettingsSectionFound)
                        {
                            this.presetVna();
                            this.configureVna();

                            this.setUnitButtonsState();
                        }
                    }
                    else
                    {
                        this.enableUi(false, true);
                        this.ModalDialog.ShowModalDialog("IconDialogInfo", "IMPORTANT", "The selected file does not contain Third Order Intercept configuration. Only VNA configuration was loaded.",
                                                         User_Controls.ModalDialog.ModalDialogType.OK, User_Controls.ModalDialog.ModalDialogButton.BUTTON_1,
                                                         true, "Button 1", "Button 2", "Button 3"
                                                        );
                        this.enableUi(true, true);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "reading vna configuration file");

                    this.enableUi(false, true);
                    this.ModalDialog.ShowModalDialog("IconDialogError", "COULD NOT LOAD", $"The Third Order Intercept configuration could not be read due to the following error:{Environment.NewLine}{ex.Message}",
                                                     User_Controls.ModalDialog.ModalDialogType.OK, User_Controls.ModalDialog.ModalDialogButton.BUTTON_1);
                    this.enableUi(true, true);
                }
            }
        }

        /// <summary>
        /// Gets pathname for new configuration file to save configuration information.
        /// </summary>
        /// <param name="sender">Button object that generated the event.</param>
        /// <param name="e">Event arguments.</param>
        private void buttonSaveSetup_Click(object sender, RoutedEventArgs e)
        {
            this.saveConfigurationFileDialog.InitialDirectory = Properties.Settings.Default.configurationFileDirectoryTargetPath;
            this.saveConfigurationFileDialog.FileName = "";
            if (this.saveConfigurationFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.saveIp3Configuration(saveConfigurationFileDialog.FileName);
            }
        }

        /// <summary>
        /// Appends configuration properties to VNA configuration file.
        /// </summary>
        /// <param name="path">Configuration file pathname.</param>
        private void saveIp3Configuration(string path)
        {
            Properties.Settings.Default.configurationFileDirectoryTargetPath = System.IO.Path.GetDirectoryName(path);
            Properties.Settings.Default.Save();

            // The current store type is read and restored afterwards, so saving the full state
            // leaves the analyzer's store type as it was.
            string storeSelectionState = this.sendReceive(netStream, tcpClient, "MMEMory:STORe:STYPe?");
            this.send(netStream, tcpClient, string.Format("MMEMory:STORe:STYPe {0}", "CSTate"), true);

            // The analyzer writes its state to the path first, and the intercept settings are then
            // appended to that same file.
            this.send(netStream, tcpClient, string.Format("MMEMory:STORe:STATe \"{0}\"", path), true);

            this.send(netStream, tcpClient, string.Format("MMEMory:STORe:STYPe {0}", storeSelectionState), true);

            try
            {
                // The analyzer model and the saved IP address and port are appended along with the
                // settings, and errors are logged and shown.
                this.configuration.Append(saveConfigurationFileDialog.FileName, this.vna, Properties.Settings.Default.ipAddress, Properties.Settings.Default.portNumber);
            }
            catch (Exception e)
            {
                logger.Error(e, "appending vna configuration file");

                this.enableUi(false, true);
                this.ModalDialog.ShowModalDialog("IconDialogError", "COULD NOT SAVE", $"The Third Order Intercept configuration could not be saved due to the following error:{Environment.NewLine}{e.Message}",
                                                 User_Controls.ModalDialog.ModalDialogType.OK, User_Controls.ModalDialog.ModalDialogButton.BUTTON_1);
                this.enableUi(true, true);
                // The settings are still unsaved, so the save-needed flag stays set.
                return;
            }

            // The save-needed flag is cleared once the settings are appended.
            this.isShouldSaveSetup = false;
        }
    }
}
