/*
 * Builds a decimal by putting the numerator and the denominator on either side of a decimal
 * separator and parsing the text. The second argument therefore supplies the digits after the
 * point, not a divisor.
 */
using System;
using System.Threading;

namespace GALBEVIA.Integrations.BaseLinker.Common.Helpers
{
    public static class FractionHelper
    {
        public static decimal ToFraction(int numerator, int denominator, string decimalSeparator = null)
        {
            if (decimalSeparator == null)
            {
                return Convert.ToDecimal(
                    string.Format("{0}{1}{2}", numerator, Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, denominator));
            }

            try
            {
                // ToFraction(3, 25, ".") parses "3.25" and gives 3.25.
                return Convert.ToDecimal(string.Format("{0}{1}{2}", numerator, decimalSeparator, denominator), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = decimalSeparator });
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
