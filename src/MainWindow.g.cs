#pragma warning disable 1591

namespace ThirdOrderIntercept {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #pragma warning disable 649
        #pragma warning restore 649
        
        
        #line 17 "..\..\..\..\MainWindow.xaml"
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal ThirdOrderIntercept.MainWindow WindowMain;
        
        #line default
        #line hidden
        
        
        #line 22 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridApplicationTitlePanel;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonHelp;
        
        #line default
        #line hidden
        
        
        #line 29 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonSettings;
        
        #line default
        #line hidden
        
        
        #line 34 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridStatusStrip;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelVnaInfo;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelAppVersion;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid leftPanel;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel stepPanel;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_1;
        
        #line default
        #line hidden
        
        
        #line 57 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_2;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_3;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_4;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_5;
        
        #line default
        #line hidden
        
        
        #line 61 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_6;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_7;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStepPanel_8;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border messagePanel;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelMessagePanel;
        
        #line default
        #line hidden
        
        
        #line 77 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Shapes.Rectangle horizontalLineMessagePanel;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RichTextBox textBoxMessagePanel;
        
        #line default
        #line hidden
        
        
        #line 91 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Documents.List listMessages;
        
        #line default
        #line hidden
        
        
        #line 103 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridNavigationButtonPanel;
        
        #line default
        #line hidden
        
        
        #line 108 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonLoadSetup;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonSaveSetup;
        
        #line default
        #line hidden
        
        
        #line 117 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel panelTransportControls;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonStartIp3Measurement;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonStopIp3Measurement;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonRepeatIp3Measurement;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonExportResults;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonExportSpectrumGraph;
        
        #line default
        #line hidden
        
        
        #line 146 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonCalibrateVnaReceiver;
        
        #line default
        #line hidden
        
        
        #line 149 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonBack;
        
        #line default
        #line hidden
        
        
        #line 152 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonNext;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonStart;
        
        #line default
        #line hidden
        
        
        #line 159 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonSettingsOk;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonSettingsCancel;
        
        #line default
        #line hidden
        
        
        #line 164 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonExit;
        
        #line default
        #line hidden
        
        
        #line 168 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridRightPanel;
        
        #line default
        #line hidden
        
        
        #line 173 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel panelAnnunciators;
        
        #line default
        #line hidden
        
        
        #line 178 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelFrequencyRangeAnnunciator;
        
        #line default
        #line hidden
        
        
        #line 179 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelNumberOfStepsAnnunciator;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelFrequencyOffsetAnnunciator;
        
        #line default
        #line hidden
        
        
        #line 181 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelDutGainAnnunciator;
        
        #line default
        #line hidden
        
        
        #line 182 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label labelCautionErrorAnnunciator;
        
        #line default
        #line hidden
        
        
        #line 205 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabControl tabControlMain;
        
        #line default
        #line hidden
        
        
        #line 210 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabItemWaitingForVna;
        
        #line default
        #line hidden
        
        
        #line 217 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabItemIntroduction;
        
        #line default
        #line hidden
        
        
        #line 220 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid lowerLabelIntroduction;
        
        #line default
        #line hidden
        
        
        #line 235 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox checkBoxDontShowIntroPageAgain;
        
        #line default
        #line hidden
        
        
        #line 240 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStepIntroduction;
        
        #line default
        #line hidden
        
        
        #line 256 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabStep1;
        
        #line default
        #line hidden
        
        
        #line 262 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep1;
        
        #line default
        #line hidden
        
        
        #line 266 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep1;
        
        #line default
        #line hidden
        
        
        #line 270 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelStartingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 274 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxStartingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 277 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStartingCenterFrequencyUnits_kHz;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStartingCenterFrequencyUnits_MHz;
        
        #line default
        #line hidden
        
        
        #line 279 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonStartingCenterFrequencyUnits_GHz;
        
        #line default
        #line hidden
        
        
        #line 280 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultStartingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 284 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelEndingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 288 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxEndingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 291 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonEndingCenterFrequencyUnits_kHz;
        
        #line default
        #line hidden
        
        
        #line 292 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonEndingCenterFrequencyUnits_MHz;
        
        #line default
        #line hidden
        
        
        #line 293 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonEndingCenterFrequencyUnits_GHz;
        
        #line default
        #line hidden
        
        
        #line 294 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultEndingCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 300 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelNumberOfSteps;
        
        #line default
        #line hidden
        
        
        #line 304 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericIntegerTextBox textBoxNumberOfSteps;
        
