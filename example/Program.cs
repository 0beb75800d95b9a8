/*
 * Runs one sale through the printer wrapper as an ordered list of steps, each returning the native
 * result, and stops at the first non-zero result by printing its text and exiting with that code
 * made positive. Once every step returns 0, it reads back the transaction state, the last receipt,
 * the day total and the library versions, then disconnects.
 */
namespace Telbetec.FiscalPrinterComm.Example
{
    using System;

    /// <summary>Prints one sale receipt: the printer's address is the first argument.</summary>
    public static class Program
    {
        /// <summary>Connects, sells two items with a discount, pays and shows what the printer registered.</summary>
        /// <param name="args">The address of the printer.</param>
        /// <returns>0 on success; otherwise, the printer's error code.</returns>
        public static int Main(string[] args)
        {
            var printer = new EFoxFiscalPrinter();
            // The order matters: connect first, set the VAT rates, open the receipt, add the items
            // and the discount, then pay. The total is 2.50 + 1.80 − 0.30 = 4.00, and 5.00 is
            // paid.
            var steps = new Func<int>[]
            {
                () => printer.ConnectTcp(args.Length > 0 ? args[0] : "localhost"),
                () => printer.SetVatValue(1, 20M),
                () => printer.SetVatValue(2, 10M),
                () => printer.BeginReceipt(FiscalReceiptType.Sale, FiscalReceiptSettings.PrintedForm, "example-1"),
                () => printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Coffee", 2.50M, 1)),
                () => printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Croissant", 1.80M, 2)),
                () => printer.ItemAdjust(PriceAdjustmentType.Discount, "Breakfast", 0.30M, 2, SpecialRegulationType.NotUsed, null, null),
                () => printer.Payment(4.00M, 5.00M, "Cash", null, null),
            };
            foreach (var step in steps)
            {
                var result = step();
                if (result != 0)
                {
                    Console.WriteLine("Error: " + printer.GetErrorText(result, MessageLanguage.English));
                    // Connect errors come back negative, so the absolute value gives a positive
                    // exit code.
                    return Math.Abs(result);
                }
            }

            var library = LibraryInformation.ReadLibraryInformation();
            // Queries return null on failure, so the label is printed with nothing after it.
            Console.WriteLine("Transaction state: " + printer.GetTransactionState()?.State);
            Console.WriteLine("Receipt UID: " + printer.GetLastRegisteredReceipt()?.Uid);
            Console.WriteLine("Day total: " + printer.GetData(EFoxData.DailyTotal));
            Console.WriteLine("Native library: " + library.NativeLibraryName + " " + library.NativeLibraryVersion + ", wrapper " + library.WrapperVersion);
            // The disconnect result becomes the exit code.
            return printer.Disconnect();
        }
    }
}
