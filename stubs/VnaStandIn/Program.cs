// A plain stand-in for the 4-port vector network analyser and its software, which the program
// drives over SCPI on TCP. It is not the instrument: it keeps the settings the program sends,
// answers them back, and works out the levels a device under test between the power combiner
// and port 2 would give, so that every step of the program can run without the hardware.
//
//   dotnet run --project stubs/VnaStandIn [-- --port 5025 --model S4-8000 --version 20.1.3
//       --min-frequency 100000 --max-frequency 8000000000 --min-power -50 --max-power 10
//       --gain 20 --oip3 30]
//
// Lines typed on its console run as commands too: that is where the power calibration of ports
// 1 and 3, done on the instrument with a power meter, is switched on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace VnaStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["--port"] = "5025",
                ["--model"] = "S4-8000",
                ["--version"] = "20.1.3",
                ["--min-frequency"] = "100000",
                ["--max-frequency"] = "8000000000",
                ["--min-power"] = "-50",
                ["--max-power"] = "10",
                ["--gain"] = "20",
                ["--oip3"] = "30",
            };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (!options.ContainsKey(args[i]))
                {
                    Console.Error.WriteLine("unknown option " + args[i] + "; options: " + string.Join(" ", options.Keys));
                    return;
                }
                options[args[i]] = args[i + 1];
            }

            var analyser = new Analyser(options);
            int port = int.Parse(options["--port"], CultureInfo.InvariantCulture);

            var console = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string reply = analyser.Execute(line);
                    if (reply != null)
                    {
                        Console.WriteLine(reply);
                    }
                }
            });
            console.IsBackground = true;
            console.Start();

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("VNA stand-in " + options["--model"] + " listening on 127.0.0.1:" + port);
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    Console.WriteLine("connected");
                    try
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            Console.WriteLine("> " + line);
                            string reply = analyser.Execute(line);
                            if (reply != null)
                            {
                                byte[] bytes = Encoding.UTF8.GetBytes(reply + "\n");
                                stream.Write(bytes, 0, bytes.Length);
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                    Console.WriteLine("disconnected");
                }
            }
        }
    }

    public class Analyser
    {
        private const string StateSection = "[VNA Stand-in State]";
        private const double NoiseFloor = -110;
        private const string Start = "SENSE1:FREQUENCY:START";
        private const string Stop = "SENSE1:FREQUENCY:STOP";
        private const string Points = "SENSE1:SWEEP:POINTS";
        private const string SourcePower = "SOURCE1:POWER:LEVEL:IMMEDIATE:AMPLITUDE";
        private const string AuxiliaryPower = "SOURCE1:AUXILIARY:POWER:AMPLITUDE";
        private const string AuxiliaryFrequency = "SOURCE1:AUXILIARY:FREQUENCY:START";
        private const string AuxiliaryState = "SOURCE1:AUXILIARY:STATE";
        private const string Port1Frequency = "SENSE1:OFFSET:PORT1:FREQUENCY:START";

        private readonly Dictionary<string, string> options;
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private bool isReceiverCalibrationTaken;
        private bool isReceiverCorrectionOn;
        private readonly bool[] isPortPowerCorrectionOn = new bool[5];

        public Analyser(Dictionary<string, string> options)
        {
            this.options = options;
            preset();
        }

        /// <summary>
        /// Returns the reply line of a query, or null for a command that gets none.
        /// </summary>
        public string Execute(string line)
        {
            lock (this)
            {
                line = line.Trim();
                int space = line.IndexOf(' ');
                // Headers are compared only in the long forms spelled in this class. A SCPI short
                // form such as SENS1:FREQ:STAR, which the standard lets an instrument accept,
                // matches no case and no setting. A query of it gets an empty reply, and a command
                // of it is dropped.
                string header = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
                bool isQuery = header.EndsWith("?");
                header = header.TrimEnd('?');
                // Port 1 is the source and port 2 the receiver, whichever way the offset names them.
                header = header.Replace("SENSE1:OFFSET:SOURCE:", "SENSE1:OFFSET:PORT1:").Replace("SENSE1:OFFSET:RECEIVER:", "SENSE1:OFFSET:PORT2:");

                try
                {
                    if (isQuery)
                    {
                        return query(header);
                    }
                    command(header, argument);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error in \"" + line + "\": " + e.Message);
                }
                // A failed command or query is only written to this console and never goes to a
                // SCPI error queue. A SYSTEM:ERROR? query matches no case here and gets an empty
                // reply. A failed query still answers one empty line, so a client that reads one
                // line per query stays in step.
                return isQuery ? "" : null;
            }
        }

        private string query(string header)
        {
            Match marker = Regex.Match(header, @"^CALCULATE1:MARKER([1-4]):Y$");
            Match portCorrection = Regex.Match(header, @"^SOURCE1:POWER:PORT([1-4]):CORRECTION:STATE$");
            switch (header)
            {
                case "*IDN":
                    // The maker and the serial number 00000001 are fixed. Only the model and the
                    // version follow the options, unlike an instrument, which reports its own.
                    return "CalteRio," + options["--model"] + ",00000001," + options["--version"];
                case "*OPC":
                // The reply is 1 at once, because no command here takes time to finish. An
                // instrument answers *OPC? only once its pending operations are complete.
                case "SYST:READY":
                    return "1";
                case "SERVICE:SWEEP:FREQUENCY:MINIMUM":
                    return options["--min-frequency"];
                case "SERVICE:SWEEP:FREQUENCY:MAXIMUM":
                    return options["--max-frequency"];
                case "SERVICE:SWEEP:POWER:MINIMUM":
                    return options["--min-power"];
                case "SERVICE:SWEEP:POWER:MAXIMUM":
                    return options["--max-power"];
                case "SENSE1:FREQUENCY:DATA":
                    return string.Join(",", sweep().Select(format));
                case "CALCULATE1:TRACE1:DATA:FDATA":
                    // Nothing is measured: each sweep point's level comes from level(), and the
                    // second value of every pair is 0.
                    return string.Join(",", sweep().Select(f => format(level(f)) + ",0"));
                case "SENSE1:CORRECTION:RECEIVER2:STATE":
                    return isReceiverCorrectionOn ? "1" : "0";
            }
            if (marker.Success)
            {
                return format(level(number("CALCULATE1:MARKER" + marker.Groups[1].Value + ":X"))) + ",0";
            }
            if (portCorrection.Success)
            {
                return isPortPowerCorrectionOn[int.Parse(portCorrection.Groups[1].Value)] ? "1" : "0";
            }
            string value;
            // A query of a header that matches no case and no setting gives an empty reply instead
            // of an error, as with the short forms above.
            return settings.TryGetValue(header, out value) ? value : "";
        }

        private void command(string header, string argument)
        {
            Match portCorrection = Regex.Match(header, @"^SOURCE1:POWER:PORT([1-4]):CORRECTION:STATE$");
            bool isOn = argument.ToUpperInvariant() == "ON" || argument == "1";
            switch (header)
            {
                case "SYSTEM:PRESET":
                    preset();
                    return;
                case "SENSE1:FREQUENCY:CENTER":
                case "SENSE1:FREQUENCY:SPAN":
                    double center = header.EndsWith("CENTER") ? parse(argument) : (number(Start) + number(Stop)) / 2;
                    double span = header.EndsWith("SPAN") ? parse(argument) : number(Stop) - number(Start);
                    settings[Start] = format(center - span / 2);
                    settings[Stop] = format(center + span / 2);
                    return;
                case "SENSE1:CORRECTION:RECEIVER2:COLLECT:TCHANNEL:ACQUIRE":
                    isReceiverCalibrationTaken = true;
                    return;
                case "SENSE1:CORRECTION:RECEIVER2:STATE":
                    isReceiverCorrectionOn = isOn && isReceiverCalibrationTaken;
                    return;
                case "MMEMORY:STOR:CHANNEL1:CALIBRATION":
                case "MMEMORY:STORE:CHANNEL1:CALIBRATION":
                    Directory.CreateDirectory("State");
                    File.WriteAllLines(Path.Combine("State", argument), new[]
                    {
                        isReceiverCalibrationTaken.ToString(), isReceiverCorrectionOn.ToString(),
                        isPortPowerCorrectionOn[1].ToString(), isPortPowerCorrectionOn[3].ToString()
                    });
                    return;
                case "MMEMORY:LOAD:CHANNEL1:CALIBRATION":
                    string[] states = File.ReadAllLines(Path.Combine("State", argument));
                    isReceiverCalibrationTaken = bool.Parse(states[0]);
                    isReceiverCorrectionOn = bool.Parse(states[1]);
                    isPortPowerCorrectionOn[1] = bool.Parse(states[2]);
                    isPortPowerCorrectionOn[3] = bool.Parse(states[3]);
                    return;
                case "MMEMORY:DELETE":
                    File.Delete(localPath(argument));
                    return;
                case "MMEMORY:STORE:STATE":
                    File.WriteAllLines(localPath(argument), new[] { StateSection }.Concat(settings.Select(s => s.Key + "=" + s.Value)));
                    return;
                case "MMEMORY:LOAD":
                    bool isOwnSection = false;
                    foreach (string fileLine in File.ReadAllLines(localPath(argument)))
                    {
                        if (fileLine.StartsWith("["))
                        {
                            isOwnSection = fileLine == StateSection;
                        }
                        else if (isOwnSection && fileLine.Contains('=') && settings.ContainsKey(fileLine.Split('=')[0]))
                        {
                            settings[fileLine.Split('=')[0]] = fileLine.Substring(fileLine.IndexOf('=') + 1);
                        }
                    }
                    return;
            }
            if (portCorrection.Success)
            {
                isPortPowerCorrectionOn[int.Parse(portCorrection.Groups[1].Value)] = isOn;
            }
            else if (settings.ContainsKey(header))
            {
                settings[header] = argument;
            }
        }

        /// <summary>
        /// The settings and their values after a preset; no other setting is kept. The corrections
        /// are switched off.
        /// </summary>
        private void preset()
        {
            settings.Clear();
            settings[Start] = options["--min-frequency"];
            settings[Stop] = options["--max-frequency"];
            settings[Points] = "201";
            settings["SENSE1:BWIDTH:RESOLUTION"] = "10000";
            settings[SourcePower] = "0";
            settings["SOURCE1:AUXILIARY:PORT"] = "3";
            settings[AuxiliaryPower] = "0";
            settings[AuxiliaryFrequency] = options["--min-frequency"];
            settings["SOURCE1:AUXILIARY:FREQUENCY:STOP"] = options["--min-frequency"];
            settings[AuxiliaryState] = "OFF";
            settings["SENSE1:OFFSET:STATE"] = "OFF";
            settings["SENSE1:OFFSET:TYPE"] = "PORT";
            settings[Port1Frequency] = options["--min-frequency"];
            settings["SENSE1:OFFSET:PORT1:FREQUENCY:STOP"] = options["--min-frequency"];
            settings["SENSE1:OFFSET:PORT2:FREQUENCY:START"] = options["--min-frequency"];
            settings["SENSE1:OFFSET:PORT2:FREQUENCY:STOP"] = options["--max-frequency"];
            settings["CALCULATE1:PARAMETER1:DEFINE"] = "S11";
            settings["INITIATE1:CONTINUOUS"] = "ON";
            settings["TRIGGER:SEQUENCE:SOURCE"] = "INTERNAL";
            settings["MMEMORY:STORE:STYPE"] = "STATE";
            for (int n = 1; n <= 4; n++)
            {
                settings["CALCULATE1:MARKER" + n + ":X"] = options["--min-frequency"];
                settings["CALCULATE1:SELECTED:MARKER" + n + ":STATE"] = "OFF";
            }
            isReceiverCorrectionOn = false;
            isPortPowerCorrectionOn[1] = false;
            isPortPowerCorrectionOn[3] = false;
        }

        /// <summary>
        /// The sweep's points from start to stop; a point that falls on a whole hertz stays whole.
        /// </summary>
        private IEnumerable<double> sweep()
        {
            long start = (long)number(Start);
            long stop = (long)number(Stop);
            int count = Math.Max(1, (int)number(Points));
            return Enumerable.Range(0, count).Select(i => count == 1 ? start : start + (double)((stop - start) * i) / (count - 1));
        }

        /// <summary>
        /// The level at port 2 at a frequency: tone 1 from port 1, tone 2 from the auxiliary port
        /// when it is on, both raised by the gain, their third-order products below them by twice
        /// the distance to the OIP3, and the noise floor everywhere else.
        /// </summary>
        private double level(double frequency)
        {
            double gain = parse(options["--gain"]);
            double oip3 = parse(options["--oip3"]);
            double f1 = number(Port1Frequency);
            double out1 = number(SourcePower) + gain;
            var tones = new List<Tuple<double, double>> { Tuple.Create(f1, out1) };
            if (settings[AuxiliaryState].ToUpperInvariant() == "ON" || settings[AuxiliaryState] == "1")
            {
                double f2 = number(AuxiliaryFrequency);
                double out2 = number(AuxiliaryPower) + gain;
                tones.Add(Tuple.Create(f2, out2));
                tones.Add(Tuple.Create(2 * f1 - f2, 2 * out1 + out2 - 2 * oip3));
                tones.Add(Tuple.Create(2 * f2 - f1, out1 + 2 * out2 - 2 * oip3));
            }
            double result = NoiseFloor;
            foreach (var tone in tones.Where(t => Math.Abs(t.Item1 - frequency) < 0.5))
            {
                result = Math.Max(result, tone.Item2);
            }
            return result;
        }

        private double number(string setting)
        {
            return parse(settings[setting]);
        }

        private static double parse(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A path the program sends, without its quotes and with its separators made this
        /// system's, so that ".\State\NAME" is found here too.
        /// </summary>
        private static string localPath(string argument)
        {
            return argument.Trim('"').Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
