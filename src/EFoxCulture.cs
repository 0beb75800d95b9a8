using System.Globalization;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Provides simple culture for the current fiscal printer.
    /// </summary>
    /// <see cref="FiscalPrinter.Culture"/>
    internal sealed class EFoxCulture : System.IFormatProvider
    {
        /// <summary>
        /// Every numeric value sent to the printer uses exactly two decimal places, with "." as
        /// separator and no grouping, for example 1234.5 formatted as N becomes "1234.50".
        /// </summary>
        private const int StandardDecimalCount = 2;

        /// <summary>
        /// Pattern 5 places the sign before the number and the empty currency symbol after it, so
        /// -3.5 formatted as C becomes "-3.50".
        /// </summary>
        private const int NegativeCurrencyPatternSignNumberNoSpaceCurrency = 5;

        /// <summary>
        /// Pattern 1 puts the empty currency symbol directly after the number, so a positive C
        /// value carries no symbol and no space.
        /// </summary>
        private const int PositiveCurrencyPatternNumberNoSpaceCurrency = 1;

        /// <summary>
        /// Pattern 1 is a leading minus with no space, for example "-12.00".
        /// </summary>
        private const int NegativeNumberPatternSignNumber = 1;

        private const int NegativePercentPatternSignNumberPercent = 1;

        private const int PositivePercentPatternSignNumberPercent = 1;

        /// <summary>
        /// Gets formatting information for the current protocol using the specific formatting subject.
        /// </summary>
        /// <param name="formatType">The type of formatting information to return.</param>
        /// <returns>A <see cref="System.Object"/> containing formatting information for the current protocol.</returns>
        public object GetFormat(System.Type formatType)
        {
            // Only number and date formats are overridden; every other format type falls back to
            // the invariant culture.
            if (typeof(NumberFormatInfo) == formatType)
            {
                return EFoxCulture.Numbers;
            }

            if (typeof(DateTimeFormatInfo) == formatType)
            {
                return EFoxCulture.DateTimeFormat;
            }

            return CultureInfo.InvariantCulture.GetFormat(formatType);
        }

        /// <summary>
        /// Gets the culture numbers format information.
        /// </summary>
        /// <value>The culture numbers format information.</value>
        /// <see cref="System.Globalization.NumberFormatInfo"/>
        public static NumberFormatInfo Numbers
        {
            // This is one shared instance that every caller uses; changing any of its properties
            // changes all printer output.
            get;
        } = new NumberFormatInfo()
        {
            CurrencyDecimalDigits = EFoxCulture.StandardDecimalCount,
            CurrencyDecimalSeparator = ".",
            CurrencyGroupSeparator = "",
            CurrencyGroupSizes = new int[0],
            CurrencyNegativePattern = EFoxCulture.NegativeCurrencyPatternSignNumberNoSpaceCurrency,
            CurrencyPositivePattern = EFoxCulture.PositiveCurrencyPatternNumberNoSpaceCurrency,
            CurrencySymbol = "",
            DigitSubstitution = DigitShapes.None,
            NaNSymbol = "NaN",
            NativeDigits = new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" },
            NegativeInfinitySymbol = "-Infinity",
            NegativeSign = "-",
            NumberDecimalDigits = EFoxCulture.StandardDecimalCount,
            NumberDecimalSeparator = ".",
            NumberGroupSeparator = "",
            NumberGroupSizes = new int[0],
            NumberNegativePattern = EFoxCulture.NegativeNumberPatternSignNumber,
            PercentDecimalDigits = EFoxCulture.StandardDecimalCount,
            PercentDecimalSeparator = ".",
            PercentGroupSeparator = "",
            PercentGroupSizes = new int[0],
            PercentNegativePattern = EFoxCulture.NegativePercentPatternSignNumberPercent,
            PercentPositivePattern = EFoxCulture.PositivePercentPatternSignNumberPercent,
            PercentSymbol = "",
            PerMilleSymbol = "",
            PositiveInfinitySymbol = "Infinity",
            PositiveSign = ""
        };

        /// <summary>
        /// Gets the date and time format information for the current culture.
        /// </summary>
        /// <value>The date and time format information for the current culture.</value>
        /// <see cref="System.Globalization.DateTimeFormatInfo"/>
        public static DateTimeFormatInfo DateTimeFormat
        {
            // Unlike Numbers, this follows the machine's current culture, captured once on first
            // use of the class, so date text depends on the host's regional settings.
            get;
        } = CultureInfo.CurrentCulture.DateTimeFormat;
    }
}
