using System;
using System.Diagnostics.CodeAnalysis;

using static Telbetec.FiscalPrinterComm.FiscalPrinter;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Class with registered document details. 
    /// Case when registration status is equal to <see cref="ServerRegistrationStatus.Registered"/> is meant.
    /// </summary>
    public sealed class EFoxRegisteredReceiptInfo : RegisteredDocumentInfo
    {
        private EFoxRegisteredReceiptInfo(DateTime? createdDateTime, int monthlyNumber, ServerRegistrationStatus registrationStatus, string uid, string okp, string pkp, int serverErrorCode, string serverErrorMessage)
            : base(createdDateTime, registrationStatus, serverErrorCode, serverErrorMessage)
        {
            this.MonthlyNumber = monthlyNumber;
            this.Okp = okp;
            this.Pkp = pkp;
            this.Uid = uid;
        }

        /// <summary>
        /// Gets the monthly number of receipt.
        /// </summary>
        /// <value>The monthly number of receipt.</value>
        public int MonthlyNumber
        {
            get;
        }

        /// <summary>
        /// Gets the code of Unified system of tax administration re-registration.
        /// </summary>
        /// <value>The code of Unified system of tax administration re-registration.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Okp", Justification = "national shortcut")]
        public string Okp
        {
            get;
        }

        /// <summary>
        /// Gets the code of Fiscal server first registration.
        /// </summary>
        /// <value>The code of Fiscal server first registration.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pkp", Justification = "national shortcut")]
        public string Pkp
        {
            get;
        }

        /// <summary>
        /// Gets the unique code of receipt identification.
        /// </summary>
        /// <value>The unique code of receipt identification.</value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Uid", Justification = "shortcut")]
        public string Uid
        {
            get;
        }

        /// <summary>
        /// Returns false when the response is empty. Otherwise it always produces an object, even
        /// when some fields are missing.
        /// </summary>
        internal static bool TryParse(string response, out EFoxRegisteredReceiptInfo info)
        {
            if (string.IsNullOrEmpty(response))
            {
                info = null;
                return false;
            }

            var index = 0;
            var values = response.Split('\t');
            // A missing field gives false; the fields that are there are still read.
            bool success = VariantParse.TryGetValueFromArray(values, index++, out string created)
            & VariantParse.TryGetValueFromArray(values, index++, out string monthly)
            & VariantParse.TryGetValueFromArray(values, index++, out string status);
            DateTime? createdDateTime = VariantParse.TryParseDateTime(created, DateTimeFormat);
            // Unparseable numbers fall back to 0 and do not affect the returned success value.
            int monthlyNumber = VariantParse.TryParseInt(monthly, 0);
            var registrationStatus = (ServerRegistrationStatus)VariantParse.TryParseInt(status, 0);
            // Non-short-circuit & runs all three lookups, so every out variable is assigned even
            // when an earlier field is missing.
            success &= 
            VariantParse.TryGetValueFromArray(values, index++, out string uid) 
            & VariantParse.TryGetValueFromArray(values, index++, out string okp) 
            & VariantParse.TryGetValueFromArray(values, index++, out string pkp);
            success &= VariantParse.TryGetValueFromArray(values, index++, out string errorCode);
            int serverErrorCode = VariantParse.TryParseInt(errorCode, 0);
            success &= VariantParse.TryGetValueFromArray(values, index, out string serverErrorMessage);
            info = new EFoxRegisteredReceiptInfo(createdDateTime, monthlyNumber, registrationStatus, uid, okp, pkp, serverErrorCode, serverErrorMessage);
            return success;
        }
    }
}
