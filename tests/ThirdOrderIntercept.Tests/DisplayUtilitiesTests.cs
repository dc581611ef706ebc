/*
 * Checks DisplayUtilities' conversions between whole hertz and a chosen unit, its unit choice by
 * size, and its frequency and magnitude formatting.
 */
using System.Globalization;
using BrateLor;
using Xunit;
using static BrateLor.DisplayUtilities.FrequencyUnitsEnum;

namespace ThirdOrderIntercept.Tests
{
    public class DisplayUtilitiesTests
    {
        [Fact]
        public void FrequencyTypedInUnits_ConvertsToWholeHzAndBack()
        {
            // This fixes the decimal separator as "." so the expected strings hold on any machine
            // culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal(12500, DisplayUtilities.ConvertToHzFromSelectedUnits(FREQUENCY_UNITS_KHZ, 12.5));
            // 500.1234567 MHz is 500123456.7 Hz, and the expected 500123457 shows the conversion
            // rounds to the nearest whole hertz.
            Assert.Equal(500123457, DisplayUtilities.ConvertToHzFromSelectedUnits(FREQUENCY_UNITS_MHZ, 500.1234567));
            Assert.Equal(1500000000, DisplayUtilities.ConvertToHzFromSelectedUnits(FREQUENCY_UNITS_GHZ, 1.5));
            Assert.Equal(500.123457, DisplayUtilities.ConvertToSelectedUnitsFromHz(FREQUENCY_UNITS_MHZ, 500123457));

            // The four cases put the unit boundaries at 1000 Hz and 1000000 Hz: 999 stays Hz,
            // 999999 is kHz, 1000000 is MHz, and 8000000000 is GHz.
            Assert.Equal(FREQUENCY_UNITS_HZ, DisplayUtilities.GetFrequencyUnitsFromValueInHz(999));
            Assert.Equal(FREQUENCY_UNITS_KHZ, DisplayUtilities.GetFrequencyUnitsFromValueInHz(999999));
            Assert.Equal(FREQUENCY_UNITS_MHZ, DisplayUtilities.GetFrequencyUnitsFromValueInHz(1000000));
            Assert.Equal(FREQUENCY_UNITS_GHZ, DisplayUtilities.GetFrequencyUnitsFromValueInHz(8000000000));
            // With these flags, the trailing zeros of 500.100000 are dropped and the unit is
            // added.
            Assert.Equal("500.1 MHz", DisplayUtilities.FormatFrequencyStringWithUnitsFromHz(500100000, false, true));
            Assert.Equal("500.123457", string.Format(DisplayUtilities.GetFrequencyFormatString(FREQUENCY_UNITS_MHZ, false, false), 500.123457));
        }

        [Fact]
        public void FormatMagnitude_OfAPointNotMeasured_IsEmpty()
        {
            // NaN marks a point with no measurement, and it is expected to format as an empty
            // string rather than "NaN".
            Assert.Equal("", DisplayUtilities.FormatMagnitude(double.NaN, true));
        }
    }
}
