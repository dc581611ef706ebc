/*
 * Holds the third order intercept settings, loads them from an INI-style text file and appends
 * them back to one. Read collects the key=value lines inside the [IP3\Settings] section into a
 * two-column table. Parse then walks that table and hands each pair to parseKey, which matches the
 * key after sanitizeKey has dropped spaces and underscores and lowercased it. parseKey stores a
 * typed value in the matching public field, and numbers that fail to parse fall back to the
 * field's Default constant. Append writes the current fields in the same key=value form that Read
 * accepts.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace BrateLor
{
    /// <summary>
    /// Each setting is a public field paired with a private key string; defaultAll, parseKey and
    /// Append each list every setting by hand, so adding one means touching all three.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Filled by Read with one row per key=value line from the settings section, with both
        /// columns held as trimmed strings. Parse is public and reads only this table, so it works
        /// on any table with Key and Value columns.
        /// </summary>
        public DataTable Ip3ConfigurationDataTable;
        private const string columnNameKey = "Key";
        private const string columnNameValue = "Value";
        private const char delimiterChar = '=';
        private const string frequencyUnits_Hz = "Hz";
        private const string frequencyUnits_Khz = "kHz";
        private const string frequencyUnits_Mhz = "MHz";
        private const string frequencyUnits_Ghz = "GHz";
        /// <summary>
        /// Compared against sanitizeKey output, so the header also matches in any letter case and
        /// with spaces or underscores inside the brackets, e.g. "[ip3\ settings]".
        /// </summary>
        private const string ip3SettingsSectionKey = "[IP3\\Settings]";
        public bool IsIp3SettingsSectionFound = false;
        private const string startingCenterFrequencyKey = "StartingCenterFrequency";
        public long StartingCenterFrequency = Configuration.DefaultStartingCenterFrequency;
        public const long DefaultStartingCenterFrequency = 500000000;
        private const string startingCenterFrequencyUnitsKey = "StartingCenterFrequencyUnits";
        public DisplayUtilities.FrequencyUnitsEnum StartingCenterFrequencyUnits = Configuration.DefaultStartingCenterFrequencyUnits;
        public const DisplayUtilities.FrequencyUnitsEnum DefaultStartingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
        private const string endingCenterFrequencyKey = "EndingCenterFrequency";
        public long EndingCenterFrequency = Configuration.DefaultEndingCenterFrequency;
        public const long DefaultEndingCenterFrequency = 550000000;
        private const string endingCenterFrequencyUnitsKey = "EndingCenterFrequencyUnits";
        public DisplayUtilities.FrequencyUnitsEnum EndingCenterFrequencyUnits = Configuration.DefaultEndingCenterFrequencyUnits;
        public const DisplayUtilities.FrequencyUnitsEnum DefaultEndingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
        private const string numberOfStepsKey = "NumberOfSteps";
        public int NumberOfSteps = Configuration.DefaultNumberOfSteps;
        public const int DefaultNumberOfSteps = 10;
        private const string frequencyOffsetKey = "FrequencyOffset";
        public long FrequencyOffset = Configuration.DefaultFrequencyOffset;
        public const long DefaultFrequencyOffset = 100000;
        private const string frequencyOffsetUnitsKey = "FrequencyOffsetUnits";
        public DisplayUtilities.FrequencyUnitsEnum FrequencyOffsetUnits = Configuration.DefaultFrequencyOffsetUnits;
        public const DisplayUtilities.FrequencyUnitsEnum DefaultFrequencyOffsetUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
        private const string numberOfPointsKey = "NumberOfPoints";
        public int NumberOfPoints = Configuration.DefaultNumberOfPoints;
        public const int DefaultNumberOfPoints = 401;
        private const string ifBandwidthKey = "IfBandwidth";
        public double IfBandwidth = Configuration.DefaultIfBandwidth;
        public const double DefaultIfBandwidth = 1000;
        private const string ifBandwidthUnitsKey = "IfBandwidthUnits";
        public DisplayUtilities.FrequencyUnitsEnum IfBandwidthUnits = Configuration.DefaultIfBandwidthUnits;
        public const DisplayUtilities.FrequencyUnitsEnum DefaultIfBandwidthUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
        private const string inputPowerSelectionKey = "InputPowerSelection";
        private const string inputPowerSelectionGain = "Gain";
        private const string inputPowerSelectionRange = "Range";
        public InputPowerSelectionEnum InputPowerSelection;
        public enum InputPowerSelectionEnum
        {
            GAIN,
            RANGE
        }
        private const string dutGainKey = "DutGain";
        public const double DefaultDutGain = 0.0;
        public double DutGain = 0.0;
        private const string startingInputPowerKey = "StartingInputPower";
        /// <summary>
        /// These two Default fields are instance fields, not constants, so they hold 0.0 unless
        /// assigned elsewhere before defaultAll or parseKey reads them.
        /// </summary>
        public double DefaultStartingInputPower;
        public double StartingInputPower;
        private const string endingInputPowerKey = "EndingInputPower";
        public double DefaultEndingInputPower;
        public double EndingInputPower;
        private const string inputPowerRangeStepsKey = "InputPowerRangeSteps";
        public int InputPowerRangeSteps = Configuration.DefaultInputPowerRangeSteps;
        public const int DefaultInputPowerRangeSteps = 3;

        /// <summary>
        /// The table field has no initializer and is still null here, so the Clear branch does not
        /// run; the effect is resetting the flag and loading every default.
        /// </summary>
        public Configuration()
        {
            if (Ip3ConfigurationDataTable != null)
            {
                Ip3ConfigurationDataTable.Clear();
            }
            IsIp3SettingsSectionFound = false;
            defaultAll();
        }

        /// <summary>
        /// StartingInputPower and EndingInputPower copy whatever the instance Default fields hold
        /// at the moment this runs.
        /// </summary>
        private void defaultAll()
        {
            StartingCenterFrequency = Configuration.DefaultStartingCenterFrequency;
            StartingCenterFrequencyUnits = Configuration.DefaultStartingCenterFrequencyUnits;
            EndingCenterFrequency = Configuration.DefaultEndingCenterFrequency;
            EndingCenterFrequencyUnits = Configuration.DefaultEndingCenterFrequencyUnits;
            NumberOfSteps = Configuration.DefaultNumberOfSteps;
            FrequencyOffset = Configuration.DefaultFrequencyOffset;
            FrequencyOffsetUnits = Configuration.DefaultFrequencyOffsetUnits;
            NumberOfPoints = Configuration.DefaultNumberOfPoints;
            IfBandwidth = Configuration.DefaultIfBandwidth;
            IfBandwidthUnits = Configuration.DefaultIfBandwidthUnits;
            InputPowerSelection = Configuration.InputPowerSelectionEnum.GAIN;
            DutGain = Configuration.DefaultDutGain;
            StartingInputPower = DefaultStartingInputPower;
            EndingInputPower = DefaultEndingInputPower;
            InputPowerRangeSteps = Configuration.DefaultInputPowerRangeSteps;
        }

        /// <summary>
        /// Returns whether an [IP3\Settings] header was found, not whether every key parsed;
        /// failures opening or reading the file propagate as exceptions. Each call replaces the
        /// table, but fields not named in the file keep their current values instead of being
        /// reset.
        /// </summary>
        public bool Read(string filePath)
        {
            bool success = true;

            IsIp3SettingsSectionFound = false;

            Ip3ConfigurationDataTable = new DataTable();
            Ip3ConfigurationDataTable.Columns.Add(columnNameKey, typeof(string));
            Ip3ConfigurationDataTable.Columns.Add(columnNameValue, typeof(string));

            try
            {
                string line;
                // True only for lines after the settings header and before the next line that
                // starts with '['.
                bool settingsSectionFound = false;
                using (StreamReader sr = new StreamReader(filePath))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Trimming first lets indented comments and headers be recognised; empty
                        // lines are skipped before isLineCommented, which reads the first
                        // character.
                        line = line.Trim();
                        if (line.Length == 0 || isLineCommented(line))
                        {
                            continue;
                        }
                        // The header test comes before the generic '[' test, so the settings
                        // header opens the section instead of closing it.
                        if (sanitizeKey(line) == ip3SettingsSectionKey.ToLower())
                        {
                            IsIp3SettingsSectionFound = true;
                            settingsSectionFound = true;
                        }
                        else if (line[0] == '[')
                        {
                            // Any other header ends the settings section; a later settings header
                            // reopens it, and its rows are appended after the earlier ones.
                            settingsSectionFound = false;
                        }
                        else if (settingsSectionFound && line.Contains(delimiterChar))
                        {
                            // Split on every '=', so for "Key=a=b" only "a" is stored. A line
                            // "Key=" stores an empty value, which the numeric parsers turn into
                            // the default.
                            string[] chunks = line.Split(delimiterChar);
                            Ip3ConfigurationDataTable.Rows.Add(new object[] { chunks[0].Trim(), chunks[1].Trim() });
                        }
                    }
                    // Parse assigns the fields from the table, and Read's result is then taken
                    // from the header flag alone.
                    success = Parse();
                    success = IsIp3SettingsSectionFound;

                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return success;
        }

        /// <summary>
        /// Walks rows in file order, so a repeated key ends with its later value. The result
        /// reflects only the last row: false if its key is unknown, and true if there are no rows
        /// or the table is null.
        /// </summary>
        public bool Parse()
        {
            bool success = true;
            if (Ip3ConfigurationDataTable != null)
            {
                foreach (DataRow row in Ip3ConfigurationDataTable.Rows)
                {
                    string key = row[columnNameKey].ToString().Trim();
                    string value = row[columnNameValue].ToString().Trim();
                    success = parseKey(key, value);
                }
            }
            return success;
        }

        /// <summary>
        /// Matches the sanitized key against each known key lowercased; e.g. "Number_Of Steps"
        /// becomes "numberofsteps" and sets NumberOfSteps. An unknown key changes nothing and
        /// returns false.
        /// </summary>
        private bool parseKey(string key, string value)
        {
            bool success = true;
            key = sanitizeKey(key);

            if (key == startingCenterFrequencyKey.ToLower())
            {
                StartingCenterFrequency = parseLong(value, Configuration.DefaultStartingCenterFrequency);
            }
            else if (key == startingCenterFrequencyUnitsKey.ToLower())
            {
                StartingCenterFrequencyUnits = parseFrequencyUnits(value);
            }
            else if (key == endingCenterFrequencyKey.ToLower())
            {
                EndingCenterFrequency = parseLong(value, Configuration.DefaultEndingCenterFrequency);
            }
            else if (key == endingCenterFrequencyUnitsKey.ToLower())
            {
                EndingCenterFrequencyUnits = parseFrequencyUnits(value);
            }
            else if (key == numberOfStepsKey.ToLower())
            {
                NumberOfSteps = parseInt(value, Configuration.DefaultNumberOfSteps);
            }
            else if (key == frequencyOffsetKey.ToLower())
            {
                FrequencyOffset = parseLong(value, Configuration.DefaultFrequencyOffset);
            }
            else if (key == frequencyOffsetUnitsKey.ToLower())
            {
                FrequencyOffsetUnits = parseFrequencyUnits(value);
            }
            else if (key == numberOfPointsKey.ToLower())
            {
                NumberOfPoints = parseInt(value, Configuration.DefaultNumberOfPoints);
            }
            else if (key == ifBandwidthKey.ToLower())
            {
                IfBandwidth = parseDouble(value, Configuration.DefaultIfBandwidth);
            }
            else if (key == ifBandwidthUnitsKey.ToLower())
            {
                IfBandwidthUnits = parseFrequencyUnits(value);
            }
            else if (key == inputPowerSelectionKey.ToLower())
            {
                InputPowerSelection = parseInputPowerSelection(value);
            }
            else if (key == dutGainKey.ToLower())
            {
                DutGain = parseDouble(value, Configuration.DefaultDutGain);
            }
            else if (key == startingInputPowerKey.ToLower())
            {
                StartingInputPower = parseDouble(value, DefaultStartingInputPower);
            }
            else if (key == endingInputPowerKey.ToLower())
            {
                EndingInputPower = parseDouble(value, DefaultEndingInputPower);
            }
            else if (key == inputPowerRangeStepsKey.ToLower())
            {
                InputPowerRangeSteps = parseInt(value, Configuration.DefaultInputPowerRangeSteps);
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// sanitizeKey also strips spaces and underscores from the number, so "1 000" parses as
        /// 1000. Any failure returns the supplied default instead of throwing.
        /// </summary>
        private int parseInt(string s, int defaultValue)
        {
            int i;
            if (Int32.TryParse(sanitizeKey(s), out i) == true)
            {
                return i;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Same rules as parseInt with the 64-bit range, e.g. "500_000_000" gives 500000000. A
        /// value beyond long range fails TryParse and yields the default.
        /// </summary>
        private long parseLong(string s, long defaultValue)
        {
            long i;
            if (Int64.TryParse(sanitizeKey(s), out i) == true)
            {
                return i;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// TryParse without a culture argument uses the current culture's number format, the same
        /// culture that ToString in Append uses.
        /// </summary>
        private double parseDouble(string s, double defaultValue)
        {
            double i;
            if (Double.TryParse(sanitizeKey(s), out i) == true)
            {
                return i;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Accepts true, on or yes in any case; every other string gives false.
        /// </summary>
        private bool parseBoolean(string s)
        {
            switch (sanitizeKey(s))
            {
                case "true":
                case "on":
                case "yes":
                    return true;
                case "false":
                case "off":
                case "no":
                default:
                    return false;
            }
        }

        /// <summary>
        /// Splits on commas, drops empty entries and trims each item; "a,,b" gives ["a","b"], while
        /// "a, ,b" keeps the blank item and gives ["a","","b"].
        /// </summary>
        private string[] parseStringArray(string s)
        {
            string[] array = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = array[i].Trim();
            }
            return array;
        }

        /// <summary>
        /// Used on keys and values alike, so matching ignores case, spaces and underscores; e.g.
        /// "Start Center_Freq" becomes "startcenterfreq".
        /// </summary>
        private string sanitizeKey(string key)
        {
            return key.Replace(" ", "").Replace("_", "").ToLower();
        }

        /// <summary>
        /// Expects a non-empty line, since Substring(0, 1) throws on an empty string; Read checks
        /// the length first. A leading ';' or '#' marks a comment, which is how Read skips the '#'
        /// lines that Append writes.
        /// </summary>
        private bool isLineCommented(string line)
        {
            line = line.Trim();
            string ch = line.Substring(0, 1);
            if (ch[0] == ';' || ch[0] == '#')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches Hz, kHz, MHz or GHz in any case. An unrecognised or empty value gives MHz, not
        /// the setting's own Default constant, so an empty FrequencyOffsetUnits becomes MHz rather
        /// than kHz.
        /// </summary>
        private DisplayUtilities.FrequencyUnitsEnum parseFrequencyUnits(string s)
        {
            DisplayUtilities.FrequencyUnitsEnum value = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            s = sanitizeKey(s);
            if (s == frequencyUnits_Hz.ToLower())
            {
                value = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ;
            }
            else if (s == frequencyUnits_Khz.ToLower())
            {
                value = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            else if (s == frequencyUnits_Mhz.ToLower())
            {
                value = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }
            else if (s == frequencyUnits_Ghz.ToLower())
            {
                value = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ;
            }
            return value;
        }

        /// <summary>
        /// Inverse of parseFrequencyUnits for writing; any enum value outside the four cases gives
        /// "Hz".
        /// </summary>
        private string getFrequencyUnitsString(DisplayUtilities.FrequencyUnitsEnum value)
        {
            switch (value)
            {
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ:
                    return frequencyUnits_Hz;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                    return frequencyUnits_Khz;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                    return frequencyUnits_Mhz;
                case DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ:
                    return frequencyUnits_Ghz;
            }
            return frequencyUnits_Hz;
        }

        /// <summary>
        /// Any value other than gain or range gives GAIN.
        /// </summary>
        private InputPowerSelectionEnum parseInputPowerSelection(string s)
        {
            InputPowerSelectionEnum value = InputPowerSelectionEnum.GAIN;
            s = sanitizeKey(s);
            if (s == inputPowerSelectionGain.ToLower())
            {
                value = InputPowerSelectionEnum.GAIN;
            }
            else if (s == inputPowerSelectionRange.ToLower())
            {
                value = InputPowerSelectionEnum.RANGE;
            }
            return value;
        }

        private string getInputPowerSelectionString(InputPowerSelectionEnum value)
        {
            switch (value)
            {
                case InputPowerSelectionEnum.GAIN:
                    return inputPowerSelectionGain;
                case InputPowerSelectionEnum.RANGE:
                    return inputPowerSelectionRange;
            }
            return inputPowerSelectionGain;
        }


        /// <summary>
        /// Opens the file in append mode, creating it if absent, so each call adds another settings
        /// section after any existing content. Since Read keeps rows in order, reading such a file
        /// back applies the last section's values. vna's members are read directly, so vna must not
        /// be null.
        /// </summary>
        public void Append(string filePath, Vna vna, string ip, int port)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath, true))
                {
                    // Keys keep their original casing and there are no spaces around '='; Read
                    // trims and sanitizes, so it also accepts hand-edited variants of this form.
                    sw.WriteLine(ip3SettingsSectionKey);
                    sw.WriteLine(startingCenterFrequencyKey + delimiterChar + StartingCenterFrequency.ToString());
                    sw.WriteLine(startingCenterFrequencyUnitsKey + delimiterChar + getFrequencyUnitsString(StartingCenterFrequencyUnits));
                    sw.WriteLine(endingCenterFrequencyKey + delimiterChar + EndingCenterFrequency.ToString());
                    sw.WriteLine(endingCenterFrequencyUnitsKey + delimiterChar + getFrequencyUnitsString(EndingCenterFrequencyUnits));
                    sw.WriteLine(numberOfStepsKey + delimiterChar + NumberOfSteps.ToString());
                    sw.WriteLine(frequencyOffsetKey + delimiterChar + FrequencyOffset.ToString());
                    sw.WriteLine(frequencyOffsetUnitsKey + delimiterChar + getFrequencyUnitsString(FrequencyOffsetUnits));
                    sw.WriteLine(numberOfPointsKey + delimiterChar + NumberOfPoints.ToString());
                    sw.WriteLine(ifBandwidthKey + delimiterChar + IfBandwidth.ToString());
                    sw.WriteLine(ifBandwidthUnitsKey + delimiterChar + getFrequencyUnitsString(IfBandwidthUnits));
                    sw.WriteLine(inputPowerSelectionKey + delimiterChar + getInputPowerSelectionString(InputPowerSelection));
                    sw.WriteLine(dutGainKey + delimiterChar + DutGain.ToString());
                    sw.WriteLine(startingInputPowerKey + delimiterChar + StartingInputPower.ToString());
                    sw.WriteLine(endingInputPowerKey + delimiterChar + EndingInputPower.ToString());
                    sw.WriteLine(inputPowerRangeStepsKey + delimiterChar + InputPowerRangeSteps.ToString());

                    // Every line from here starts with '#', which Read skips as a comment, so this
                    // information block has no effect when the file is read back.
                    sw.WriteLine("#");
                    sw.WriteLine("# THIRD ORDER INTERCEPT INFO");
                    sw.WriteLine("# Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                    sw.WriteLine("#");
                    sw.WriteLine("# VNA");
                    sw.WriteLine("# Model: " + vna.model);
                    sw.WriteLine("# Serial Number: " + vna.serialNumberString);
                    sw.WriteLine("# Version: " + vna.versionString);
                    sw.WriteLine("# IP: " + ip);
                    sw.WriteLine("# Port: " + port.ToString());
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
