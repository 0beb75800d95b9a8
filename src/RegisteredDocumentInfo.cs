namespace Telbetec.FiscalPrinterComm
{
    using System;

    /// <summary>
    /// Information and status of the registration of last fiscal printer  document (such as receipt or invoice).
    /// </summary>
    public class RegisteredDocumentInfo
    {
        internal const string DateTimeFormat = "ddMMyyyyHHmmss";

        internal RegisteredDocumentInfo(DateTime? createdDateTime, ServerRegistrationStatus registrationStatus, int serverErrorCode, string errorMessage)
        {
            this.CreatedDateTime = createdDateTime;
            this.RegistrationStatus = registrationStatus;
            this.ServerErrorCode = serverErrorCode;
            this.ServerErrorMessage = errorMessage;
        }

        /// <summary>Gets the creation time of last document (printed on this fiscal printer).</summary>
        public DateTime? CreatedDateTime { get; }

        public ServerRegistrationStatus RegistrationStatus { get; }

        /// <summary>Gets the server error code.</summary>
        public int ServerErrorCode { get; }

        public string ServerErrorMessage { get; }

        /// <summary>
        /// The response is tab-separated: creation time in DateTimeFormat, registration status,
        /// server error code, then message. Null or empty input gives null. An unparseable time
        /// becomes null, unparseable numbers become 0 and missing fields read the same, with a
        /// null message. The status number is cast without checking that it is a defined member.
        /// </summary>
        internal static RegisteredDocumentInfo TryParse(string response)
        {
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            int index = 0;
            var values = response.Split('\t');

            var createdDateTime = VariantParse.TryParseDateTime(values[index++], DateTimeFormat);
            VariantParse.TryGetValueFromArray(values, index++, out string status);
            VariantParse.TryGetValueFromArray(values, index++, out string error);
            VariantParse.TryGetValueFromArray(values, index, out string message);
            var serverStatus = (ServerRegistrationStatus)VariantParse.TryParseInt(status, 0);
            var serverError = VariantParse.TryParseInt(error, 0);

            // Only the fourth field is kept, so a message containing a tab is cut at it and later
            // fields are ignored.
            return new RegisteredDocumentInfo(createdDateTime, serverStatus, serverError, message);
        }
    }
}