        #line default
        #line hidden
        
        
        #line 306 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultNumberOfSteps;
        
        #line default
        #line hidden
        
        
        #line 310 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelFrequencyOffset;
        
        #line default
        #line hidden
        
        
        #line 314 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxFrequencyOffset;
        
        #line default
        #line hidden
        
        
        #line 315 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonFrequencyOffsetUnits_Hz;
        
        #line default
        #line hidden
        
        
        #line 316 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonFrequencyOffsetUnits_kHz;
        
        #line default
        #line hidden
        
        
        #line 317 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonFrequencyOffsetUnits_MHz;
        
        #line default
        #line hidden
        
        
        #line 318 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultFrequencyOffset;
        
        #line default
        #line hidden
        
        
        #line 322 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelSweepPoints;
        
        #line default
        #line hidden
        
        
        #line 326 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericIntegerTextBox textBoxSweepPoints;
        
        #line default
        #line hidden
        
        
        #line 328 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultSweepPoints;
        
        #line default
        #line hidden
        
        
        #line 332 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockLabelIfBandwidth;
        
        #line default
        #line hidden
        
        
        #line 336 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxIfBandwidth;
        
        #line default
        #line hidden
        
        
        #line 337 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonIfBandwidthUnits_Hz;
        
        #line default
        #line hidden
        
        
        #line 338 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonIfBandwidthUnits_kHz;
        
        #line default
        #line hidden
        
        
        #line 339 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonIfBandwidthUnits_MHz;
        
        #line default
        #line hidden
        
        
        #line 340 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultIfBandwidth;
        
        #line default
        #line hidden
        
        
        #line 345 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonInputPowerSelectionDutGain;
        
        #line default
        #line hidden
        
        
        #line 349 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxDutGain;
        
        #line default
        #line hidden
        
        
        #line 351 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonDutGainUnits;
        
        #line default
        #line hidden
        
        
        #line 352 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultDutGain;
        
        #line default
        #line hidden
        
        
        #line 356 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonInputPowerSelectionRange;
        
        #line default
        #line hidden
        
        
        #line 361 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxStartingInputPower;
        
        #line default
        #line hidden
        
        
        #line 365 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericDoubleTextBox textBoxEndingInputPower;
        
        #line default
        #line hidden
        
        
        #line 368 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.RadioButton radioButtonInputPowerRangeUnits;
        
        #line default
        #line hidden
        
        
        #line 370 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericIntegerTextBox textBoxInputPowerRangeSteps;
        
        #line default
        #line hidden
        
        
        #line 372 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultInputPowerRange;
        
        #line default
        #line hidden
        
        
        #line 375 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultAll;
        
        #line default
        #line hidden
        
        
        #line 395 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabStep2;
        
        #line default
        #line hidden
        
        
        #line 402 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep2;
        
        #line default
        #line hidden
        
        
        #line 405 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep2;
        
        #line default
        #line hidden
        
        
        #line 428 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabStep3;
        
        #line default
        #line hidden
        
        
        #line 434 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep3;
        
        #line default
        #line hidden
        
        
        #line 437 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep3;
        
        #line default
        #line hidden
        
        
        #line 439 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridStep3;
        
        #line default
        #line hidden
        
        
        #line 444 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockInfoStep3;
        
        #line default
        #line hidden
        
        
        #line 467 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabStep4;
        
        #line default
        #line hidden
        
        
        #line 473 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep4;
        
        #line default
        #line hidden
        
        
        #line 476 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep4;
        
        #line default
        #line hidden
        
        
        #line 477 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid gridStep4;
        
        #line default
        #line hidden
        
        
        #line 513 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabStep5;
        
        #line default
        #line hidden
        
        
        #line 519 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep5;
        
        #line default
        #line hidden
        
        
        #line 522 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep5;
        
        #line default
        #line hidden
        
        
        #line 543 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabSpectrum;
        
        #line default
        #line hidden
        
        
        #line 550 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock upperLabelStep6;
        
        #line default
        #line hidden
        
        
        #line 554 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock lowerLabelStep6;
        
        #line default
        #line hidden
        
        
        #line 556 "..\..\..\..\MainWindow.xaml"
        internal OxyPlot.Wpf.PlotView SpectrumGraph;
        
        #line default
        #line hidden
        
        
        #line 561 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel stackPanelSpectrumGraphInputPower;
        
        #line default
        #line hidden
        
        
        #line 567 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.ComboBox comboBoxSpectrumGraphInputPower;
        
