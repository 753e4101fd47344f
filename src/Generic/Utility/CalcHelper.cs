/*
 * Numeric helpers: a change test in which a difference equal to the tolerance counts as no change,
 * and rounding before invariant-culture formatting.
 */
using System;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class CalcHelper
    {
        public static bool HasDelta(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) > tolerance;
        }

        public static string Round(double value, int decimals, string format)
        {
            return ConvertHelper.DoubleToString(Math.Round(value, decimals), format);
        }
    }
}
