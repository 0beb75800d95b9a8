using System;
using Xunit;

// The stand-in holds one printer for the whole process, so the tests that talk to it take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>
    /// A test through <see cref="EFoxFiscalPrinter"/> against the stand-in: it connects, aborts a
    /// receipt that an earlier test left open and sets VAT ids 1 and 2. No test sets VAT id 8.
    /// </summary>
    public abstract class PrinterTest : IDisposable
    {
        /// <summary>Initializes a new instance of the <see cref="PrinterTest"/> class.</summary>
        protected PrinterTest()
        {
            Assert.Equal(0, this.Printer.ConnectTcp("localhost"));
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.ResetPrinter));
            Assert.Equal(0, this.Printer.SetVatValue(1, 20M));
            Assert.Equal(0, this.Printer.SetVatValue(2, 10M));
        }

        /// <summary>Gets the printer under test.</summary>
        protected EFoxFiscalPrinter Printer { get; } = new EFoxFiscalPrinter();

        /// <summary>Closes the connection.</summary>
        public void Dispose()
        {
            this.Printer.Disconnect();
        }

        /// <summary>Opens a sale receipt with one item at VAT id 1.</summary>
        /// <param name="price">The price of the item.</param>
        protected void OpenReceipt(decimal price)
        {
            Assert.Equal(0, this.Printer.BeginReceipt(FiscalReceiptType.Sale, FiscalReceiptSettings.PrintedForm, "T-" + price));
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Item", price, 1)));
        }

        /// <summary>Sells one item at VAT id 1 and pays it in full.</summary>
        /// <param name="price">The price of the item.</param>
        protected void SellReceipt(decimal price)
        {
            this.OpenReceipt(price);
            Assert.Equal(0, this.Printer.Payment(price, price, "Cash", null, null));
        }
    }
}