        #line default
        #line hidden
        
        
        #line 571 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.ComboBox comboBoxSpectrumGraphCenterFrequency;
        
        #line default
        #line hidden
        
        
        #line 574 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border BorderLowerIm3MarkerInfo;
        
        #line default
        #line hidden
        
        
        #line 575 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelLowerIm3MarkerFrequency;
        
        #line default
        #line hidden
        
        
        #line 579 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelLowerIm3MarkerLevel;
        
        #line default
        #line hidden
        
        
        #line 583 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border BorderTone1MarkerInfo;
        
        #line default
        #line hidden
        
        
        #line 584 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelTone1MarkerFrequency;
        
        #line default
        #line hidden
        
        
        #line 588 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelTone1MarkerLevel;
        
        #line default
        #line hidden
        
        
        #line 595 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border BorderTone2MarkerInfo;
        
        #line default
        #line hidden
        
        
        #line 596 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelTone2MarkerFrequency;
        
        #line default
        #line hidden
        
        
        #line 600 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelTone2MarkerLevel;
        
        #line default
        #line hidden
        
        
        #line 604 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border BorderUpperIm3MarkerInfo;
        
        #line default
        #line hidden
        
        
        #line 605 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelUpperIm3MarkerFrequency;
        
        #line default
        #line hidden
        
        
        #line 609 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label LabelUpperIm3MarkerLevel;
        
        #line default
        #line hidden
        
        
        #line 613 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonAutoScaleSpectrumGraph;
        
        #line default
        #line hidden
        
        
        #line 617 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabResults;
        
        #line default
        #line hidden
        
        
        #line 628 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabControl tabControlResults;
        
        #line default
        #line hidden
        
        
        #line 634 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabResultsGraph;
        
        #line default
        #line hidden
        
        
        #line 635 "..\..\..\..\MainWindow.xaml"
        internal OxyPlot.Wpf.PlotView ThirdOrderInterceptGraph;
        
        #line default
        #line hidden
        
        
        #line 645 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabResultsTable;
        
        #line default
        #line hidden
        
        
        #line 656 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.DataGrid DataGridResultsTableView;
        
        #line default
        #line hidden
        
        
        #line 659 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.ProgressBar progressBarResults;
        
        #line default
        #line hidden
        
        
        #line 663 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border BorderResultsRightPanel;
        
        #line default
        #line hidden
        
        
        #line 667 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel stackPanelesultsGraphInputPower;
        
        #line default
        #line hidden
        
        
        #line 673 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.ComboBox comboBoxResultsInputPower;
        
        #line default
        #line hidden
        
        
        #line 687 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.DataGrid DataGridResultsGraphView;
        
        #line default
        #line hidden
        
        
        #line 694 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel StackPanelResultsGraphAutoScale;
        
        #line default
        #line hidden
        
        
        #line 695 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonAutoScaleThirdOrderInterceptGraph;
        
        #line default
        #line hidden
        
        
        #line 706 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TabItem tabSettings;
        
        #line default
        #line hidden
        
        
        #line 714 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.GroupBox groupBoxGeneral;
        
        #line default
        #line hidden
        
        
        #line 717 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox checkBoxDontShowIntroduction;
        
        #line default
        #line hidden
        
        
        #line 721 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox checkBoxAskToSaveSetup;
        
        #line default
        #line hidden
        
        
        #line 724 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.CheckBox checkBoxShowHoverHelp;
        
        #line default
        #line hidden
        
        
        #line 729 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.GroupBox groupBoxVnaNetworkSettings;
        
        #line default
        #line hidden
        
        
        #line 745 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.IpMaskedTextBox ipMaskedTextBox;
        
        #line default
        #line hidden
        
        
        #line 746 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.NumericIntegerTextBox portMaskedTextBox;
        
        #line default
        #line hidden
        
        
        #line 750 "..\..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button buttonDefaultVnaNetworkSettings;
        
        #line default
        #line hidden
        
        
        #line 759 "..\..\..\..\MainWindow.xaml"
        internal User_Controls.ModalDialog ModalDialog;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ThirdOrderIntercept;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.WindowMain = ((ThirdOrderIntercept.MainWindow)(target));
            
            #line 19 "..\..\..\..\MainWindow.xaml"
            this.WindowMain.Closing += new System.ComponentModel.CancelEventHandler(this.WindowMain_Closing);
            
            #line default
            #line hidden
            
            #line 20 "..\..\..\..\MainWindow.xaml"
            this.WindowMain.SizeChanged += new System.Windows.SizeChangedEventHandler(this.WindowMain_SizeChanged);
            
