/*
 * Runs settings, receipt additions, reports, cancellation, queries, licences, firmware update,
 * service events and server registration through the printer of the base test. Each test starts
 * from the state the base constructor leaves: connected, any open receipt aborted, and VAT ids 1
 * and 2 set. Tests use the base helpers OpenReceipt and SellReceipt to reach a state, then check
 * return codes. The tests expect 0 on success, 2 for a refused argument, 3 where an open receipt
 * is needed, 6 for an unknown raw command and 7 for a licence index past the table. Queries with
 * nothing to give return null, and GetLastComError then holds the code.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>Printer settings and queries through the printer class, against the stand-in.</summary>
    public class PrinterCommandTests : PrinterTest
    {
        /// <summary>Both location types are taken.</summary>
        [Fact]
        public void SetsLocation()
        {
            // SetLocation gives 0 both for a definition built from an address and for one that is
            // only a free description.
            Assert.Equal(0, this.Printer.SetLocation(EFoxLocationDefinition.FromAddress("Main", "5", 42, "Town", "12345")));
            Assert.Equal(0, this.Printer.SetLocation(EFoxLocationDefinition.FromOtherDescription("Ski Center")));
        }

        /// <summary>Customer, messages and barcodes on a receipt, and the ones that are refused.</summary>
        [Fact]
        public void PrintsCustomerMessageAndBarcode()
        {
            // With no receipt open, setting the customer gives 3, the code another test reads as
            // "No receipt open". After OpenReceipt the same call gives 0.
            Assert.Equal(3, this.Printer.SetCustomer(EFoxCustomerType.Ico, "12345678"));
            this.OpenReceipt(1M);
            Assert.Equal(0, this.Printer.SetCustomer(EFoxCustomerType.Ico, "12345678"));
            // An empty customer id is refused with 2 even while a receipt is open.
            Assert.Equal(2, this.Printer.SetCustomer(EFoxCustomerType.Other, string.Empty));
            Assert.Equal(0, this.Printer.PrintMessage(ReceiptMessageType.FreeText1, "Thank you"));
            // A dash line is accepted with null text, while free text given as an empty string is
            // refused with 2.
            Assert.Equal(0, this.Printer.PrintMessage(ReceiptMessageType.DashLine, null));
            Assert.Equal(2, this.Printer.PrintMessage(ReceiptMessageType.FreeText2, string.Empty));
            // The receipt's comment count reads 2 at this point, after two messages were accepted
            // and one was refused.
            Assert.Equal(2, this.Printer.GetCounter(EFoxCounterName.CommentCount, EFoxCounterType.Receipt));

            // Thirteen-digit EAN-13 data and Code 39 data with letters and a dash are both
            // accepted.
            Assert.Equal(0, this.Printer.PrintBarcode("1234567890128", EFoxBarcodeSymbology.Ean13, EFoxBarcodeWidth.Barcode282um, EFoxBarcodeAlignment.Centre, EFoxBarcodeTextPosition.Below));
            Assert.Equal(0, this.Printer.PrintBarcode("ABC-1", EFoxBarcodeSymbology.Code39, EFoxBarcodeWidth.Barcode423um, EFoxBarcodeAlignment.Left, EFoxBarcodeTextPosition.DoNotPrint));
            // Each of these is refused with 2: EAN-13 data holding a letter, three digits for Code
            // 128C, a width cast from the raw number 6, and empty Code 128B data.
            Assert.Equal(2, this.Printer.PrintBarcode("12345678901X", EFoxBarcodeSymbology.Ean13, EFoxBarcodeWidth.Barcode282um, EFoxBarcodeAlignment.Centre, EFoxBarcodeTextPosition.Below));
            Assert.Equal(2, this.Printer.PrintBarcode("123", EFoxBarcodeSymbology.Code128C, EFoxBarcodeWidth.Barcode282um, EFoxBarcodeAlignment.Centre, EFoxBarcodeTextPosition.Below));
            Assert.Equal(2, this.Printer.PrintBarcode("1234567", EFoxBarcodeSymbology.Ean8, (EFoxBarcodeWidth)6, EFoxBarcodeAlignment.Centre, EFoxBarcodeTextPosition.Below));
            Assert.Equal(2, this.Printer.PrintBarcode(string.Empty, EFoxBarcodeSymbology.Code128B, EFoxBarcodeWidth.Barcode282um, EFoxBarcodeAlignment.Centre, EFoxBarcodeTextPosition.Below));
        }

        /// <summary>A Z report clears the day's totals and sets the reset date; an X report sets the report date.</summary>
        [Fact]
        public void ReportsClearTheDayAndSetDates()
        {
            // Selling 2 first makes the daily total nonzero, so the Z report has something to
            // clear.
            this.SellReceipt(2M);
            Assert.NotEqual("0.00", this.Printer.GetData(EFoxData.DailyTotal));
            // After the Z report the daily total reads "0.00" and the daily item count 0. There is
            // no start-of-day date, and the reset date lies within the last minute.
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.PrintZReport));
            Assert.Equal("0.00", this.Printer.GetData(EFoxData.DailyTotal));
            Assert.Equal(0, this.Printer.GetCounter(EFoxCounterName.ItemCount, EFoxCounterType.Daily));
            Assert.Null(this.Printer.GetDate(EFoxDate.StartOfDay));
            Assert.InRange(this.Printer.GetDate(EFoxDate.Reset).Value, DateTime.Now.AddMinutes(-1), DateTime.Now);

            // An X report gives 0 and sets the last report date.
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.PrintXReport));
            Assert.NotNull(this.Printer.GetDate(EFoxDate.LastReport));
            this.SellReceipt(3M);
            this.SellReceipt(1.5M);
            // 3 + 1.5 = "4.50": the day holds only the sales after the Z report. The data query
            // returns a two-decimal string, while the totalizer returns the decimal 4.5.
            Assert.Equal("4.50", this.Printer.GetData(EFoxData.DailyTotal));
            Assert.Equal(4.5M, this.Printer.GetTotalizer(EFoxTotalizerName.GrossTotal, EFoxCounterType.Daily));
            // A sale after the Z report sets a start-of-day date again, and a last receipt date.
            // The initialisation time still reads null.
            Assert.NotNull(this.Printer.GetDate(EFoxDate.StartOfDay));
            Assert.NotNull(this.Printer.GetDate(EFoxDate.LastReceipt));
            Assert.Null(this.Printer.GetDate(EFoxDate.InitialisationTime));
        }

        /// <summary>A receipt that is cancelled is voided, one that is reset is aborted; neither is registered.</summary>
        [Fact]
        public void CancelAndResetEndAnOpenReceipt()
        {
            // With no receipt open, CancelRest gives 3.
            Assert.Equal(3, this.Printer.ExecuteCommand(SimpleCommand.CancelRest));
            // The fiscal receipt count is read before either receipt so it can be compared at the
            // end.
            var receipts = this.Printer.GetData(EFoxData.FiscalRecCount);
            this.OpenReceipt(1M);
            // CancelRest ends an open receipt as Voided. ResetPrinter, the command the base
            // constructor uses, ends one as Aborted.
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.CancelRest));
            Assert.Equal(EFoxTransactionState.Voided, this.Printer.GetTransactionState().State);
            this.OpenReceipt(1M);
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.ResetPrinter));
            Assert.Equal(EFoxTransactionState.Aborted, this.Printer.GetTransactionState().State);
            // Neither the voided nor the aborted receipt adds to the fiscal receipt count.
            Assert.Equal(receipts, this.Printer.GetData(EFoxData.FiscalRecCount));
            // A command cast from the raw number 14 is refused with 2.
            Assert.Equal(2, this.Printer.ExecuteCommand((SimpleCommand)14));
        }

        /// <summary>Properties, data, counters and totalizers follow the receipt.</summary>
        [Fact]
        public void QueriesFollowTheReceipt()
        {
            var receipts = int.Parse(this.Printer.GetData(EFoxData.FiscalRecCount));
            this.OpenReceipt(2.5M);
            // Besides the 2.5 item from OpenReceipt, a refund of 1 and a sale of 1 are added at
            // VAT id 2. Items total 3.5 (2.5 + 1) and refunds total 1, so a payment of 2.5 = 3.5 -
            // 1 closes the receipt.
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Refund, new EFoxItemValues("Return", 1M, 2)));
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Sale, new EFoxItemValues("Item", 1M, 2)));
            // The state property is the enum's number as a string: FiscalReceipt while items are
            // open, Monitor after the payment.
            Assert.Equal(((int)PrinterState.FiscalReceipt).ToString(), this.Printer.GetProperty(EFoxProperty.PrinterState));
            Assert.Equal(0, this.Printer.Payment(2.5M, 2.5M, "Cash", null, null));

            Assert.Equal(((int)PrinterState.Monitor).ToString(), this.Printer.GetProperty(EFoxProperty.PrinterState));
            Assert.Equal("8", this.Printer.GetProperty(EFoxProperty.NumVatRates));
            // One closed sale raises the fiscal receipt count by exactly one.
            Assert.Equal((receipts + 1).ToString(), this.Printer.GetData(EFoxData.FiscalRecCount));
            Assert.Equal(2, this.Printer.GetCounter(EFoxCounterName.ItemCount, EFoxCounterType.Receipt));
            Assert.Equal(1, this.Printer.GetCounter(EFoxCounterName.RefundCount, EFoxCounterType.Receipt));
            Assert.Equal(1, this.Printer.GetCounter(EFoxCounterName.PaymentCount, EFoxCounterType.Receipt));
            Assert.Equal(3.5M, this.Printer.GetTotalizer(EFoxTotalizerName.ItemTotal, EFoxCounterType.Receipt));
            Assert.Equal(1M, this.Printer.GetTotalizer(EFoxTotalizerName.RefundTotal, EFoxCounterType.Receipt));

            // Three header strings, the middle one empty, give a header line count of "2".
            Assert.Equal(0, this.Printer.SendTextLogo(TextLogoType.Header, "Shop", string.Empty, "Main 5"));
            Assert.Equal("2", this.Printer.GetProperty(EFoxProperty.NumHeaderLines));
            // The training flag reads "1" between BeginTraining and EndTraining, and "0" after.
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.BeginTraining));
            Assert.Equal("1", this.Printer.GetProperty(EFoxProperty.TrainingModeActive));
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.EndTraining));
            Assert.Equal("0", this.Printer.GetProperty(EFoxProperty.TrainingModeActive));

            // ManufacturerName reads null and leaves 2 as the last error.
            Assert.Null(this.Printer.GetProperty(EFoxProperty.ManufacturerName));
            Assert.Equal(2, this.Printer.GetLastComError());
            // A counter type cast from 3 gives null for both a counter and a totalizer.
            Assert.Null(this.Printer.GetCounter(EFoxCounterName.ItemCount, (EFoxCounterType)3));
            Assert.Null(this.Printer.GetTotalizer(EFoxTotalizerName.ItemTotal, (EFoxCounterType)3));
            // An unknown raw command name gives 6.
            Assert.Equal(6, this.Printer.SendCommand("NOSUCHCOMMAND", string.Empty));
        }

        /// <summary>Every licence of the printer reads, none active; an index past the table gives no data.</summary>
        [Fact]
        public void ReadsLicences()
        {
            // The licence count comes as a string property and must be above zero.
            var count = int.Parse(this.Printer.GetProperty(EFoxProperty.LicenceCount));
            Assert.True(count > 0);
            for (var index = 0; index < count; index++)
            {
                // Each index below the count reads a valid, inactive licence that carries that
                // same index.
                var licence = this.Printer.GetLicence(index);
                Assert.False(licence.Invalid);
                Assert.Equal(index, licence.Index);
                Assert.False(licence.Active);
            }

            // An index equal to the count is past the table. The result is not null but has
            // Invalid set, and the last error is 7.
            Assert.True(this.Printer.GetLicence(count).Invalid);
            Assert.Equal(7, this.Printer.GetLastComError());
        }

        /// <summary>An update waits until the update command, after which the versions agree.</summary>
        [Fact]
        public void UpdatesFirmware()
        {
            // Before the update an update is available, and the ICM and printer versions differ.
            var before = this.Printer.GetFirmwareUpdateInfo();
            Assert.True(before.Available);
            Assert.NotEqual(before.IcmVersion, before.PrinterVersion);

            // After UpdateFirmware no update is available, and the printer version equals the ICM
            // version read before. The ICM version itself stays the same.
            Assert.Equal(0, this.Printer.ExecuteCommand(SimpleCommand.UpdateFirmware));
            var after = this.Printer.GetFirmwareUpdateInfo();
            Assert.False(after.Available);
            Assert.Equal(before.IcmVersion, after.PrinterVersion);
            Assert.Equal(after.IcmVersion, after.PrinterVersion);
        }

        /// <summary>Each kind of service event reads with its own values.</summary>
        [Fact]
        public void ReadsServiceEvents()
        {
            var battery = this.Printer.GetServiceEventInfo(InspectionRequestType.LowBackupBatteryPower);
            Assert.Equal(InspectionRequestType.LowBackupBatteryPower, battery.InspectionRequestType);
            // Fired for the battery event equals whether the remaining days are below the limit,
            // whatever values the printer holds.
            Assert.Equal(battery.BatteryRemainingDays < battery.BatteryLimitValue, battery.Fired);

            var checkup = this.Printer.GetServiceEventInfo(InspectionRequestType.ScheduledCheckup);
            Assert.Equal(InspectionRequestType.ScheduledCheckup, checkup.InspectionRequestType);
            // The checkup's current time lies within the last two minutes, and it has no scheduled
            // time.
            Assert.InRange(checkup.CurrentTime.Value, DateTime.Now.AddMinutes(-2), DateTime.Now);
            Assert.Null(checkup.ScheduledTime);

            // Asking with Fired returns an event of type None whose Fired flag equals the
            // battery's. Asking with None returns null.
            var fired = this.Printer.GetServiceEventInfo(InspectionRequestType.Fired);
            Assert.Equal(InspectionRequestType.None, fired.InspectionRequestType);
            Assert.Equal(battery.Fired, fired.Fired);
            Assert.Null(this.Printer.GetServiceEventInfo(InspectionRequestType.None));
        }

        /// <summary>A closed receipt is registered, and its UID serves a later refund.</summary>
        [Fact]
        public void RegistersReceiptsForRefunds()
        {
            this.SellReceipt(4.2M);
            var receipt = this.Printer.GetLastRegisteredReceipt();
            Assert.Equal(ServerRegistrationStatus.Registered, receipt.RegistrationStatus);
            // The UID is "O-" followed by 32 uppercase hex digits. The monthly number is positive
            // and the OKP is not empty.
            Assert.Matches(new Regex("^O-[0-9A-F]{32}$"), receipt.Uid);
            Assert.True(receipt.MonthlyNumber > 0);
            Assert.False(string.IsNullOrEmpty(receipt.Okp));
            // The last registered document carries the same creation time as the last registered
            // receipt.
            var document = this.Printer.GetLastRegisteredDocument();
            Assert.Equal(ServerRegistrationStatus.Registered, document.RegistrationStatus);
            Assert.Equal(receipt.CreatedDateTime, document.CreatedDateTime);

            // The refund points at the earlier sale by its UID in OriginalDocumentReference. It is
            // paid with -4.2 for both total and amount, and it ends Done.
            var refund = new EFoxItemValues("Item", 4.2M, 1) { OriginalDocumentReference = receipt.Uid };
            Assert.Equal(0, this.Printer.BeginReceipt(FiscalReceiptType.Refund, FiscalReceiptSettings.PrintedForm, "refund-1"));
            Assert.Equal(0, this.Printer.SaleItem(ReceiptItemType.Refund, refund));
            Assert.Equal(0, this.Printer.Payment(-4.2M, -4.2M, "Cash", null, null));
            Assert.Equal(EFoxTransactionState.Done, this.Printer.GetTransactionState().State);
            // The refund becomes the last registered receipt, with a UID different from the
            // sale's.
            var registered = this.Printer.GetLastRegisteredReceipt();
            Assert.NotEqual(receipt.Uid, registered.Uid);
        }
    }
}
