using System;
using Xunit;

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>Connections and receipts through the printer class, against the stand-in.</summary>
    public class ReceiptTests : PrinterTest
    {
        /// <summary>A connect gives 0 or its negative code, and the code's text comes in either language.</summary>
        [Fact]
        public void ConnectsAndDisconnects()
        {
            var printer = new EFoxFiscalPrinter();
            Assert.Equal(0, printer.ConnectRS232("ttyS0", 9600, 1));
            Assert.Equal(0, printer.Disconnect());
            Assert.Equal(1, printer.Disconnect());

            Assert.Equal(-2, printer.ConnectUsb(string.Empty));
            Assert.Equal(-2, printer.ConnectRS232("ttyS0", 0, 1));
            Assert.Equal("Invalid parameter", printer.GetErrorText(-2, MessageLanguage.English));
            Assert.Equal("Neplatný parameter", printer.GetErrorText(-2, MessageLanguage.Slovak));
            Assert.Null(printer.GetErrorText(99, MessageLanguage.English));
        }

        /// <summary>A sale with items, an adjustment, a package adjustment, a voucher and two payments ends Done.</summary>
        [Fact]
        public void SaleReceiptEndsDone()
        {
            var bread = new EFoxItemValues("Bread", 3.20M, 1) { Quantity = 2M, UnitPrice = 1.60M, UnitName = "pcs" };
            Assert.Equal(0, this.Printer.BeginReceipt(FiscalReceiptType.Sale, FiscalReceiptSettings.PrintedForm, "sale-1"));
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Sale, bread));
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Milk", 1.10M, 2)));
            Assert.Equal(0, this.Printer.ItemAdjust(PriceAdjustmentType.Discount, "Promo", 0.20M, 1, SpecialRegulationType.NotUsed, null, null));
            Assert.Equal(0, this.Printer.PackageAdjust(PriceAdjustmentType.Surcharge, "Service", new[] { 0.50M, 0.40M }, null, null));
            Assert.Equal(0, this.Printer.SinglePurposeVoucher("V-1", 5M, 1, SpecialRegulationType.NotUsed, null, null));
            Assert.Equal("10.00", this.Printer.GetData(EFoxData.CurrentTotal));

            Assert.Equal(0, this.Printer.Payment(10M, 4M, 1, null, null));
            Assert.Equal(EFoxTransactionState.Started, this.Printer.GetTransactionState().State);
            Assert.Equal(0, this.Printer.PaymentChange(10M, 10M, 2, null, null));

            var transaction = this.Printer.GetTransactionState();
            Assert.Equal("sale-1", transaction.Identifier);
            Assert.Equal(EFoxTransactionState.Done, transaction.State);
            Assert.Equal("4.00", this.Printer.GetData(EFoxData.RecChangeTotal));
        }

        /// <summary>The embedded native library reports its version.</summary>
        [Fact]
        public void LibraryInformationReadsTheNativeVersion()
        {
            var information = LibraryInformation.ReadLibraryInformation();
            Assert.Equal(new Version(1, 1, 0, 0), information.NativeLibraryVersion);
        }

        /// <summary>An item, and a second receipt, need the state that they rest on.</summary>
        [Fact]
        public void ItemNeedsAnOpenReceipt()
        {
            Assert.Equal(3, this.Printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Item", 1M, 1)));
            Assert.Equal(3, this.Printer.GetLastComError());
            Assert.Equal("No receipt open", this.Printer.GetErrorText(this.Printer.GetLastComError(), MessageLanguage.Default));

            this.OpenReceipt(1M);
            Assert.Equal(4, this.Printer.BeginReceipt(FiscalReceiptType.Sale, FiscalReceiptSettings.PrintedForm, "again"));
        }

        /// <summary>A payment whose total is not the receipt's is refused and leaves the receipt open.</summary>
        [Fact]
        public void PaymentWithWrongTotalIsRefused()
        {
            this.OpenReceipt(1M);
            Assert.Equal(5, this.Printer.Payment(2M, 2M, "Cash", null, null));
            Assert.Equal(EFoxTransactionState.Started, this.Printer.GetTransactionState().State);
            Assert.Equal(0, this.Printer.Payment(1M, 1M, "Cash", null, null));
        }

        /// <summary>An item or adjustment at a VAT id with no rate is refused.</summary>
        [Fact]
        public void VatIdWithoutRateIsRefused()
        {
            this.OpenReceipt(1M);
            Assert.Equal(2, this.Printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Item", 1M, 8)));
            Assert.Equal(2, this.Printer.ItemAdjust(PriceAdjustmentType.Surcharge, "Fee", 1M, 8, SpecialRegulationType.NotUsed, null, null));
            Assert.Equal(2, this.Printer.PackageAdjust(PriceAdjustmentType.Discount, "Promo", new[] { 0M, 0M, 0M, 0M, 0M, 0M, 0M, 1M }, null, null));
            Assert.Equal("1.00", this.Printer.GetData(EFoxData.CurrentTotal));
        }

        /// <summary>An amount that does not fit the native int, or a ninth package value, is refused before the call.</summary>
        [Fact]
        public void AmountOutsideTheNativeIntIsRefused()
        {
            this.OpenReceipt(1M);
            Assert.Equal("total", Assert.Throws<ArgumentOutOfRangeException>(() => this.Printer.Payment(21474836.48M, 1M, "Cash", null, null)).ParamName);
            Assert.Equal("value", Assert.Throws<ArgumentOutOfRangeException>(() => this.Printer.ItemAdjust(PriceAdjustmentType.Discount, "Promo", -21474836.49M, 1, SpecialRegulationType.NotUsed, null, null)).ParamName);
            Assert.Equal("values", Assert.Throws<ArgumentOutOfRangeException>(() => this.Printer.PackageAdjust(PriceAdjustmentType.Discount, "Promo", new decimal[9], null, null)).ParamName);
            Assert.Equal("1.00", this.Printer.GetData(EFoxData.CurrentTotal));
        }
    }
}