            #line default
            #line hidden
            return;
            case 2:
            
            #line 21 "..\..\..\..\MainWindow.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.buttonHelp_Click);
            
            #line default
            #line hidden
            return;
            case 3:
            this.gridApplicationTitlePanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.buttonHelp = ((System.Windows.Controls.Button)(target));
            
            #line 26 "..\..\..\..\MainWindow.xaml"
            this.buttonHelp.Click += new System.Windows.RoutedEventHandler(this.buttonHelp_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.buttonSettings = ((System.Windows.Controls.Button)(target));
            
            #line 30 "..\..\..\..\MainWindow.xaml"
            this.buttonSettings.Click += new System.Windows.RoutedEventHandler(this.buttonSettings_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.gridStatusStrip = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.labelVnaInfo = ((System.Windows.Controls.Label)(target));
            return;
            case 8:
            this.labelAppVersion = ((System.Windows.Controls.Label)(target));
            return;
            case 9:
            this.leftPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 10:
            this.stepPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.radioButtonStepPanel_1 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 56 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_1.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 12:
            this.radioButtonStepPanel_2 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 57 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_2.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 13:
            this.radioButtonStepPanel_3 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 58 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_3.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 14:
            this.radioButtonStepPanel_4 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 59 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_4.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 15:
            this.radioButtonStepPanel_5 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 60 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_5.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 16:
            this.radioButtonStepPanel_6 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 61 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_6.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 17:
            this.radioButtonStepPanel_7 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 62 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_7.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 18:
            this.radioButtonStepPanel_8 = ((System.Windows.Controls.RadioButton)(target));
            
            #line 63 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStepPanel_8.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStepPanel_Checked);
            
            #line default
            #line hidden
            return;
            case 19:
            this.messagePanel = ((System.Windows.Controls.Border)(target));
            return;
            case 20:
            this.labelMessagePanel = ((System.Windows.Controls.Label)(target));
            return;
            case 21:
            this.horizontalLineMessagePanel = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 22:
            this.textBoxMessagePanel = ((System.Windows.Controls.RichTextBox)(target));
            return;
            case 23:
            this.listMessages = ((System.Windows.Documents.List)(target));
            return;
            case 24:
            this.gridNavigationButtonPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 25:
            this.buttonLoadSetup = ((System.Windows.Controls.Button)(target));
            
            #line 108 "..\..\..\..\MainWindow.xaml"
            this.buttonLoadSetup.Click += new System.Windows.RoutedEventHandler(this.buttonLoadSetup_Click);
            
            #line default
            #line hidden
            return;
            case 26:
            this.buttonSaveSetup = ((System.Windows.Controls.Button)(target));
            
            #line 112 "..\..\..\..\MainWindow.xaml"
            this.buttonSaveSetup.Click += new System.Windows.RoutedEventHandler(this.buttonSaveSetup_Click);
            
            #line default
            #line hidden
            return;
            case 27:
            this.panelTransportControls = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 28:
            this.buttonStartIp3Measurement = ((System.Windows.Controls.Button)(target));
            
            #line 121 "..\..\..\..\MainWindow.xaml"
            this.buttonStartIp3Measurement.Click += new System.Windows.RoutedEventHandler(this.buttonStartIp3Measurement_Click);
            
            #line default
            #line hidden
            return;
            case 29:
            this.buttonStopIp3Measurement = ((System.Windows.Controls.Button)(target));
            
            #line 124 "..\..\..\..\MainWindow.xaml"
            this.buttonStopIp3Measurement.Click += new System.Windows.RoutedEventHandler(this.buttonStopIp3Measurement_Click);
            
            #line default
            #line hidden
            return;
            case 30:
            this.buttonRepeatIp3Measurement = ((System.Windows.Controls.Button)(target));
            
            #line 128 "..\..\..\..\MainWindow.xaml"
            this.buttonRepeatIp3Measurement.Click += new System.Windows.RoutedEventHandler(this.buttonRepeatIp3Measurement_Click);
            
            #line default
            #line hidden
            return;
            case 31:
            this.buttonExportResults = ((System.Windows.Controls.Button)(target));
            
            #line 134 "..\..\..\..\MainWindow.xaml"
            this.buttonExportResults.Click += new System.Windows.RoutedEventHandler(this.buttonExportResults_Click);
            
            #line default
            #line hidden
            return;
            case 32:
            this.buttonExportSpectrumGraph = ((System.Windows.Controls.Button)(target));
            
            #line 141 "..\..\..\..\MainWindow.xaml"
            this.buttonExportSpectrumGraph.Click += new System.Windows.RoutedEventHandler(this.buttonExportSpectrumGraph_Click);
            
            #line default
            #line hidden
            return;
            case 33:
            this.buttonCalibrateVnaReceiver = ((System.Windows.Controls.Button)(target));
            
            #line 147 "..\..\..\..\MainWindow.xaml"
            this.buttonCalibrateVnaReceiver.Click += new System.Windows.RoutedEventHandler(this.buttonCalibrateVnaReceiver_Click);
            
            #line default
            #line hidden
            return;
            case 34:
            this.buttonBack = ((System.Windows.Controls.Button)(target));
            
            #line 149 "..\..\..\..\MainWindow.xaml"
            this.buttonBack.Click += new System.Windows.RoutedEventHandler(this.buttonBack_Click);
            
            #line default
            #line hidden
            return;
            case 35:
            this.buttonNext = ((System.Windows.Controls.Button)(target));
            
            #line 152 "..\..\..\..\MainWindow.xaml"
            this.buttonNext.Click += new System.Windows.RoutedEventHandler(this.buttonNext_Click);
            
            #line default
            #line hidden
            return;
            case 36:
            this.buttonStart = ((System.Windows.Controls.Button)(target));
            
            #line 155 "..\..\..\..\MainWindow.xaml"
            this.buttonStart.Click += new System.Windows.RoutedEventHandler(this.buttonStart_Click);
            
            #line default
            #line hidden
            return;
            case 37:
            this.buttonSettingsOk = ((System.Windows.Controls.Button)(target));
            
            #line 159 "..\..\..\..\MainWindow.xaml"
            this.buttonSettingsOk.Click += new System.Windows.RoutedEventHandler(this.buttonSettingsOk_Click);
            
            #line default
            #line hidden
            return;
            case 38:
            this.buttonSettingsCancel = ((System.Windows.Controls.Button)(target));
            
            #line 162 "..\..\..\..\MainWindow.xaml"
            this.buttonSettingsCancel.Click += new System.Windows.RoutedEventHandler(this.buttonSettingsCancel_Click);
            
            #line default
            #line hidden
            return;
            case 39:
            this.buttonExit = ((System.Windows.Controls.Button)(target));
            
            #line 164 "..\..\..\..\MainWindow.xaml"
            this.buttonExit.Click += new System.Windows.RoutedEventHandler(this.buttonExit_Click);
            
            #line default
            #line hidden
            return;
            case 40:
            this.gridRightPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 41:
            this.panelAnnunciators = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 42:
            this.labelFrequencyRangeAnnunciator = ((System.Windows.Controls.Label)(target));
            return;
            case 43:
            this.labelNumberOfStepsAnnunciator = ((System.Windows.Controls.Label)(target));
            return;
            case 44:
            this.labelFrequencyOffsetAnnunciator = ((System.Windows.Controls.Label)(target));
            return;
            case 45:
            this.labelDutGainAnnunciator = ((System.Windows.Controls.Label)(target));
            return;
            case 46:
            this.labelCautionErrorAnnunciator = ((System.Windows.Controls.Label)(target));
            return;
            case 47:
            this.tabControlMain = ((System.Windows.Controls.TabControl)(target));
            
            #line 205 "..\..\..\..\MainWindow.xaml"
            this.tabControlMain.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tabControlMain_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 48:
            this.tabItemWaitingForVna = ((System.Windows.Controls.TabItem)(target));
            return;
            case 49:
            this.tabItemIntroduction = ((System.Windows.Controls.TabItem)(target));
            return;
            case 50:
            this.lowerLabelIntroduction = ((System.Windows.Controls.Grid)(target));
            return;
            case 51:
            this.checkBoxDontShowIntroPageAgain = ((System.Windows.Controls.CheckBox)(target));
            
            #line 235 "..\..\..\..\MainWindow.xaml"
            this.checkBoxDontShowIntroPageAgain.Checked += new System.Windows.RoutedEventHandler(this.checkBoxDontShowIntroPageAgain_Changed);
            
            #line default
            #line hidden
            
            #line 236 "..\..\..\..\MainWindow.xaml"
            this.checkBoxDontShowIntroPageAgain.Unchecked += new System.Windows.RoutedEventHandler(this.checkBoxDontShowIntroPageAgain_Changed);
            
            #line default
            #line hidden
            return;
            case 52:
            this.upperLabelStepIntroduction = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 53:
            this.tabStep1 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 54:
            this.upperLabelStep1 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 55:
            this.lowerLabelStep1 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 56:
            this.textBlockLabelStartingCenterFrequency = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 57:
            this.textBoxStartingCenterFrequency = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 58:
            this.radioButtonStartingCenterFrequencyUnits_kHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 277 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStartingCenterFrequencyUnits_kHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStartingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 59:
            this.radioButtonStartingCenterFrequencyUnits_MHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 278 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStartingCenterFrequencyUnits_MHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStartingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 60:
            this.radioButtonStartingCenterFrequencyUnits_GHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 279 "..\..\..\..\MainWindow.xaml"
            this.radioButtonStartingCenterFrequencyUnits_GHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonStartingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 61:
            this.buttonDefaultStartingCenterFrequency = ((System.Windows.Controls.Button)(target));
            
            #line 280 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultStartingCenterFrequency.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultStartingCenterFrequency_Click);
            
            #line default
            #line hidden
            return;
            case 62:
            this.textBlockLabelEndingCenterFrequency = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 63:
            this.textBoxEndingCenterFrequency = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 64:
            this.radioButtonEndingCenterFrequencyUnits_kHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 291 "..\..\..\..\MainWindow.xaml"
            this.radioButtonEndingCenterFrequencyUnits_kHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonEndingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 65:
            this.radioButtonEndingCenterFrequencyUnits_MHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 292 "..\..\..\..\MainWindow.xaml"
            this.radioButtonEndingCenterFrequencyUnits_MHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonEndingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 66:
            this.radioButtonEndingCenterFrequencyUnits_GHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 293 "..\..\..\..\MainWindow.xaml"
            this.radioButtonEndingCenterFrequencyUnits_GHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonEndingCenterFrequencyUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 67:
            this.buttonDefaultEndingCenterFrequency = ((System.Windows.Controls.Button)(target));
            
            #line 294 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultEndingCenterFrequency.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultEndingCenterFrequency_Click);
            
            #line default
            #line hidden
            return;
            case 68:
            this.textBlockLabelNumberOfSteps = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 69:
            this.textBoxNumberOfSteps = ((ThirdOrderIntercept.User_Controls.NumericIntegerTextBox)(target));
            return;
            case 70:
            this.buttonDefaultNumberOfSteps = ((System.Windows.Controls.Button)(target));
            
            #line 306 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultNumberOfSteps.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultNumberOfSteps_Click);
            
            #line default
            #line hidden
            return;
            case 71:
            this.textBlockLabelFrequencyOffset = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 72:
            this.textBoxFrequencyOffset = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 73:
            this.radioButtonFrequencyOffsetUnits_Hz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 315 "..\..\..\..\MainWindow.xaml"
            this.radioButtonFrequencyOffsetUnits_Hz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonFrequencyOffsetUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 74:
            this.radioButtonFrequencyOffsetUnits_kHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 316 "..\..\..\..\MainWindow.xaml"
            this.radioButtonFrequencyOffsetUnits_kHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonFrequencyOffsetUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 75:
            this.radioButtonFrequencyOffsetUnits_MHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 317 "..\..\..\..\MainWindow.xaml"
            this.radioButtonFrequencyOffsetUnits_MHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonFrequencyOffsetUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 76:
            this.buttonDefaultFrequencyOffset = ((System.Windows.Controls.Button)(target));
            
            #line 318 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultFrequencyOffset.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultFrequencyOffset_Click);
            
            #line default
            #line hidden
            return;
            case 77:
            this.textBlockLabelSweepPoints = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 78:
            this.textBoxSweepPoints = ((ThirdOrderIntercept.User_Controls.NumericIntegerTextBox)(target));
            return;
            case 79:
            this.buttonDefaultSweepPoints = ((System.Windows.Controls.Button)(target));
            
            #line 328 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultSweepPoints.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultSweepPoints_Click);
            
            #line default
            #line hidden
            return;
            case 80:
            this.textBlockLabelIfBandwidth = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 81:
            this.textBoxIfBandwidth = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 82:
            this.radioButtonIfBandwidthUnits_Hz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 338 "..\..\..\..\MainWindow.xaml"
            this.radioButtonIfBandwidthUnits_Hz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonIfBandwidthUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 83:
            this.radioButtonIfBandwidthUnits_kHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 339 "..\..\..\..\MainWindow.xaml"
            this.radioButtonIfBandwidthUnits_kHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonIfBandwidthUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 84:
            this.radioButtonIfBandwidthUnits_MHz = ((System.Windows.Controls.RadioButton)(target));
            
            #line 340 "..\..\..\..\MainWindow.xaml"
            this.radioButtonIfBandwidthUnits_MHz.Checked += new System.Windows.RoutedEventHandler(this.radioButtonIfBandwidthUnits_Checked);
            
            #line default
            #line hidden
            return;
            case 85:
            this.buttonDefaultIfBandwidth = ((System.Windows.Controls.Button)(target));
            
            #line 341 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultIfBandwidth.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultIfBandwidth_Click);
            
            #line default
            #line hidden
            return;
            case 86:
            this.radioButtonInputPowerSelectionDutGain = ((System.Windows.Controls.RadioButton)(target));
            
            #line 346 "..\..\..\..\MainWindow.xaml"
            this.radioButtonInputPowerSelectionDutGain.Checked += new System.Windows.RoutedEventHandler(this.radioButtonInputPowerSelection_Checked);
            
            #line default
            #line hidden
            return;
            case 87:
            this.textBoxDutGain = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 88:
            this.radioButtonDutGainUnits = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 89:
            this.buttonDefaultDutGain = ((System.Windows.Controls.Button)(target));
            
            #line 352 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultDutGain.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultDutGain_Click);
            
            #line default
            #line hidden
            return;
            case 90:
            this.radioButtonInputPowerSelectionRange = ((System.Windows.Controls.RadioButton)(target));
            
            #line 357 "..\..\..\..\MainWindow.xaml"
            this.radioButtonInputPowerSelectionRange.Checked += new System.Windows.RoutedEventHandler(this.radioButtonInputPowerSelection_Checked);
            
            #line default
            #line hidden
            return;
            case 91:
            this.textBoxStartingInputPower = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 92:
            this.textBoxEndingInputPower = ((ThirdOrderIntercept.User_Controls.NumericDoubleTextBox)(target));
            return;
            case 93:
            this.radioButtonInputPowerRangeUnits = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 94:
            this.textBoxInputPowerRangeSteps = ((ThirdOrderIntercept.User_Controls.NumericIntegerTextBox)(target));
            return;
            case 95:
            this.buttonDefaultInputPowerRange = ((System.Windows.Controls.Button)(target));
            
            #line 372 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultInputPowerRange.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultInputPowerRange_Click);
            
            #line default
            #line hidden
            return;
            case 96:
            this.buttonDefaultAll = ((System.Windows.Controls.Button)(target));
            
            #line 375 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultAll.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultAll_Click);
            
            #line default
            #line hidden
            return;
            case 97:
            this.tabStep2 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 98:
            this.upperLabelStep2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 99:
            this.lowerLabelStep2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 100:
            this.tabStep3 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 101:
            this.upperLabelStep3 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 102:
            this.lowerLabelStep3 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 103:
            this.gridStep3 = ((System.Windows.Controls.Grid)(target));
            return;
            case 104:
            this.textBlockInfoStep3 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 105:
            this.tabStep4 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 106:
            this.upperLabelStep4 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 107:
            this.lowerLabelStep4 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 108:
            this.gridStep4 = ((System.Windows.Controls.Grid)(target));
            return;
            case 109:
            this.tabStep5 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 110:
            this.upperLabelStep5 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 111:
            this.lowerLabelStep5 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 112:
            this.tabSpectrum = ((System.Windows.Controls.TabItem)(target));
            return;
            case 113:
            this.upperLabelStep6 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 114:
            this.lowerLabelStep6 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 115:
            this.SpectrumGraph = ((OxyPlot.Wpf.PlotView)(target));
            return;
            case 116:
            this.stackPanelSpectrumGraphInputPower = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 117:
            this.comboBoxSpectrumGraphInputPower = ((System.Windows.Controls.ComboBox)(target));
            
            #line 567 "..\..\..\..\MainWindow.xaml"
            this.comboBoxSpectrumGraphInputPower.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxSpectrumGraphInputPower_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 118:
            this.comboBoxSpectrumGraphCenterFrequency = ((System.Windows.Controls.ComboBox)(target));
            
            #line 571 "..\..\..\..\MainWindow.xaml"
            this.comboBoxSpectrumGraphCenterFrequency.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxSpectrumGraphCenterFrequency_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 119:
            this.BorderLowerIm3MarkerInfo = ((System.Windows.Controls.Border)(target));
            return;
            case 120:
            this.LabelLowerIm3MarkerFrequency = ((System.Windows.Controls.Label)(target));
            return;
            case 121:
            this.LabelLowerIm3MarkerLevel = ((System.Windows.Controls.Label)(target));
            return;
            case 122:
            this.BorderTone1MarkerInfo = ((System.Windows.Controls.Border)(target));
            return;
            case 123:
            this.LabelTone1MarkerFrequency = ((System.Windows.Controls.Label)(target));
            return;
            case 124:
            this.LabelTone1MarkerLevel = ((System.Windows.Controls.Label)(target));
            return;
            case 125:
            this.BorderTone2MarkerInfo = ((System.Windows.Controls.Border)(target));
            return;
            case 126:
            this.LabelTone2MarkerFrequency = ((System.Windows.Controls.Label)(target));
            return;
            case 127:
            this.LabelTone2MarkerLevel = ((System.Windows.Controls.Label)(target));
            return;
            case 128:
            this.BorderUpperIm3MarkerInfo = ((System.Windows.Controls.Border)(target));
            return;
            case 129:
            this.LabelUpperIm3MarkerFrequency = ((System.Windows.Controls.Label)(target));
            return;
            case 130:
            this.LabelUpperIm3MarkerLevel = ((System.Windows.Controls.Label)(target));
            return;
            case 131:
            this.buttonAutoScaleSpectrumGraph = ((System.Windows.Controls.Button)(target));
            
            #line 613 "..\..\..\..\MainWindow.xaml"
            this.buttonAutoScaleSpectrumGraph.Click += new System.Windows.RoutedEventHandler(this.buttonAutoScaleSpectrumGraph_Click);
            
            #line default
            #line hidden
            return;
            case 132:
            this.tabResults = ((System.Windows.Controls.TabItem)(target));
            return;
            case 133:
            this.tabControlResults = ((System.Windows.Controls.TabControl)(target));
            
            #line 628 "..\..\..\..\MainWindow.xaml"
            this.tabControlResults.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tabControlResults_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 134:
            this.tabResultsGraph = ((System.Windows.Controls.TabItem)(target));
            return;
            case 135:
            this.ThirdOrderInterceptGraph = ((OxyPlot.Wpf.PlotView)(target));
            return;
            case 136:
            this.tabResultsTable = ((System.Windows.Controls.TabItem)(target));
            return;
            case 137:
            this.DataGridResultsTableView = ((System.Windows.Controls.DataGrid)(target));
            return;
            case 138:
            this.progressBarResults = ((System.Windows.Controls.ProgressBar)(target));
            return;
            case 139:
            this.BorderResultsRightPanel = ((System.Windows.Controls.Border)(target));
            return;
            case 140:
            this.stackPanelesultsGraphInputPower = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 141:
            this.comboBoxResultsInputPower = ((System.Windows.Controls.ComboBox)(target));
            
            #line 679 "..\..\..\..\MainWindow.xaml"
            this.comboBoxResultsInputPower.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxResultsInputPower_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 142:
            this.DataGridResultsGraphView = ((System.Windows.Controls.DataGrid)(target));
            return;
            case 143:
            this.StackPanelResultsGraphAutoScale = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 144:
            this.buttonAutoScaleThirdOrderInterceptGraph = ((System.Windows.Controls.Button)(target));
            
            #line 695 "..\..\..\..\MainWindow.xaml"
            this.buttonAutoScaleThirdOrderInterceptGraph.Click += new System.Windows.RoutedEventHandler(this.buttonAutoScaleThirdOrderInterceptGraph_Click);
            
            #line default
            #line hidden
            return;
            case 145:
            this.tabSettings = ((System.Windows.Controls.TabItem)(target));
            return;
            case 146:
            this.groupBoxGeneral = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 147:
            this.checkBoxDontShowIntroduction = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 148:
            this.checkBoxAskToSaveSetup = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 149:
            this.checkBoxShowHoverHelp = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 150:
            this.groupBoxVnaNetworkSettings = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 151:
            this.ipMaskedTextBox = ((ThirdOrderIntercept.User_Controls.IpMaskedTextBox)(target));
            return;
            case 152:
            this.portMaskedTextBox = ((ThirdOrderIntercept.User_Controls.NumericIntegerTextBox)(target));
            return;
            case 153:
            this.buttonDefaultVnaNetworkSettings = ((System.Windows.Controls.Button)(target));
            
            #line 750 "..\..\..\..\MainWindow.xaml"
            this.buttonDefaultVnaNetworkSettings.Click += new System.Windows.RoutedEventHandler(this.buttonDefaultVnaNetworkSettings_Click);
            
            #line default
            #line hidden
            return;
            case 154:
            this.ModalDialog = ((ThirdOrderIntercept.User_Controls.ModalDialog)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
