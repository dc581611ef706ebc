/*
 * Runs a third-order intercept (IP3) measurement on a network analyzer over a TCP text-command
 * link and keeps the window's controls and labels in step with it. A background worker configures
 * the analyzer's offset receiver and auxiliary source, then walks each input power level and each
 * measurement point, reads the marker magnitude at four frequencies, derives the intercept, and
 * posts each result to the graph and grids on the UI thread. Every command passes through send,
 * sendReceive, writeStream and readStream, and a lost connection sends the window to the waiting
 * page and starts timerVnaReady. The shared flags isReadingStream and isCancelReadStream let
 * cancelReadStream and the worker's start-up wait coordinate with a read in progress. Input power
 * and measurement-point lists are built from the Configuration, frequencies are checked against
 * the analyzer limits, and presetVna then configureVna restore the analyzer after a run or on
 * exit.
 */
using BrateLor;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using ThirdOrderIntercept.Properties;
using ThirdOrderIntercept.User_Controls;
using Timer = System.Timers.Timer;

namespace ThirdOrderIntercept
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    /// <summary>
    /// Worker body for the IP3 run; it repeats the whole sweep while
    /// isThirdOrderInterceptMeasurementContinuous stays set, and on cancellation sets e.Cancel and
    /// the canceled flag so UI callbacks still queued skip their updates.
    /// </summary>
    private void vnaIp3MeasurementBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // Cleared at the start so callbacks left over from an earlier canceled run do not block this
      // one.
      isvnaIp3MeasurementBackgroundWorkerCanceled = false;

      // Spins until the spectrum worker has stopped, so the two workers never send on the same
      // connection at once.
      while (vnaSpectrumMeasurementBackgroundWorker.IsBusy)
      {

      }

      // Also waits for any readStream call in progress to finish, since its reply would otherwise
      // be read as the answer to the first command below.
      while (isReadingStream)
      {

      }

      // Configure vna
      send(netStream, tcpClient, String.Format("TRIGger:SEQuence:SOURce {0}", "BUS"));
      // Sets the trace measurement, enables frequency offset mode with source/receiver offsets,
      // and turns on the auxiliary source on port 3 as the second tone; marker 1 reads each level
      // and the sweep is cut to 2 points at 10 Hz resolution bandwidth.
      send(netStream, tcpClient, String.Format("CALCulate{0}:PARameter{1}:DEFine {2}", vnaChannelNumber, vnaTraceNumber, "T2"));
      send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:STATe {1}", vnaChannelNumber, "ON"));
      send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:TYPE {1}", vnaChannelNumber, "SRCRcv"));
      send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:PORT {1}", vnaChannelNumber, "3"));
      send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:STATe {1}", vnaChannelNumber, "ON"));
      send(netStream, tcpClient, String.Format("CALCulate{0}:SELected:MARKer{1}:STATe {2}", vnaChannelNumber, 1, "ON"));
      send(netStream, tcpClient, String.Format("SENSe{0}:SWEep:POINts {1}", vnaChannelNumber, 2));
      send(netStream, tcpClient, String.Format("SENSe{0}:BWIDth:RESolution {1}", vnaChannelNumber, 10));

      // Analyzer family R does not receive the command to stop continuous sweeping.
      if (vna.family != BrateLor.VnaFamilyEnum.R)
      {
        send(netStream, tcpClient, String.Format("INITiate{0}:CONTinuous {1}", vnaChannelNumber, "OFF"));
      }

      // NOTE: Measurement buttons are enabled/disabled elsewhere.
      // Go ahead and go through the list of measurement points and record their magnitudes
      if (inputPowerList != null)
      {
        // Each pass restarts the point counter, so progress in continuous mode starts again from
        // zero.
        do
        {
          var measurementPointIndex = 0;

          for (var i = 0; i < inputPowerList.Count; i++)
          {
            // Levels whose point list is null or holds only one point are skipped entirely, with
            // no power change, graph update or progress report.
            if (inputPowerList[i].MeasurementPointList != null && inputPowerList[i].MeasurementPointList.Count > 1)
            {
              setVnaPowerLevel(inputPowerList[i].Value);

              // A copy of i for this level, since the callbacks below run later on the UI thread,
              // when the loop may have moved i on.
              var inputPowerLevelIndex = i;

              // Shows the level being measured in the results combo box without waiting for the UI
              // thread.
              Dispatcher.InvokeAsync(() =>
              {
                comboBoxResultsInputPower.SelectedIndex = inputPowerLevelIndex;
              });

              foreach (var measurementPointItem in inputPowerList[i].MeasurementPointList)
              {

                // Reset to NaN so a reading that fails to parse stays NaN, and the intercept
                // derived from it is NaN as well.
                measurementPointItem.LoImMagnitude = Double.NaN;
                measurementPointItem.Tone1Magnitude = Double.NaN;
                measurementPointItem.Tone2Magnitude = Double.NaN;
                measurementPointItem.HiImMagnitude = Double.NaN;
                measurementPointItem.Ip3Magnitude = Double.NaN;

                // Configure vna for the measurement point
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:SOURce:FREQuency:STARt {1}", vnaChannelNumber, measurementPointItem.Tone1Freq));
                // Tone 1 is the offset source and tone 2 the auxiliary source, each set as a
                // single fixed frequency by making start equal stop.
                send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:SOURce:FREQuency:STOP {1}", vnaChannelNumber, measurementPointItem.Tone1Freq));
                send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:FREQuency:STARt {1}", vnaChannelNumber, measurementPointItem.Tone2Freq));
                send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:FREQuency:STOP {1}", vnaChannelNumber, measurementPointItem.Tone2Freq));

                // Four readings per point, in this order: lower intermod, tone 1, tone 2, upper
                // intermod; the same index chooses the field to fill below.
                for (var j = 0; j < 4; j++)
                {
                  Int64 freq = 0;

                  // Cancellation is checked before each reading, so a stop request takes effect
                  // within one reading rather than at the end of a point.
                  if (vnaIp3MeasurementBackgroundWorker.CancellationPending)
                  {
                    e.Cancel = true;
                    isvnaIp3MeasurementBackgroundWorkerCanceled = true;
                    return;
                  }

                  switch (j)
                  {
                    case 0:
                      freq = measurementPointItem.LoImFreq;
                      break;
                    case 1:
                      freq = measurementPointItem.Tone1Freq;
                      break;
                    case 2:
                      freq = measurementPointItem.Tone2Freq;
                      break;
                    default:
                      freq = measurementPointItem.HiImFreq;
                      break;
                  }

                  // Zero span at the chosen frequency with the receiver tuned to it makes the
                  // marker read the level at that one frequency.
                  send(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:CENTer {1}", vnaChannelNumber, freq));
                  send(netStream, tcpClient, String.Format("SENSe{0}:FREQuency:SPAN {1}", vnaChannelNumber, 0));
                  send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:RECeiver:FREQuency:STARt {1}", vnaChannelNumber, freq));
                  send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:RECeiver:FREQuency:STOP {1}", vnaChannelNumber, freq));

                  // Families R and TR skip the explicit initiate before the single trigger.
                  if (vna.family != BrateLor.VnaFamilyEnum.R && vna.family != BrateLor.VnaFamilyEnum.TR)
                  {
                    send(netStream, tcpClient, String.Format("INITiate{0}:IMMediate", vnaChannelNumber));
                  }
                  send(netStream, tcpClient, "TRIGger:SEQuence:SINGle");
                  send(netStream, tcpClient, "DISPlay:WINDow:TRACe:Y:SCALe:AUTO");

                  send(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:X {2}", vnaChannelNumber, 1, freq));
                  // The marker query may return several comma-separated values; only the first,
                  // trimmed, is used as the magnitude.
                  var data = sendReceive(netStream, tcpClient, String.Format("CALCulate{0}:MARKer{1}:Y?", vnaChannelNumber, 1));
                  data = data.Split(',')[0].Trim();

                  try
                  {
                    switch (j)
                    {
                      case 0:
                        measurementPointItem.LoImMagnitude = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                      case 1:
                        measurementPointItem.Tone1Magnitude = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                      case 2:
                        measurementPointItem.Tone2Magnitude = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                      default:
                        measurementPointItem.HiImMagnitude = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                  }
                  catch (Exception ex)
                  {
                    // A reply that does not parse leaves that magnitude NaN and is only traced, so
                    // the sweep carries on.
                    logger.Trace(ex);
                  }
                }

                // Uses whichever intermod product is stronger. Example: tone 1 = -10, tone 2 =
                // -10, lower = -50, upper = -55 dBm gives -10 + (-10 - -50) / 2 = 10 dBm. If
                // either intermod is NaN the comparison is false and the upper-product formula is
                // used.
                if (measurementPointItem.LoImMagnitude > measurementPointItem.HiImMagnitude)
                {
                  measurementPointItem.Ip3Magnitude = measurementPointItem.Tone1Magnitude + (measurementPointItem.Tone2Magnitude - measurementPointItem.LoImMagnitude) / 2;
                }
                else
                {
                  measurementPointItem.Ip3Magnitude = measurementPointItem.Tone2Magnitude + (measurementPointItem.Tone1Magnitude - measurementPointItem.HiImMagnitude) / 2;
                }

                // Runs later on the UI thread with the point object and the level index captured,
                // so it plots this point even after the worker has moved on.
                Dispatcher.InvokeAsync(() =>
                {
                  if (isvnaIp3MeasurementBackgroundWorkerCanceled)
                  {
                    return;
                  }

                  try
                  {
                    var dataPointX = measurementPointItem.CenterFreq;
                    var dataPointY = measurementPointItem.Ip3Magnitude;

                    var dataPoint = new OxyPlot.DataPoint(dataPointX, dataPointY);

                    // The graph is expected to hold one series per input power level, in the same
                    // order as inputPowerList.
                    if (ThirdOrderInterceptGraphModel.Series[inputPowerLevelIndex] != null &&
                        ThirdOrderInterceptGraphModel.Series[inputPowerLevelIndex] is OxyPlot.Series.LineSeries)
                    {
                      (ThirdOrderInterceptGraphModel.Series[inputPowerLevelIndex] as OxyPlot.Series.LineSeries).Points.Add(dataPoint);
                    }

                    ThirdOrderInterceptGraphModel.InvalidatePlot(true);

                    // Clearing ItemsSource before setting it again makes the grids re-read the
                    // list, which raises no change notifications of its own.
                    DataGridResultsTableView.ItemsSource = null;
                    DataGridResultsTableView.ItemsSource = inputPowerList[inputPowerLevelIndex].MeasurementPointList;

                    DataGridResultsGraphView.ItemsSource = null;
                    DataGridResultsGraphView.ItemsSource = inputPowerList[inputPowerLevelIndex].MeasurementPointList;

                    // The counter is advanced here on the UI thread, so the progress computed on
                    // the worker counts only callbacks that have already run.
                    measurementPointIndex++;
                  }
                  catch (Exception ex)
                  {
                    logger.Trace(ex);
                  }
                });

                var progressPercentage = 0;

                if (inputPowerList[i].MeasurementPointList.Count > 0)
                {
                  // Total is levels times this level's point count. Example: 2 levels of 5 points
                  // is 10, and a counter of 3 reports (3 + 1) / 10 * 100 = 40 percent.
                  var totalMeasurementPoints = inputPowerList.Count * inputPowerList[i].MeasurementPointList.Count;

                  progressPercentage = (int)(((double)(measurementPointIndex + 1) / totalMeasurementPoints * 100.0));
                }

                vnaIp3MeasurementBackgroundWorker.ReportProgress(progressPercentage);
              }
            }
          }
        }
        while (isThirdOrderInterceptMeasurementContinuous);
      }
    }

    /// <summary>
    /// Caps reported progress at 100, since the worker's estimate can go past it.
    /// </summary>
    private void vnaIp3MeasurementBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      var percentComplete = e.ProgressPercentage;

      if (percentComplete > 100)
      {
        percentComplete = 100;
      }

      progressBarResults.Value  = percentComplete;
    }

    /// <summary>
    /// Runs after completion, cancellation or an exception in the worker: restores the analyzer,
    /// re-applies the saved configuration, and re-enables the controls with only Stop disabled.
    /// </summary>
    private void vnaIp3MeasurementBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      presetVna();
      
      configureVna();

      stepPanel.IsEnabled = true;
      buttonSettings.IsEnabled = true;
      comboBoxResultsInputPower.IsEnabled = true;
      buttonStartIp3Measurement.IsEnabled = true;
      buttonStopIp3Measurement.IsEnabled = false;
      buttonBack.IsEnabled = true;
      buttonExit.IsEnabled = true;
      buttonExportResults.IsEnabled = true;
    }

    /// <summary>
    /// Sends one command line and, unless told not to, sends a completion query and throws the
    /// reply away, which blocks until the analyzer has finished and keeps each later reply paired
    /// with its own query. Nothing is sent when the stream or client is null.
    /// </summary>
    private void send(NetworkStream stream, TcpClient client, String command, Boolean isWaitForCommandComplete = true)
    {
      if (stream != null && client != null)
      {
        writeStream(stream, client, command);

        if (isWaitForCommandComplete)
        {
          sendReceive(netStream, tcpClient, "*OPC?");
        }
      }
    }

    /// <summary>
    /// Writes a query and returns its reply with every newline removed, or an empty string when
    /// there is no connection or the read fails.
    /// </summary>
    private String sendReceive(NetworkStream stream, TcpClient client, String command)
    {
      var response = "";

      if (stream != null && client != null)
      {
        writeStream(stream, client, command);

        response = readStream(stream, client);
        response = response.Replace("\n", string.Empty);
      }

      return response;
    }

    /// <summary>
    /// Sends the command as UTF-8 with a newline terminator; a stream that cannot be written closes
    /// both client and stream without an error.
    /// </summary>
    private void writeStream(NetworkStream stream, TcpClient client, String command)
    {
      if (stream != null && client != null)
      {
        try
        {
          if (stream.CanWrite)
          {
            var byteBuffer = Encoding.UTF8.GetBytes(command + "\n");

            stream.Write(byteBuffer, 0, byteBuffer.Length);
          }
          else
          {
            client.Close();
            stream.Close();
          }
        }
        catch (Exception ex)
        {
          // On a write failure the UI-thread handler acts only if timerVnaReady is not already
          // running, so repeated failures cause one switch to the waiting page, one close of the
          // connection and one timer start.
          logger.Info(ex, "communication with vna software was lost");

          Dispatcher.BeginInvoke(new Action(() =>
          {
            if (!timerVnaReady.IsEnabled)
            {
              tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;

              if (netStream != null)
              {
                netStream.Close();
              }
              if (tcpClient != null)
              {
                tcpClient.Close();
              }

              buttonSettings.IsEnabled = true;

              vnaConnectionState = VnaConnectionStateEnum.NOT_CONNECTED;

              timerVnaReady.IsEnabled = true;
              timerVnaReady.Start();
            }
          }));
        }
      }
    }

    /// <summary>
    /// Reads one reply as ASCII, looping while more bytes are already waiting on the socket, and
    /// marks the read in progress through isReadingStream for cancelReadStream and the worker.
    /// </summary>
    private String readStream(NetworkStream stream, TcpClient client)
    {
      var response = "";

      if (stream != null && client != null)
      {
        try
        {
          if (stream.CanRead)
          {
            isReadingStream = true;

            // Buffer sized to the client's receive buffer; a reply longer than that is collected
            // over several iterations.
            var readBuffer = new byte[client.ReceiveBufferSize];

            var data = new StringBuilder();
            
            do
            {
              var byteCount = stream.Read(readBuffer, 0, readBuffer.Length);

              data.AppendFormat("{0}", Encoding.ASCII.GetString(readBuffer, 0, byteCount));
            }
            while (stream.DataAvailable);

            response = data.ToString();
          }
          else
          {
            stream.Close();
            client.Close();
          }
        }
        catch (Exception ex)
        {
          // A failure caused by cancelReadStream closing the client is not a lost connection: the
          // socket is replaced and reconnected to the stored address and port, waiting at most one
          // second, and the UI is left alone.
          if (this.isCancelReadStream)
          {
            netStream.Dispose();
            netStream = null;
            tcpClient.Dispose();
            tcpClient = null;
            tcpClient = new TcpClient();

            try
            {
              if (tcpClient.ConnectAsync(Properties.Settings.Default.ipAddress, Properties.Settings.Default.portNumber).Wait(1000))
              {
                this.netStream = tcpClient.GetStream();
              }
            }
            catch (Exception e)
            {
              logger.Debug(e);
            }
          }
          else
          {
            // Any other read failure gets the same handling as a write failure: waiting page,
            // closed connection, NOT_CONNECTED state and the ready timer.
            logger.Info(ex, "communication with vna software was lost");

            Dispatcher.BeginInvoke(new Action(() =>
            {
              if (!timerVnaReady.IsEnabled)
              {
                tabControlMain.SelectedIndex = (int)PageIndexEnum.PageWaitingForVna;

                if (this.netStream != null)
                {
                  this.netStream.Close();
                }
                if (this.tcpClient != null)
                {
                  this.tcpClient.Close();

                }
                vnaConnectionState = VnaConnectionStateEnum.NOT_CONNECTED;

                timerVnaReady.IsEnabled = true;
                timerVnaReady.Start();
              }
            }));
          }
        }
      }

      // Both flags are cleared on every path, which is what releases the wait loop in
      // cancelReadStream.
      this.isReadingStream = false;
      this.isCancelReadStream = false;

      return response;
    }

    /// <summary>
    /// Interrupts a read in progress by closing the client, which makes the blocked Read throw so
    /// readStream takes its reconnect path; it does nothing when no read is running.
    /// </summary>
    private void cancelReadStream()
    {
      if (isReadingStream)
      {
        this.isCancelReadStream = true;

        if (this.tcpClient != null)
        {
          this.tcpClient.Close();
        }

        // Blocks until readStream has handled the closed socket and cleared the flag, or until a
        // read that ended before the flag was set has cleared isReadingStream instead.
        while (isCancelReadStream && isReadingStream)
        {

        }
        // Cleared here as well for the case where the read ended on its own and never saw the
        // flag.
        this.isCancelReadStream = false;
      }
    }

    // ******************************************************************

    // Window sizing

    private void WindowMain_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Hides the left panel when the window is narrower than 1024 device-independent pixels and
      // shows it again once it is wider.
      if (sender is Window)
      {
        var width = (sender as Window).ActualWidth;
        if (width < 1024)
        {
          leftPanel.Visibility = Visibility.Collapsed;
        }
        else
        {
          leftPanel.Visibility = Visibility.Visible;
        }
      }
    }

    // ******************************************************************

    // Window closing

    private void WindowMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Blocks closing while the UI is disabled, that is, while enableUi(false) is in effect for a
      // modal dialog.
      if (!isUiEnabled)
      {
        // When a modal dialog is displayed, the closing event is cancelled if
        // the user tries to close the window via the window's X button

        e.Cancel = true;

        return;
      }

      // When no confirmation is required the window closes straight away, without restoring the
      // analyzer or closing the connection.
      if (isShouldConfirmExit)
      {
        enableUi(false, true);

        // Button 2 is passed as the default; any result other than button 2 goes on with the exit.
        switch (ModalDialog.ShowModalDialog("IconDialogQuestion", "EXIT", "Are you sure you want to exit?", ModalDialog.ModalDialogType.YES_NO, ModalDialog.ModalDialogButton.BUTTON_2, true, "Button 1", "Button 2", "Button 3"))
        {
          case ModalDialog.ModalDialogButton.BUTTON_1:
          default:
          {
            // Stops any pending read first so the restore commands are not mixed up with an old
            // reply, then restores the analyzer before the connection is closed.
            cancelReadStream();
            presetVna();

            configureVna();

            try
            {
              if (netStream != null)
              {
                netStream.Close();
              }
              if (tcpClient != null)
              {
                tcpClient.Close();
              }
              NLog.LogManager.Shutdown();
            }
            catch (Exception ex)
            {
              logger.Warn(ex, "closing main window");
            }

            break;
          }
          // Declined exit: the UI is enabled again and the close is canceled.
          case ModalDialog.ModalDialogButton.BUTTON_2:
          {
            enableUi(true, true);
            
            e.Cancel = true;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Returns steps evenly spaced values with both ends included. Example: start -20, stop -10,
    /// steps 3 gives -20, -15, -10; steps of 1 or less gives only start.
    /// </summary>
    private IEnumerable<double> getDoubleRange(double start, double stop, int steps)
    {
      if (steps <= 1)
      {
        return Enumerable.Repeat(start, 1);
      }

      return Enumerable.Range(0, steps).Select(i => { return start + (stop - start) * (i / (double)(steps - 1)); });
    }

    /// <summary>
    /// Rebuilds inputPowerList: one level set to DutGain in GAIN mode, or an even range of input
    /// powers otherwise, each with its own new list of measurement points so levels never share
    /// result objects.
    /// </summary>
    private void buildInputPowerList(Configuration c, Int64 vnaMinFreq, Int64 vnaMaxFreq)
    {
      if (inputPowerList != null)
      {
        inputPowerList.Clear();
      }

      inputPowerList = new List<InputPowerItem>();

      ArrayList list = new ArrayList();

      if (c.InputPowerSelection == Configuration.InputPowerSelectionEnum.GAIN)
      {
        list.Add(c.DutGain);
      }
      else
      {
        list = new ArrayList(getDoubleRange(c.StartingInputPower, c.EndingInputPower, c.InputPowerRangeSteps).ToArray());
      }

      for (var i = 0; i < list.Count; i++)
      {
        var inputPowerItem = new InputPowerItem();
        inputPowerItem.Value = (double)list[i];
        // Two-section format puts an explicit sign and one decimal, e.g. 5 gives "+5.0 dBm" and
        // -12.34 gives "-12.3 dBm".
        inputPowerItem.Text = String.Format("{0:+0.0;-0.0} dBm", list[i]);

        if (c.InputPowerSelection == Configuration.InputPowerSelectionEnum.GAIN)
        {
          inputPowerItem.Color = new SolidColorBrush(Color.FromRgb(53, 124, 190));
        }
        else
        {
          // Range colours come from thirdOrderInterceptGraphTraceColors by position, so that table
          // needs at least as many entries as there are input power steps.
          inputPowerItem.Color = thirdOrderInterceptGraphTraceColors[i];
        }
        inputPowerItem.MeasurementPointList = buildMeasurementPointList(c, vnaMinFreq, vnaMaxFreq);

        inputPowerList.Add(inputPowerItem);
      }
    }

    /// <summary>
    /// Same spacing as getDoubleRange but for integer frequencies; each value is truncated toward
    /// zero by the cast.
    /// </summary>
    private IEnumerable<Int64> getLongRange(Int64 start, Int64 stop, int steps)
    {
      if (steps <= 1)
      {
        return Enumerable.Repeat(start, 1);
      }

      return Enumerable.Range(0, steps).Select(i =>
      {
        return (Int64)(start + (stop - start) * (i / (double)(steps - 1)));
      });
    }

    /// <summary>
    /// Builds one point per step, NumberOfSteps + 1 points in all since both ends are included,
    /// each with the two tones and their third-order intermod frequencies.
    /// </summary>
    private List<ThirdOrderInterceptMeasurementItem> buildMeasurementPointList(Configuration c, Int64 vnaMinFreq, Int64 vnaMaxFreq)
    {
      var list = new List<ThirdOrderInterceptMeasurementItem>();

      foreach (var centerFrequency in getLongRange(c.StartingCenterFrequency, c.EndingCenterFrequency, c.NumberOfSteps + 1).ToArray())
      {
        var measurementPointItem = new ThirdOrderInterceptMeasurementItem();

        // Tones sit half the offset each side of centre and intermods at 2*f1 - f2 and 2*f2 - f1.
        // Example: centre 1,000,000,000 and offset 1,000,000 give 999,500,000, 1,000,500,000,
        // 998,500,000 and 1,001,500,000 Hz; an odd offset loses its remainder in the integer
        // halving.
        var f1 = centerFrequency - c.FrequencyOffset / 2;
        var f2 = centerFrequency + c.FrequencyOffset / 2;
        var fLo = 2 * f1 - f2;
        var fHi = 2 * f2 - f1;

        measurementPointItem.CenterFreq = centerFrequency;
        measurementPointItem.Tone1Freq = f1;
        measurementPointItem.Tone2Freq = f2;
        measurementPointItem.LoImFreq = fLo;
        measurementPointItem.HiImFreq = fHi;

        list.Add(measurementPointItem);
      }

      return list;
    }

    /// <summary>
    /// Returns (any frequency below the minimum, any frequency above the maximum) over every step,
    /// using the same tone and intermod spacing as buildMeasurementPointList.
    /// </summary>
    private Tuple<Boolean, Boolean> validateCenterFrequencies(Configuration c, Int64 vnaMinFreq, Int64 vnaMaxFreq)
    {
      var isOutOfRangeUnderfrequency = false;
      var isOutOfRangeOverfrequency = false;

      foreach (var centerFrequency in getLongRange(c.StartingCenterFrequency, c.EndingCenterFrequency, c.NumberOfSteps + 1).ToArray())
      {
        var f1 = centerFrequency - c.FrequencyOffset / 2;
        var f2 = centerFrequency + c.FrequencyOffset / 2;
        var fLo = 2 * f1 - f2;
        var fHi = 2 * f2 - f1;

        // A limit equal to Int64.MinValue skips that check, so a limit that is not set never flags
        // anything.
        if (vnaMinFreq != Int64.MinValue)
        {
          if (centerFrequency < vnaMinFreq || f1 < vnaMinFreq || f2 < vnaMinFreq || fLo < vnaMinFreq || fHi < vnaMinFreq)
          {
            isOutOfRangeUnderfrequency = true;
          }
        }
        if (vnaMaxFreq != Int64.MinValue)
        {
          if (centerFrequency > vnaMaxFreq || f1 > vnaMaxFreq || f2 > vnaMaxFreq || fLo > vnaMaxFreq || fHi > vnaMaxFreq)
          {
            isOutOfRangeOverfrequency = true;
          }
        }
      }

      return new Tuple<Boolean, Boolean>(isOutOfRangeUnderfrequency, isOutOfRangeOverfrequency);
    }

    /// <summary>
    /// With calibration save and load support, the channel calibration is stored to a temporary
    /// file, the analyzer is preset, and the calibration is reloaded and the file deleted, so a
    /// full preset keeps the calibration. Without it, only the offset, auxiliary source, trigger,
    /// continuous sweep and marker settings used by the measurement are undone.
    /// </summary>
    private void presetVna()
    {
      if (isVnaSoftwareVersionHasCalibrationSaveAndLoadCommands)
      {
        send(netStream, tcpClient, String.Format("MMEMory:STOR:CHANnel{0}:CALibration {1}", vnaChannelNumber, vnaTempPreMeasurementCalDataFile + vnaStateFileExtension_S2_S4));

        send(netStream, tcpClient, "SYSTem:PRESet");

        send(netStream, tcpClient, String.Format("MMEMory:LOAD:CHANnel{0}:CALibration {1}", vnaChannelNumber, vnaTempPreMeasurementCalDataFile + vnaStateFileExtension_S2_S4));
        send(netStream, tcpClient, String.Format("MMEMory:DELete .\\State\\{0}", vnaTempPreMeasurementCalDataFile + vnaStateFileExtension_S2_S4));
      }
      else
      {
        send(netStream, tcpClient, String.Format("SENSe{0}:OFFSet:STATe {1}", vnaChannelNumber, "OFF"));
        send(netStream, tcpClient, String.Format("SOURce{0}:AUXiliary:STATe {1}", vnaChannelNumber, "OFF"));
        send(netStream, tcpClient, String.Format("TRIGger:SEQuence:SOURce {0}", "INTernal"));
        send(netStream, tcpClient, String.Format("INITiate{0}:CONTinuous {1}", vnaChannelNumber, "ON"));
        send(netStream, tcpClient, String.Format("CALCulate{0}:SELected:MARKer{1}:STATe {2}", vnaChannelNumber, 1, "OFF"));
      }
    }

    /// <summary>
    /// Pushes the saved configuration both to the input controls, converting Hz to each field's
    /// chosen units, and to the analyzer through the setVna helpers, then refreshes the
    /// annunciators and default buttons.
    /// </summary>
    private void configureVna()
    {
      send(netStream, tcpClient, String.Format("CALCulate{0}:PARameter{1}:DEFine {2}", vnaChannelNumber, vnaTraceNumber, "T2"));

      textBoxStartingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.StartingCenterFrequencyUnits, configuration.StartingCenterFrequency);
      textBoxEndingCenterFrequency.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.EndingCenterFrequencyUnits, configuration.EndingCenterFrequency);
      textBoxFrequencyOffset.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.FrequencyOffsetUnits, configuration.FrequencyOffset);

      setVnaStartStopFrequencies(configuration);

      textBoxNumberOfSteps.Value = configuration.NumberOfSteps;

      updateNumberOfStepsAnnunciator(configuration);

      textBoxIfBandwidth.Value = BrateLor.DisplayUtilities.ConvertToSelectedUnitsFromHz(configuration.IfBandwidthUnits, configuration.IfBandwidth);

      setVnaIfBandwidth(configuration.IfBandwidth);

      textBoxSweepPoints.Value = configuration.NumberOfPoints;

      setVnaNumberOfSweepPoints(configuration.NumberOfPoints);

      switch (configuration.InputPowerSelection)
      {
        case Configuration.InputPowerSelectionEnum.GAIN:
        default:
        {
          radioButtonInputPowerSelectionDutGain.IsChecked = true;
          break;
        }
        case Configuration.InputPowerSelectionEnum.RANGE:
        {
          radioButtonInputPowerSelectionRange.IsChecked = true;
          break;
        }
      }

      // The gain box shows DutGain negated while the analyzer gets DutGain unchanged as its power
      // level; e.g. a stored -20 shows as 20 and sets -20.
      textBoxDutGain.Value = -configuration.DutGain;

      setVnaPowerLevel(configuration.DutGain);

      textBoxStartingInputPower.Value = configuration.StartingInputPower;
      textBoxEndingInputPower.Value = configuration.EndingInputPower;
      textBoxInputPowerRangeSteps.Value = configuration.InputPowerRangeSteps;

      updateDutGainInputPowerAnnunciator(configuration);
      updateDefaultButtonsEnabledState();
    }

    // ******************************************************************

    // About

    private string getAssemblyCopyrightString(Assembly assembly)
    {
      var attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
      if (attributes.Length > 0)
      {
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
      }
      return string.Empty;
    }

    /// <summary>
    /// Sets isUiEnabled, which the Closing handler reads, and toggles the four main panels; when
    /// disabling with blur, one radius-10 blur is shared by the tab control and the annunciator
    /// panel, and enabling removes it and returns focus to the tab control.
    /// </summary>
    private void enableUi(Boolean isEnabled, Boolean isBlur = true)
    {
      isUiEnabled = isEnabled;

      if (isEnabled)
      {
        gridApplicationTitlePanel.IsEnabled = true;
        stepPanel.IsEnabled = true;
        tabControlMain.IsEnabled = true;
        gridNavigationButtonPanel.IsEnabled = true;

        tabControlMain.Focus();

        this.tabControlMain.Effect = null;

        this.panelAnnunciators.Effect = null;
      }
      else
      {
        gridApplicationTitlePanel.IsEnabled = false;
        stepPanel.IsEnabled = false;
        tabControlMain.IsEnabled = false;
        gridNavigationButtonPanel.IsEnabled = false;

        if (isBlur)
        {
          var blurEffect = new BlurEffect();
          blurEffect.Radius = 10;

          this.tabControlMain.Effect = blurEffect;

          this.panelAnnunciators.Effect = blurEffect;
        }
      }
    }

    private void updateFrequencyRangeAnnunciator(Configuration c)
    {
      String startFrequency = BrateLor.DisplayUtilities.FormatFrequencyStringWithUnitsFromHz(c.StartingCenterFrequency, false, true);
      String endFrequency = BrateLor.DisplayUtilities.FormatFrequencyStringWithUnitsFromHz(c.EndingCenterFrequency, false, true);

      labelFrequencyRangeAnnunciator.Content = startFrequency + " to " + endFrequency;
    }

    private void updateNumberOfStepsAnnunciator(Configuration c)
    {
      // Singular label only for exactly one step; zero and every other count use STEPS.
      if (c.NumberOfSteps == 1)
      {
        labelNumberOfStepsAnnunciator.Content = c.NumberOfSteps.ToString() + " STEP";
      }
      else
      {
        labelNumberOfStepsAnnunciator.Content = c.NumberOfSteps.ToString() + " STEPS";
      }

    }

    private void updateFrequencyOffsetAnnunciator(Configuration c)
    {
      labelFrequencyOffsetAnnunciator.Content = BrateLor.DisplayUtilities.FormatFrequencyStringWithUnitsFromHz(c.FrequencyOffset, false, true) + " OFFSET";
    }

    private void updateDutGainInputPowerAnnunciator(Configuration c)
    {
      if (c.InputPowerSelection == Configuration.InputPowerSelectionEnum.GAIN)
      {
        // Gain is shown as the negated stored value with sign and one decimal, e.g. -15 gives
        // "+15.0 dB GAIN".
        labelDutGainAnnunciator.Content = String.Format("{0:+0.0;-0.0} dB GAIN", -c.DutGain);
      }
      else
      {
        // The optional decimal drops a zero fraction, so -10 and -2.5 give "-10 to -2.5 dBm
        // INPUT".
        labelDutGainAnnunciator.Content = String.Format("{0:+0.#;-0.#}", c.StartingInputPower) + " to " + String.Format("{0:+0.#;-0.#} dBm INPUT", c.EndingInputPower);
      }
    }

    /// <summary>
    /// With neither caution nor error only the colour is set back, and the label text is left as it
    /// was.
    /// </summary>
    private void updateCautionErrorAnnunciator(Boolean isCautionOrError, Boolean isError)
    {
      if (isCautionOrError)
      {
        if (isError)
        {
          labelCautionErrorAnnunciator.Content = "ERROR";
          labelCautionErrorAnnunciator.Foreground = (Brush)new BrushConverter().ConvertFrom("#FFD32F2F");
        }
        else
        {
          labelCautionErrorAnnunciator.Content = "CAUTION";
          labelCautionErrorAnnunciator.Foreground = (Brush)new BrushConverter().ConvertFrom("#FFF9A825");
        }
      }
      else
      {
        labelCautionErrorAnnunciator.Foreground = (Brush)new BrushConverter().ConvertFrom("#FF372C33");
      }
    }
  }
}
