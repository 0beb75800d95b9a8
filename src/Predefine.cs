/*
 * Public enumerations that name the integer codes of the fiscal printer API: receipt, item,
 * payment, tax and adjustment kinds, printer properties and states, commands, line groups,
 * totalizers and status values. Each member carries a fixed integer, mostly written explicitly, so
 * the declared number rather than the name is what counts once a value is converted to int.
 * Several enums have no zero member, so default(T) and an unassigned field hold 0, which names
 * nothing. Others make 0 a neutral value such as Unknown, NotGiven or None.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telbetec.FiscalPrinterComm
{
    // Messages language

    public enum MessageLanguage
    {
        /// <summary>
        /// Default is 0, so an unset MessageLanguage equals Default; the other two members carry
        /// fixed numbers that must stay exactly as written.
        /// </summary>
        Default = 0,
        Slovak = 1051,
        English = 2057,
    }


    #region Printing types

    /// <summary>
    /// Members run contiguously from 1 to 10 with no zero, so default(EFoxIdentificationDataLine)
    /// is 0 and matches no name; Enum.IsDefined can check a value cast from an int.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no identifier with zero value")]
    public enum EFoxIdentificationDataLine
    {
        OrganizationBusinessName = 1,
        OrganizationHeadquartersAddress = 2,
        SalesPointName = 3,
        SalesPointAddress = 4,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dic", Justification = "national short-cut")]
        IdentificationDataDic = 5,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Icdph", Justification = "national short-cut")]
        IdentificationDataIcdph = 6,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ico", Justification = "national short-cut")]
        IdentificationDataIco = 7,
        FiscalPrinterIdentificationCode = 8,
        SalesPointIdentificationLabel = 9,
        PortableCashRegisterLabel = 10,
    }

    /// <remarks>There is no "property" with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'property' with zero value")]
    public enum EFoxProperty
    {
        PrinterState = 1,
        FiscalState = 2,
        DayOpened = 3,
        TrainingModeActive = 4,
        FiscalReceiptType = 5,
        VatIncluded = 6,
        ManufacturerName = 7,
        ProtocolVersion = 8, //only version of fprint part
        FiscalPrinterFirmwareVersion = 9,
        ProductModelDescription = 10,
        SerialNumber = 11,
        CoverOpen = 12,
        RecEmpty = 13,
        RecNearEnd = 14,
        FontALineLength = 15,
        FontBLineLength = 16,
        ErrorString = 17,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Num")]
        NumHeaderLines = 18,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Num")]
        NumTrailerLines = 19,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Num")]
        NumVatRates = 20,
        ChangeDue = 21,
        FormatProfile = 22,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Curr")]
        CurrSymbol = 23,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Curr")]
        CurrSymbolPosition = 24,
        /// <summary>
        /// Numbering jumps from 24 to 27 here, and later from 38 to 40 and from 50 to 61, so no
        /// member holds 25, 26 or 39; a new member needs its number written explicitly rather than
        /// relying on the previous value plus one.
        /// </summary>
        ErrorExtension = 27,
        HeaderBitmap = 28,
        TrailerBitmap = 29,
        BitmapMemoryFreeSpace = 30,
        BitmapMemorySize = 31,
        BitmapWidth = 32,
        PrinterVariant = 33,
        VatSummaryPrinting = 34,
        /// <summary>
        /// Marked Obsolete, so any use compiles with a warning, yet the member keeps its number 35,
        /// and NumPayments stays at 36.
        /// </summary>
        [Obsolete("No longer used by communication protocol from version 3.x")]
        PaymentsRegistration = 35,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "defined name", MessageId = "Num")]
        NumPayments = 36,
        ChangeType = 37,
        TransactionIdPrinting = 38,
        BuildDateTime = 40,
        MediumCoverOpened = 50,
        DisplayColumns = 61,
        DisplayRows = 62,
        AutomaticDrawerOpening = 71,
        DrawerOpened = 72,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Ssid")]
        Ssid = 73,
        SignalLevel = 74,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Ico")]
        Ico = 75,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Dic")]
        Dic = 76,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Icdph")]
        Icdph = 77,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Num")]
        UniqueNum = 78,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Icm")]
        IcmFirmwareVersion = 79,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Num")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Msg")]
        NumDataMsgItems = 80,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "short-cut", MessageId = "Icm")]
        IcmIpv4Address = 81,
        PortableCashRegister = 82,
        ProtectedStorageUsage = 83,
        MandatoryFirmwareUpdateDateTime = 84,
        CashRoundPlace = 85,                        
        CashRoundType = 86,
		InternetAccess = 87,
		UnsentDataMessagesCount = 88,
        /// <summary>
        /// Two suppressions stack here: the naming rule for the spelling Licence, and the IDE rule
        /// that would flag that first suppression as unnecessary.
        /// </summary>
        [SuppressMessage("Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Licence", Justification = "Named as Licence in protocol")]
        [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "false positive")]
        LicenceCount = 89,
        UnsentCloudMessagesCount = 90
	}

    #endregion

    /// <remarks>There is no 'type' with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'type' with zero value")]
    public enum FiscalReceiptType
    {
        Sale = 1,
        Refund = 2,
        CashIn = 3,
        CashOut = 4,
        SimpleInvoice = 5,
        SinglePurposeVoucher = 6
    }

    /// <summary>
    /// With [Flags], members may be combined with |; PrintedForm is bit 1 and None is 0, so
    /// PrintedForm | None is still 1. None is Obsolete, so naming it gives a compiler warning,
    /// though 0 remains the value of an unset field.
    /// </summary>
    [Flags]
    public enum FiscalReceiptSettings
    {
        [Obsolete("Do not use this value")]
        None = 0,
        PrintedForm = 1
    }

    /// <summary>
    /// No values are written, so the compiler numbers members from 0 in order: NotUsed 0, Other 1,
    /// Cash 2, PaymentCard 3, Cheque 4. Inserting or reordering members shifts every later number.
    /// </summary>
    public enum PaymentType
    {
        NotUsed,
        Other,
        Cash,
        PaymentCard,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cheque")]
        [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "False positive")]
        Cheque
    }

    /// <remarks>There is no 'type' with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'type' with zero value")]
    public enum TaxType
    {
        Vat = 1,
        Nontaxable = 2,
        Container = 3,
        NotUsed = 4,
        SimpleInvoice = 5
    }

    /// <remarks>There is no 'type' with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'type' with zero value")]
    public enum ReceiptItemType
    {
        /// <summary>
        /// Only the odd values 1, 3, 5 and 7 are named; casting 2, 4 or 6 to ReceiptItemType is
        /// legal in C# but yields a value that matches no member.
        /// </summary>
        Sale = 1,
        Refund = 3,
        SaleCorrection = 5,
        RefundCorrection = 7
    }

    /// <remarks>There is no 'type' with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'type' with zero value")]
    public enum PriceAdjustmentType
    {
        Discount = 1,
        Surcharge = 2
    }

    public enum SpecialRegulationType
    {
        /// <summary>
        /// NotUsed is -1 and NotGiven is 0, so an uninitialised SpecialRegulationType reads as
        /// NotGiven, not NotUsed.
        /// </summary>
        NotUsed = -1,
        NotGiven = 0,
        Delegated = 1,
        TaxFree = 2,
        TravelAgency = 3,
        PreOwned = 4,
        Artistic = 5,
        AntiqueCollectible = 6,
        Beer = 7
    }

    /// <remarks>There is no 'type' with zero value</remarks>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no 'type' with zero value")]
    public enum ReceiptMessageType
    {
        FreeText1 = 1,
        FreeText2 = 2,
        EmptyLine = 3,
        DashLine = 4,
        DotLine = 5,
    }

    /// <remarks>No zero value exists</remarks>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "LogoType", Justification = "two words")]
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "No zero value exists")]
    public enum TextLogoType
    {
        Header = 1,
        Trailer = 2,
    }

    public enum PrinterState
    {
        /// <summary>
        /// Unknown is 0, so a default PrinterState is Unknown.
        /// </summary>
        Unknown = 0,
        Monitor = 1,
        FiscalReceipt = 2,
        FiscalReceiptTotal = 3,
        FiscalReceiptEnding = 4,
        NonFiscal = 5,
        Report = 6,
        Locked = 7,
        Progress = 8,
    }

    public enum SimpleCommand
    {
        /// <summary>
        /// ResetPrinter is 0, so default(SimpleCommand) and an unassigned field equal ResetPrinter
        /// rather than a neutral value.
        /// </summary>
        ResetPrinter = 0,
        BeginTraining = 1,
        EndTraining = 2,
        PrintZReport = 3,
        PrintXReport = 4,
        PrintDuplicateReceipt = 5,
        SoundImmediate = 6,
        CutPaper = 7,
        CancelRest = 8,
        SetFiscalMode = 9,
        UpdateFirmware = 10,
        StoreAllBitmaps = 11,
        RegisterUnsentDataMessages = 12,
        SendCloudMessages = 13
	}

    public enum EFoxLocationType
    {
        /// <summary>
        /// Other has no explicit value and follows Address, so it is 2.
        /// </summary>
        Address = 1,
        Other
    }

    /// <summary>
    /// Although the enum is not [Flags], combining members with | yields other members: Header |
    /// TransactionId is 1 | 4 = 5, which is ReceiptSaleItem. These values are codes to compare, not
    /// bits to merge. Numbers 2, 3, 20 and 22 are not used.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "false positive")]
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "There is no group with zero value")]
	public enum EFoxLineGroup
	{
		Header = 1,
		TransactionId = 4, 
		ReceiptSaleItem = 5, 
		ReceiptRefundItem = 6, 
		Adjustment = 7, 
		PackageAdjustment = 8, 
		Message = 9, 
		Void = 10, 
		Subtotal = 11, 
		ReceiptVoid = 12, 
		Payment = 13, 
		Change = 14, 
		VatSummary = 15, 
		Total = 16, 
        DateTime = 17, 
		Trailer = 18, 
		CashInOut = 19, 
		NonFiscalLine = 21, 
		Correction = 23, 
		IdentityData = 24, 
		SinglePurposeVoucher = 25, 
		AdvancePaymentDeduct = 26
	}

	public enum EFoxTotalizerName
    {
        /// <summary>
        /// Values are sparse: 4, 6, 8, 10, 12, 14, 17 and 19 have no member, and there is no zero,
        /// so default(EFoxTotalizerName) is an unnamed 0.
        /// </summary>
        GrossTotal = 1, 
		NetTotal = 2, 
		DiscountTotal = 3, 
		ItemTotal = 5, 
		RefundTotal = 7, 
		SubtotalDiscountTotal = 9, 
		SubtotalSurchargeTotal = 11, 
		SurchargeTotal = 13, 
		VatTotal = 15, 
		InvoiceTotal = 16,
		InvoiceRefundTotal = 18, 
		ItemCorrectionTotal = 20, 
		RefundCorrectionTotal = 21, 
		SinglePurposeVoucherTotal = 22, 
		AdvancePaymentDeductTotal = 23, 
		RoundingTotal = 24
    }

	public enum EFoxTransactionState
    {
		/// <summary>
		/// Starts at Unknown = 1 rather than 0, so default(EFoxTransactionState) is 0 and is not
		/// Unknown; code that treats an unset state as Unknown must assign it.
		/// </summary>
		Unknown = 1,
		Done = 2,
		Aborted = 3,
		Voided = 4,
		Failed = 5,
		Started = 6
    }

	public enum InspectionRequestType
    {
		/// <summary>
		/// Fired is -1 and None is 0, so a default InspectionRequestType is None.
		/// </summary>
		Fired = -1,
		None = 0,
		LowBackupBatteryPower = 1,
		ScheduledCheckup = 2
    }

	public enum ServerRegistrationStatus
    {
		/// <summary>
		/// Only Registered has an explicit value and the rest count up from it, so
		/// RegistrationNotStarted is 2, Offline 4, Unknown 8 and InternalError 9, and no member is
		/// 0.
		/// </summary>
		Registered = 1,
		RegistrationNotStarted,
		RegistrationInProgress,
		Offline,
		NoAccess,
		TimedOut,
		Rejected,
		Unknown,
        InternalError
	}

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Named as Licence in protocol", MessageId = "Licence")]
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "false positive")]
	public enum LicenceStateOnCloud
	{
		/// <summary>
		/// Unknown is 0, so a default LicenceStateOnCloud is Unknown.
		/// </summary>
		Unknown = 0,
		Active = 1,
		Inactive = 2,
		Available = 3
	}

}
