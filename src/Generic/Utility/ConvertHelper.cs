/*
 * Converts between double and text in the invariant culture, so '.' is the decimal separator
 * whatever the machine's culture is.
 */
using System.Globalization;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class ConvertHelper
    {
        public static string DoubleToString(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string DoubleToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cuts at '.' without further rounding: 2.7 with format "0.0" gives "2", while format "0"
        /// already rounds it to "3".
        /// </summary>
        public static string DoubleToStringNoDot(double value, string format)
        {
            string text = ConvertHelper.DoubleToString(value, format);
            int index = text.IndexOf('.');
            if (index < 0)
                return text;
            return text.Substring(0, index);
        }

        /// <summary>
        /// Unparsable or null text gives 0.0 rather than an error.
        /// </summary>
        public static double TryParseStringToDouble(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return 0.0;
            return value;
        }
    }
}
