/*
 * Checks that a Configuration can append its settings as a section of a text file and read them
 * back, using a temporary file that each test writes and then deletes. One test round-trips every
 * setting past an analyser state already in the file. The others check that Read returns false
 * when the settings section is missing, how it parses the lines it finds, and which section wins
 * when there are two.
 */
using System;
using System.IO;
using BrateLor;
using Xunit;

namespace ThirdOrderIntercept.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own empty
        /// temporary file, and Dispose removes that file once the test ends.
        /// </summary>
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void AppendThenRead_GivesBackEverySetting()
        {
            // The analyser writes its own state first; the setup is appended after it.
            File.WriteAllText(path, "[VNA State]\nSENSE1:SWEEP:POINTS=201\n");
            var vna = new Vna();
            // The identification reply gives the Vna passed to Append a model, serial and version,
            // while the test at the end passes a bare Vna, so Append is expected to accept either.
            vna.PopulateInfo("CalteRio,S4-8000,00000001,20.1.3");
            var saved = new Configuration
            {
                StartingCenterFrequency = 1200000000,
                StartingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ,
                EndingCenterFrequency = 2500000000,
                EndingCenterFrequencyUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ,
                NumberOfSteps = 7,
                FrequencyOffset = 5000,
                FrequencyOffsetUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ,
                NumberOfPoints = 801,
                IfBandwidth = 300,
                IfBandwidthUnits = DisplayUtilities.FrequencyUnitsEnum.FREQUENCY_UNITS_HZ,
                InputPowerSelection = Configuration.InputPowerSelectionEnum.RANGE,
                DutGain = 12.5,
                StartingInputPower = -30,
                EndingInputPower = -5,
                InputPowerRangeSteps = 4,
            };
            // The settings are expected to land after the existing "[VNA State]" text without
            // replacing it, since Read must still find them there.
            saved.Append(path, vna, "127.0.0.1", 5025);
            var loaded = new Configuration();

            Assert.True(loaded.Read(path));
            Assert.Equal(saved.StartingCenterFrequency, loaded.StartingCenterFrequency);
            Assert.Equal(saved.StartingCenterFrequencyUnits, loaded.StartingCenterFrequencyUnits);
            Assert.Equal(saved.EndingCenterFrequency, loaded.EndingCenterFrequency);
            Assert.Equal(saved.EndingCenterFrequencyUnits, loaded.EndingCenterFrequencyUnits);
            Assert.Equal(saved.NumberOfSteps, loaded.NumberOfSteps);
            Assert.Equal(saved.FrequencyOffset, loaded.FrequencyOffset);
            Assert.Equal(saved.FrequencyOffsetUnits, loaded.FrequencyOffsetUnits);
            Assert.Equal(saved.NumberOfPoints, loaded.NumberOfPoints);
            Assert.Equal(saved.IfBandwidth, loaded.IfBandwidth);
            Assert.Equal(saved.IfBandwidthUnits, loaded.IfBandwidthUnits);
            Assert.Equal(saved.InputPowerSelection, loaded.InputPowerSelection);
            Assert.Equal(saved.DutGain, loaded.DutGain);
            Assert.Equal(saved.StartingInputPower, loaded.StartingInputPower);
            Assert.Equal(saved.EndingInputPower, loaded.EndingInputPower);
            Assert.Equal(saved.InputPowerRangeSteps, loaded.InputPowerRangeSteps);
        }

        [Fact]
        public void Read_WithoutTheSettingsSection_ReturnsFalse()
        {
            // NumberOfSteps appears only under the analyser's own section, so Read is expected to
            // return false because the settings section header is required.
            File.WriteAllText(path, "[VNA State]\nNumberOfSteps=3\n");

            Assert.False(new Configuration().Read(path));
        }

        [Fact]
        public void Read_SkipsCommentsAndOtherSections_MatchesLooseKeys_FallsBackToDefaults()
        {
            // The "#" and ";" lines, even after leading spaces, must be ignored, and the
            // NumberOfSteps=99 line under [Other] must not be read. "number of_POINTS = 1601" must
            // still set NumberOfPoints, so key matching is expected to ignore case, spaces and
            // underscores.
            File.WriteAllText(path,
                "[ip3\\settings]\n" +
                "# NumberOfSteps=55\n" +
                "  ; FrequencyOffset=7\n" +
                "number of_POINTS = 1601\n" +
                "IfBandwidth=wide\n" +
                "[Other]\n" +
                "NumberOfSteps=99\n");
            // NumberOfSteps stays 3 because its only line in the section is commented out, so a
            // missing key leaves the current value alone. IfBandwidth=wide does not parse, so the
            // preset 50 is replaced by DefaultIfBandwidth rather than kept.
            var configuration = new Configuration { NumberOfSteps = 3, IfBandwidth = 50 };

            Assert.True(configuration.Read(path));
            Assert.Equal(3, configuration.NumberOfSteps);
            Assert.Equal(Configuration.DefaultFrequencyOffset, configuration.FrequencyOffset);
            Assert.Equal(1601, configuration.NumberOfPoints);
            Assert.Equal(Configuration.DefaultIfBandwidth, configuration.IfBandwidth);
        }

        [Fact]
        public void Read_AfterTwoAppends_TheLastSectionStands()
        {
            // Both calls append to the same file, so the file ends up with two settings sections,
            // and Read must take the later value of 8 rather than 4.
            new Configuration { NumberOfSteps = 4 }.Append(path, new Vna(), "127.0.0.1", 5025);
            new Configuration { NumberOfSteps = 8 }.Append(path, new Vna(), "127.0.0.1", 5025);
            var loaded = new Configuration();

            Assert.True(loaded.Read(path));
            Assert.Equal(8, loaded.NumberOfSteps);
        }
    }
}
