using System;

namespace BrateLor
{
    /// <summary>
    /// Converts frequencies between whole hertz and the units shown on screen, and formats
    /// frequencies and levels as text.
    /// </summary>
    public static class DisplayUtilities
    {
        public enum FrequencyUnitsEnum
        {
            FREQUENCY_UNITS_HZ,
            FREQUENCY_UNITS_KHZ,
            FREQUENCY_UNITS_MHZ,
            FREQUENCY_UNITS_GHZ
        }

        private static double getHzPerUnit(FrequencyUnitsEnum units)
        {
            switch (units)
            {
                case FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                    return 1e3;
                case FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                    return 1e6;
                case FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ:
                    return 1e9;
            }
            return 1;
        }

        /// <summary>
        /// The largest unit not above the value, so 999999 Hz gives kHz and 1000000 Hz gives MHz.
        /// </summary>
        public static FrequencyUnitsEnum GetFrequencyUnitsFromValueInHz(long valueInHz)
        {
            if (valueInHz >= 1000000000L)
            {
                return FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ;
            }
            if (valueInHz >= 1000000L)
            {
                return FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ;
            }
            if (valueInHz >= 1000L)
            {
                return FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ;
            }
            return FrequencyUnitsEnum.FREQUENCY_UNITS_HZ;
        }

        public static double ConvertToSelectedUnitsFromHz(FrequencyUnitsEnum units, double valueInHz)
        {
            return valueInHz / getHzPerUnit(units);
        }

        /// <summary>
        /// Rounds to whole hertz, so 500.1234567 MHz gives 500123457 Hz.
        /// </summary>
        public static long ConvertToHzFromSelectedUnits(FrequencyUnitsEnum units, double value)
        {
            return (long)Math.Round(value * getHzPerUnit(units));
        }

        /// <summary>
        /// A composite format string with as many decimals as the units need to show 1 Hz, for
        /// example "{0:0.######}" for MHz.
        /// </summary>
        public static string GetFrequencyFormatString(FrequencyUnitsEnum units, bool isThousandsSeparated, bool isTrailingZerosShown)
        {
            int decimals = (int)Math.Round(Math.Log10(getHzPerUnit(units)));
            string format = isThousandsSeparated ? "#,0" : "0";
            if (decimals > 0)
            {
                format += "." + new string(isTrailingZerosShown ? '0' : '#', decimals);
            }
            return "{0:" + format + "}";
        }

        public static string GetFrequencyUnitsString(FrequencyUnitsEnum units, bool isSpaceBeforeUnits)
        {
            string unitsString = "Hz";
            switch (units)
            {
                case FrequencyUnitsEnum.FREQUENCY_UNITS_KHZ:
                    unitsString = "kHz";
                    break;
                case FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ:
                    unitsString = "MHz";
                    break;
                case FrequencyUnitsEnum.FREQUENCY_UNITS_GHZ:
                    unitsString = "GHz";
                    break;
            }
            return isSpaceBeforeUnits ? " " + unitsString : unitsString;
        }

        /// <summary>
        /// Shows the value in the units it displays in, for example 500100000 Hz as "500.1 MHz".
        /// </summary>
        public static string FormatFrequencyStringWithUnitsFromHz(long valueInHz, bool isThousandsSeparated, bool isSpaceBeforeUnits, bool isTrailingZerosShown = false)
        {
            FrequencyUnitsEnum units = GetFrequencyUnitsFromValueInHz(valueInHz);
            return String.Format(GetFrequencyFormatString(units, isThousandsSeparated, isTrailingZerosShown), ConvertToSelectedUnitsFromHz(units, valueInHz))
                + GetFrequencyUnitsString(units, isSpaceBeforeUnits);
        }

        public static string FormatFreqHzToMHz(long valueInHz)
        {
            return String.Format(GetFrequencyFormatString(FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ, false, false), ConvertToSelectedUnitsFromHz(FrequencyUnitsEnum.FREQUENCY_UNITS_MHZ, valueInHz));
        }

        /// <summary>
        /// A level in dBm with a sign and three decimals. NaN, a point not measured, gives empty
        /// text.
        /// </summary>
        public static string FormatMagnitude(double valueInDbm, bool isUnitsShown)
        {
            if (double.IsNaN(valueInDbm))
            {
                return "";
            }
            return String.Format("{0:+0.000;-0.000}", valueInDbm) + (isUnitsShown ? " dBm" : "");
        }
    }
}
