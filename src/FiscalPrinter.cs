namespace Telbetec.FiscalPrinterComm
{
    using System;

    /// <summary>
    /// Base class of the fiscal printers: the culture of the text sent to a printer and the reading
    /// of the dates it answers with.
    /// </summary>
    public abstract class FiscalPrinter
    {
        /// <summary>Gets the culture that formats every number sent to the printer.</summary>
        internal static EFoxCulture Culture { get; } = new EFoxCulture();

        /// <summary>
        /// Reads the printer's date text, written as <see cref="RegisteredDocumentInfo.DateTimeFormat"/>.
        /// </summary>
        /// <param name="text">The date text; empty or <b>null</b> text fails.</param>
        /// <param name="value">The date read, in local time.</param>
        /// <returns><b>true</b> if the text held a date; otherwise, <b>false</b>.</returns>
        internal static bool TryParseDate(string text, out DateTime value)
        {
            var date = VariantParse.TryParseDateTime(text, RegisteredDocumentInfo.DateTimeFormat);
            value = date.GetValueOrDefault();
            return date.HasValue;
        }
    }
}
