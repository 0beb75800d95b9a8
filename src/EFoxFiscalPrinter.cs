namespace Telbetec.FiscalPrinterComm
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// A connection to one fiscal printer through the native communication library. Action methods
    /// return the native result: 0, or the error code that <see cref="GetErrorText"/> describes.
    /// Queries return <b>null</b> when the command failed or its reply did not parse; then
    /// <see cref="GetLastComError"/> gives the code.
    /// </summary>
    public sealed class EFoxFiscalPrinter : FiscalPrinter
    {
        /// <summary>Length of the buffers that receive replies and error texts.</summary>
        private const int BufferLength = 1024;

        /// <summary>A package adjustment carries one value for each VAT id from 1 to 8.</summary>
        private const int VatIdCount = 8;

        /// <summary>A text logo has nine lines.</summary>
        private const int TextLogoLineCount = 9;

        /// <summary>The handle of the connection; 0 while not connected.</summary>
        private int handle;

        /// <summary>Connects to the printer through a serial port.</summary>
        /// <param name="port">The name of the port.</param>
        /// <param name="speed">The speed in bauds.</param>
        /// <param name="linkAddress">The link address of the printer.</param>
        /// <returns>0, or the negative error code of the connect.</returns>
        public int ConnectRS232(string port, int speed, byte linkAddress)
        {
            return this.Connect(NativeMethods.ConnectRS232(EFoxFiscalPrinter.ToNative(port), speed, linkAddress));
        }

        /// <summary>Connects to the printer over TCP.</summary>
        /// <param name="address">The address of the printer.</param>
        /// <returns>0, or the negative error code of the connect.</returns>
        public int ConnectTcp(string address)
        {
            return this.Connect(NativeMethods.ConnectTCP(EFoxFiscalPrinter.ToNative(address)));
        }

        /// <summary>Connects to the printer through USB.</summary>
        /// <param name="port">The name of the port.</param>
        /// <returns>0, or the negative error code of the connect.</returns>
        public int ConnectUsb(string port)
        {
            return this.Connect(NativeMethods.ConnectUSB(EFoxFiscalPrinter.ToNative(port)));
        }

        /// <summary>Closes the connection.</summary>
        /// <returns>0, or the error code.</returns>
        public int Disconnect()
        {
            var result = NativeMethods.Disconnect(this.handle);
            if (result == 0)
            {
                this.handle = 0;
            }

            return result;
        }

        /// <summary>Gets the text of an error code.</summary>
        /// <param name="errorCode">The error code; its sign is ignored.</param>
        /// <param name="language">The language of the text.</param>
        /// <returns>The text, or <b>null</b> for an unknown code.</returns>
        public string GetErrorText(int errorCode, MessageLanguage language)
        {
            var buffer = new byte[EFoxFiscalPrinter.BufferLength];
            return NativeMethods.GetErrorText(this.handle, (int)language, errorCode, buffer, buffer.Length) == 0 ? EFoxFiscalPrinter.FromNative(buffer) : null;
        }

        /// <summary>Gets the last error code of the connection.</summary>
        /// <returns>The last non-zero error code.</returns>
        public int GetLastComError()
        {
            return NativeMethods.GetLastComError(this.handle);
        }

        /// <summary>Sends a command of the printer's protocol.</summary>
        /// <param name="commandName">The name of the command.</param>
        /// <param name="commandParameters">The tab-separated parameters.</param>
        /// <returns>0, or the error code.</returns>
        public int SendCommand(string commandName, string commandParameters)
        {
            return NativeMethods.SendCommand(this.handle, EFoxFiscalPrinter.ToNative(commandName), EFoxFiscalPrinter.ToNative(commandParameters));
        }

        /// <summary>Gets the reply to the last command.</summary>
        /// <returns>The tab-separated reply, or <b>null</b> if it could not be read.</returns>
        public string GetLastCommandResponse()
        {
            var buffer = new byte[EFoxFiscalPrinter.BufferLength];
            return NativeMethods.GetLastCommandResponse(this.handle, buffer, buffer.Length) == 0 ? EFoxFiscalPrinter.FromNative(buffer) : null;
        }

        /// <summary>Opens a receipt.</summary>
        /// <param name="type">The type of receipt.</param>
        /// <param name="settings">The settings of the receipt.</param>
        /// <param name="transactionId">The identifier of the transaction.</param>
        /// <returns>0, or the error code.</returns>
        public int BeginReceipt(FiscalReceiptType type, FiscalReceiptSettings settings, string transactionId)
        {
            return NativeMethods.BeginReceipt(this.handle, (int)type, (int)settings, EFoxFiscalPrinter.ToNative(transactionId));
        }

        /// <summary>Adds an item to the open receipt.</summary>
        /// <param name="type">The type of item.</param>
        /// <param name="values">The item.</param>
        /// <returns>0, or the error code.</returns>
        public int SaleItem(ReceiptItemType type, EFoxItemValues values)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            return NativeMethods.SaleItemNum(
                this.handle,
                (int)type,
                EFoxFiscalPrinter.ToNative(values.Name),
                EFoxFiscalPrinter.ToHundredths(values.Price, nameof(values)),
                EFoxFiscalPrinter.ToHundredths(values.Quantity, nameof(values)),
                values.VatId,
                (int)values.SpecialRegulation,
                EFoxFiscalPrinter.ToHundredths(values.UnitPrice, nameof(values)),
                EFoxFiscalPrinter.ToNative(values.UnitName),
                EFoxFiscalPrinter.ToNative(values.OriginalDocumentReference),
                EFoxFiscalPrinter.ToNative(values.PreLine),
                EFoxFiscalPrinter.ToNative(values.PostLine));
        }

        /// <summary>Adds a discount or surcharge of an item to the open receipt.</summary>
        /// <param name="type">Discount or surcharge.</param>
        /// <param name="description">The description.</param>
        /// <param name="value">The amount.</param>
        /// <param name="vatId">The VAT rate identifier.</param>
        /// <param name="specialRegulation">The special regulation.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int ItemAdjust(PriceAdjustmentType type, string description, decimal value, int vatId, SpecialRegulationType specialRegulation, string preLine, string postLine)
        {
            return NativeMethods.ItemAdjustNum(this.handle, (int)type, EFoxFiscalPrinter.ToNative(description), EFoxFiscalPrinter.ToHundredths(value, nameof(value)), vatId, (int)specialRegulation, EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Adds a discount or surcharge of the whole package to the open receipt.</summary>
        /// <param name="type">Discount or surcharge.</param>
        /// <param name="description">The description.</param>
        /// <param name="values">One amount for each VAT id from 1, at most eight; the missing ones are 0.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int PackageAdjust(PriceAdjustmentType type, string description, decimal[] values, string preLine, string postLine)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            if (values.Length > EFoxFiscalPrinter.VatIdCount)
            {
                throw new ArgumentOutOfRangeException(nameof(values));
            }

            var amounts = new int[EFoxFiscalPrinter.VatIdCount];
            for (var index = 0; index < values.Length; index++)
            {
                amounts[index] = EFoxFiscalPrinter.ToHundredths(values[index], nameof(values));
            }

            return NativeMethods.PackAdjust8Num(this.handle, (int)type, EFoxFiscalPrinter.ToNative(description), amounts[0], amounts[1], amounts[2], amounts[3], amounts[4], amounts[5], amounts[6], amounts[7], EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Adds a single-purpose voucher to the open receipt.</summary>
        /// <param name="voucherId">The identifier of the voucher.</param>
        /// <param name="value">The amount.</param>
        /// <param name="vatId">The VAT rate identifier.</param>
        /// <param name="specialRegulation">The special regulation.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int SinglePurposeVoucher(string voucherId, decimal value, int vatId, SpecialRegulationType specialRegulation, string preLine, string postLine)
        {
            return NativeMethods.SinglePurposeVoucherNum(this.handle, EFoxFiscalPrinter.ToNative(voucherId), EFoxFiscalPrinter.ToHundredths(value, nameof(value)), vatId, (int)specialRegulation, EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Pays the open receipt; it closes once the payments reach its total.</summary>
        /// <param name="total">The total of the receipt.</param>
        /// <param name="payment">The amount paid.</param>
        /// <param name="description">The description of the payment.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int Payment(decimal total, decimal payment, string description, string preLine, string postLine)
        {
            return NativeMethods.PaymentNum(this.handle, EFoxFiscalPrinter.ToHundredths(total, nameof(total)), EFoxFiscalPrinter.ToHundredths(payment, nameof(payment)), EFoxFiscalPrinter.ToNative(description), EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Pays the open receipt by a payment identifier; it closes once the payments reach its total.</summary>
        /// <param name="total">The total of the receipt.</param>
        /// <param name="payment">The amount paid.</param>
        /// <param name="paymentId">The identifier of the payment.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int Payment(decimal total, decimal payment, int paymentId, string preLine, string postLine)
        {
            return NativeMethods.PaymentIdNum(this.handle, EFoxFiscalPrinter.ToHundredths(total, nameof(total)), EFoxFiscalPrinter.ToHundredths(payment, nameof(payment)), paymentId, EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Pays the open receipt by a payment identifier that gives change.</summary>
        /// <param name="total">The total of the receipt.</param>
        /// <param name="payment">The amount paid.</param>
        /// <param name="paymentId">The identifier of the payment.</param>
        /// <param name="preLine">The optional line before.</param>
        /// <param name="postLine">The optional line after.</param>
        /// <returns>0, or the error code.</returns>
        public int PaymentChange(decimal total, decimal payment, int paymentId, string preLine, string postLine)
        {
            return NativeMethods.PaymentChangeIdNum(this.handle, EFoxFiscalPrinter.ToHundredths(total, nameof(total)), EFoxFiscalPrinter.ToHundredths(payment, nameof(payment)), paymentId, EFoxFiscalPrinter.ToNative(preLine), EFoxFiscalPrinter.ToNative(postLine));
        }

        /// <summary>Sends the header or trailer text.</summary>
        /// <param name="type">Header or trailer.</param>
        /// <param name="lines">Up to nine lines; the missing ones are sent empty.</param>
        /// <returns>0, or the error code.</returns>
        public int SendTextLogo(TextLogoType type, params string[] lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }

            if (lines.Length > EFoxFiscalPrinter.TextLogoLineCount)
            {
                throw new ArgumentOutOfRangeException(nameof(lines));
            }

            var native = new byte[EFoxFiscalPrinter.TextLogoLineCount][];
            for (var index = 0; index < native.Length; index++)
            {
                native[index] = EFoxFiscalPrinter.ToNative(index < lines.Length ? lines[index] : null);
            }

            return NativeMethods.SendTextLogo(this.handle, (int)type, native[0], native[1], native[2], native[3], native[4], native[5], native[6], native[7], native[8]);
        }

        /// <summary>Sets the rate of a VAT identifier.</summary>
        /// <param name="vatId">The VAT rate identifier, 1 to 8.</param>
        /// <param name="value">The rate in percent.</param>
        /// <returns>0, or the error code.</returns>
        public int SetVatValue(int vatId, decimal value)
        {
            return this.SendCommand("SETVATVALUE", string.Format(FiscalPrinter.Culture, "{0}\t{1:N}", vatId, value));
        }

        /// <summary>Sets the location of the printer.</summary>
        /// <param name="location">The location.</param>
        /// <returns>0, or the error code.</returns>
        public int SetLocation(EFoxLocationDefinition location)
        {
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            return this.SendCommand("SETLOCATION", location.GetCommandParameters());
        }

        /// <summary>Sets the customer of the open receipt.</summary>
        /// <param name="type">The type of the identification.</param>
        /// <param name="value">The identification.</param>
        /// <returns>0, or the error code.</returns>
        public int SetCustomer(EFoxCustomerType type, string value)
        {
            return this.SendCommand("CUSTOMER", string.Format(FiscalPrinter.Culture, "{0}\t{1}", (int)type, value));
        }

        /// <summary>Prints a message on the open receipt.</summary>
        /// <param name="type">The type of message.</param>
        /// <param name="text">The text of a free text message.</param>
        /// <returns>0, or the error code.</returns>
        public int PrintMessage(ReceiptMessageType type, string text)
        {
            return this.SendCommand("MESSAGE", string.Format(FiscalPrinter.Culture, "{0}\t{1}", (int)type, text));
        }

        /// <summary>Prints a barcode.</summary>
        /// <param name="data">The data of the barcode.</param>
        /// <param name="symbology">The symbology.</param>
        /// <param name="width">The width.</param>
        /// <param name="alignment">The alignment.</param>
        /// <param name="textPosition">The position of the text.</param>
        /// <returns>0, or the error code.</returns>
        public int PrintBarcode(string data, EFoxBarcodeSymbology symbology, EFoxBarcodeWidth width, EFoxBarcodeAlignment alignment, EFoxBarcodeTextPosition textPosition)
        {
            return this.SendCommand("BARCODE", string.Format(FiscalPrinter.Culture, "{0}\t{1}\t{2}\t{3}\t{4}", data, (int)symbology, (int)width, (int)alignment, (int)textPosition));
        }

        /// <summary>Executes a simple command.</summary>
        /// <param name="command">The command.</param>
        /// <returns>0, or the error code.</returns>
        public int ExecuteCommand(SimpleCommand command)
        {
            return this.SendCommand("EXECUTE", EFoxFiscalPrinter.Number((int)command));
        }

        /// <summary>Gets a property of the printer.</summary>
        /// <param name="property">The property.</param>
        /// <returns>Its value, or <b>null</b>.</returns>
        public string GetProperty(EFoxProperty property)
        {
            return this.Query("GETPROPERTY", EFoxFiscalPrinter.Number((int)property));
        }

        /// <summary>Gets data of the printer.</summary>
        /// <param name="data">The data.</param>
        /// <returns>Its value, amounts with two decimals, or <b>null</b>.</returns>
        public string GetData(EFoxData data)
        {
            return this.Query("GETDATA", EFoxFiscalPrinter.Number((int)data));
        }

        /// <summary>Gets a date of the printer.</summary>
        /// <param name="date">The date.</param>
        /// <returns>The date, or <b>null</b> when it was never set or could not be read.</returns>
        public DateTime? GetDate(EFoxDate date)
        {
            return VariantParse.TryParseDateTime(this.Query("GETDATE", EFoxFiscalPrinter.Number((int)date)), RegisteredDocumentInfo.DateTimeFormat);
        }

        /// <summary>Gets a counter of the printer.</summary>
        /// <param name="name">The counter.</param>
        /// <param name="type">The range of the counter.</param>
        /// <returns>The count, or <b>null</b>.</returns>
        public int? GetCounter(EFoxCounterName name, EFoxCounterType type)
        {
            VariantParse.TryParseFromArray(new[] { this.Query("GETCOUNTER", string.Format(FiscalPrinter.Culture, "{0}\t{1}", (int)type, (int)name)) }, 0, out int? count);
            return count;
        }

        /// <summary>Gets a totalizer of the printer.</summary>
        /// <param name="name">The totalizer.</param>
        /// <param name="type">The range of the totalizer.</param>
        /// <returns>The amount, or <b>null</b>.</returns>
        public decimal? GetTotalizer(EFoxTotalizerName name, EFoxCounterType type)
        {
            var reply = this.Query("GETTOTALIZER", string.Format(FiscalPrinter.Culture, "{0}\t{1}", (int)type, (int)name));
            return decimal.TryParse(reply, NumberStyles.Number, EFoxCulture.Numbers, out var value) ? value : (decimal?)null;
        }

        /// <summary>Gets the state of the last transaction.</summary>
        /// <returns>The transaction, or <b>null</b>.</returns>
        public EFoxTransactionInfo GetTransactionState()
        {
            return EFoxTransactionInfo.TryParse(this.Query("GETTRANSACTIONSTATE", null), out var info) ? info : null;
        }

        /// <summary>Gets a licence of the printer.</summary>
        /// <param name="index">The zero-based index of the licence.</param>
        /// <returns>The licence; <see cref="EFoxLicenceData.Invalid"/> when it could not be read.</returns>
        public EFoxLicenceData GetLicence(int index)
        {
            return EFoxLicenceData.Parse(index, this.Query("GETLICENCE", EFoxFiscalPrinter.Number(index)));
        }

        /// <summary>Gets whether a firmware update is available.</summary>
        /// <returns>The firmware information, or <b>null</b>.</returns>
        public FirmwareUpdateInfo GetFirmwareUpdateInfo()
        {
            return FirmwareUpdateInfo.TryParse(this.Query("GETFIRMWAREUPDATE", null));
        }

        /// <summary>Gets a service event of the printer.</summary>
        /// <param name="type">The kind of event.</param>
        /// <returns>The event, or <b>null</b>.</returns>
        public EFoxServiceEventInfo GetServiceEventInfo(InspectionRequestType type)
        {
            var reply = this.Query("GETSERVICEEVENT", EFoxFiscalPrinter.Number((int)type));
            return reply != null && EFoxServiceEventInfo.TryParse(reply, type, out var info) ? info : null;
        }

        /// <summary>Gets the registration of the last receipt.</summary>
        /// <returns>The registration, or <b>null</b>.</returns>
        public EFoxRegisteredReceiptInfo GetLastRegisteredReceipt()
        {
            return EFoxRegisteredReceiptInfo.TryParse(this.Query("GETLASTRECEIPT", null), out var info) ? info : null;
        }

        /// <summary>Gets the registration of the last document.</summary>
        /// <returns>The registration, or <b>null</b>.</returns>
        public RegisteredDocumentInfo GetLastRegisteredDocument()
        {
            return RegisteredDocumentInfo.TryParse(this.Query("GETLASTDOCUMENT", null));
        }

        private static byte[] ToNative(string text)
        {
            return Encoding.UTF8.GetBytes((text ?? string.Empty) + "\0");
        }

        private static string FromNative(byte[] buffer)
        {
            var length = Array.IndexOf(buffer, (byte)0);
            return Encoding.UTF8.GetString(buffer, 0, length < 0 ? buffer.Length : length);
        }

        private static string Number(int value)
        {
            return value.ToString(FiscalPrinter.Culture);
        }

        /// <summary>The native calls take amounts and quantities as an int in hundredths.</summary>
        private static int ToHundredths(decimal value, string parameterName)
        {
            var hundredths = decimal.Round(value * 100M);
            if (hundredths < int.MinValue || hundredths > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException(parameterName);
            }

            return (int)hundredths;
        }

        private int Connect(int result)
        {
            if (result <= 0)
            {
                return result;
            }

            this.handle = result;
            return 0;
        }

        private string Query(string commandName, string commandParameters)
        {
            return this.SendCommand(commandName, commandParameters) == 0 ? this.GetLastCommandResponse() : null;
        }
    }
}
