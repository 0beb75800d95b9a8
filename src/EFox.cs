namespace Telbetec.FiscalPrinterComm {
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>Method of left/center/right alignment of barcode.</summary>
    public enum EFoxBarcodeAlignment {
        /// <summary>Left alignment.</summary>
        Left = 1,

        /// <summary>Centre alignment.</summary>
        Centre = 2,

        /// <summary>Right alignment.</summary>
        Right = 3,
    }

    /// <summary>Available symbologies for BARCODE command.</summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Symbology", Justification = "false positive")]
    public enum EFoxBarcodeSymbology {
        /// <summary>EAN-8 barcode.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ean", Justification = "shortcut/name")]
        Ean8 = 1,

        /// <summary>EAN-13 barcode.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ean", Justification = "shortcut/name")]
        Ean13 = 2,

        /// <summary>Code39 barcode.</summary>
        Code39 = 3,

        /// <summary>Code128C barcode.</summary>
        Code128C = 4,

        /// <summary>Code128B barcode.</summary>
        Code128B = 5,
    }

    /// <summary>Position of textual information for the barcode.</summary>
    public enum EFoxBarcodeTextPosition {
        /// <summary>Do not print barcode text with barcode.</summary>
        DoNotPrint = 1,

        /// <summary>Print barcode text above the barcode.</summary>
        Above = 2,

        /// <summary>Print barcode text below the barcode.</summary>
        Below = 3,
    }

    /// <summary>Barcode width (each value represents width of narrowest element).</summary>
    public enum EFoxBarcodeWidth {
        /// <summary>Barcode width 0,282 mm.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "um", Justification = "shortcut")]
        Barcode282um = 1,

        /// <summary>Barcode width 0,423 mm.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "um", Justification = "shortcut")]
        Barcode423um = 2,

        /// <summary>Barcode width 0,564 mm.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "um", Justification = "shortcut")]
        Barcode564um = 3,

        /// <summary>Barcode width 0,706 mm.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "um", Justification = "shortcut")]
        Barcode706um = 4,

        /// <summary>Barcode width 0,847 mm.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "um", Justification = "shortcut")]
        Barcode847um = 5,
    }

    /// <summary>Named counter (item or payment) on fiscal printer.</summary>
    public enum EFoxCounterName {
        /// <summary>Counter of number of discounts.</summary>
        DiscountCount = 1,

        /// <summary>Counter of number of items.</summary>
        ItemCount = 3,

        /// <summary>Counter for number of refunds.</summary>
        RefundCount = 5,

        /// <summary>Counter for number of subtotal discounts.</summary>
        SubtotalDiscountCount = 7,

        /// <summary>Counter for number of subtotal surcharges.</summary>
        SubtotalSurchargeCount = 9,

        /// <summary>Counter for number of surcharges.</summary>
        SurchargeCount = 11,

        /// <summary>Counter for number of comments.</summary>
        CommentCount = 13,

        /// <summary>Counter for number of subtotals printed.</summary>
        SubtotalCount = 14,

        /// <summary>Counter for number of payments.</summary>
        PaymentCount = 15,

        /// <summary>Counter for number of invoices.</summary>
        InvoiceCount = 16,

        /// <summary>Counter for number of invoice refunds.</summary>
        InvoiceRefundCount = 18,

        /// <summary>Counter for corrected item count.</summary>
        ItemCorrectionCount = 20,

        /// <summary>Counter for corrected refund count.</summary>
        RefundCorrectionCount = 21,

        /// <summary>Counter of number of single-purpose vouchers printed.</summary>
        SinglePurposeVoucherCount = 22,

        /// <summary>Counter of number of advance payment deductions printed.</summary>
        AdvancePaymentDeductCount = 23,

        /// <summary>Counter for number of roundings.</summary>
        RoundingCount = 24,
    }

    /// <summary>Type of counter range.</summary>
    public enum EFoxCounterType {
        /// <summary>Daily range.</summary>
        Daily = 1, // = 0x01

        /// <summary>Receipt range.</summary>
        Receipt = 2, // = 0x02
    }

    /// <summary>Type of customer identification value.</summary>
    public enum EFoxCustomerType {
        /// <summary>IČO.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ico", Justification = "national shortcut")]
        Ico = 1,

        /// <summary>DIČ.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dic", Justification = "national shortcut")]
        Dic = 2,

        /// <summary>IČ DPH.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Icdph", Justification = "national shortcut")]
        Icdph = 3,

        /// <summary>Other value.</summary>
        Other = 4,
    }

    /// <summary>
    /// EFoxData has no zero member, so default(EFoxData) and an unset field hold 0, which matches
    /// none of these values. The numbers are fixed codes with gaps, and each trailing comment gives
    /// the same value in hex. TenderName keeps 26 even though it is obsolete, so no new member may
    /// reuse that value.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'data' with zero value")]
    public enum EFoxData {
        /// <summary>Current (not printed) total receipt value w/o rounding.</summary>
        CurrentTotal = 1, // = 0x01

        /// <summary>Current day's tills.</summary>
        DailyTotal = 2, // = 0x02

        /// <summary>Total amount of cash registers from the last Z-reset.</summary>
        GrandTotal = 3, // = 0x03

        /// <summary>Cancelled tills for current day.</summary>
        DailyVoidTotal = 4, // = 0x04

        /// <summary>Total non-tariff receipts from last Z-reset.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Acc", Justification = "short-cut")]
        AccPaymentTotal = 5, // = 0x05

        /// <summary>Revenue during educational receipts of current day.</summary>
        TrainingTotal = 6, // = 0x06

        /// <summary>Cancelled tills for educational receipts of current day.</summary>
        TrainingVoidTotal = 7, // = 0x07

        /// <summary>Daily total of cash-in amounts.</summary>
        CashInTotal = 8, // = 0x08

        /// <summary>Daily total of cash-out amounts.</summary>
        CashOutTotal = 9, // = 0x09

        /// <summary>Tariff amount of last receipts.</summary>
        RecPaymentTotal = 10, // = 0x0A

        /// <summary>Total from day's receipts.</summary>
        DayPaymentTotal = 11, // = 0x0B

        /// <summary>Change of last receipt.</summary>
        RecChangeTotal = 12, // = 0x0C

        /// <summary>Change from daily receipts.</summary>
        DayChangeTotal = 13, // = 0x0D

        /// <summary>Cash-in total of last receipt.</summary>
        RecCashInTotal = 14, // = 0x0E

        /// <summary>Cash-out total of last receipt.</summary>
        RecCashOutTotal = 15, // = 0x0F

        /// <summary>Rounding tariff amount of last receipt.</summary>
        RecRoundingTotal = 16, // = 0x10

        /// <summary>Total rounding amount for day's receipts.</summary>
        DayRoundingTotal = 17, // = 0x11

        /// <summary>Name of tenders.</summary>
        [Obsolete("No longer used by communication protocol from version 3.x")]
        TenderName = 26, // = 0x1A

        /// <summary>Version of firmware on fiscal printer.</summary>
        FiscalPrinterFirmwareVersion = 31, // = 0x1F

        /// <summary>POS number of POS on receipts.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pos", Justification = "short-cut")]
        PosId = 34, // = 0x22

        /// <summary>Cashier number.</summary>
        CashierId = 35, // = 0x23

        /// <summary>The version of firmware entered in ICM.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Icm", Justification = "short-cut")]
        IcmFirmwareVersion = 36, // = 0x24

        /// <summary>Cash In receipts printings counter.</summary>
        CashInCount = 41, // = 0x29

        /// <summary>Cash Out receipts printings counter.</summary>
        CashOutCount = 42, // = 0x2A

        /// <summary>Non-fiscal receipts printings counter.</summary>
        NonFiscalRecCount = 45, // = 0x2D

        /// <summary>Fiscal receipts count.</summary>
        FiscalRecCount = 46, // = 0x2E

        /// <summary>Fiscal receipts void count.</summary>
        FiscalRecVoidCount = 47, // = 0x2F

        /// <summary>Educational receipts printing counter.</summary>
        TrainingCount = 48, // = 0x30

        /// <summary>Educational receipts void counter.</summary>
        TrainingVoidCount = 49, // = 0x31

        /// <summary>The contents of the counter of simplified invoices.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Simp", Justification = "short-cut")]
        SimpInvoiceCount = 50, // = 0x32

        /// <summary>Number of payments created via the module transactions.</summary>
        TransPaymentCount = 61, // = 0x3D

        /// <summary>Number of payments.</summary>
        PaymentCount = 62, // = 0x3E

        /// <summary>Change number created by the module transactions.</summary>
        TransChangeCount = 63, // = 0x3F

        /// <summary>Change number.</summary>
        ChangeCount = 64, // = 0x40

        /// <summary>Number of items created using the receipt reporting.</summary>
        ReportCount = 65, // = 0x41

        /// <summary>Number of roundings of receipt.</summary>
        RecRoundingCount = 66, // = 0x42

        /// <summary>Number of roundings of Z-reset.</summary>
        DayRoundingCount = 67, // = 0x43
    }

    /// <summary>Types of dates that can be requested from module.</summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "No such value exists")]
    public enum EFoxDate {
        /// <summary>Last initialization time.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Initialisation")]
        InitialisationTime = 1, // = 0x01

        /// <summary>Last report time.</summary>
        LastReport = 2, // = 0x02

        /// <summary>Last reset time.</summary>
        Reset = 3, // = 0x03

        /// <summary>Current time.</summary>
        CurrentTime = 4, // = 0x04

        /// <summary>Start of last day.</summary>
        StartOfDay = 6, // = 0x06

        /// <summary>Time of last receipt.</summary>
        LastReceipt = 7, // = 0x07

        /// <summary>Time of the last entered limitation.</summary>
        SettingLimit = 10, // = 0x0A
    }

    /// <summary>Font attributes.</summary>
    [Flags]
    public enum EFoxFontAttributes {
        /// <summary>No attributes set.</summary>
        None = 0, // 0

        /// <summary>Alternative font (B).</summary>
        AlternativeFont = 0x1, // 1

        /// <summary>Double width.</summary>
        DoubleWidth = 0x2, // 2

        /// <summary>Double height.</summary>
        DoubleHeight = 0x4, // 4

        /// <summary>Bold attribute.</summary>
        Bold = 0x8, // 8

        /// <summary>Underline attribute.</summary>
        Underline = 0x10, // 16

        /// <summary>Alternative color (red).</summary>
        AlternativeColor = 0x20, // 32
    }
}
