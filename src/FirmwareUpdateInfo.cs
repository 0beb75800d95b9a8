using System.Diagnostics.CodeAnalysis;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Contains firmware update data: if update is available and version update
    /// </summary>
    public sealed class FirmwareUpdateInfo
    {
        private FirmwareUpdateInfo(bool available, bool fired, string printerVersion, string icmVersion)
        {
            this.Available = available;
            this.Fired = fired;
            this.PrinterVersion = printerVersion;
            this.IcmVersion = icmVersion;
        }

        /// <summary>
        /// Gets a value indicating whether firmware update is available.
        /// </summary>
        /// <see cref="FiscalPrinter"/>
        public bool Available
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether control for firmware update is fired.
        /// </summary>
        /// <see cref="FiscalPrinter"/>
        public bool Fired
        {
            get;
        }

        /// <summary>
        /// Gets the firmware version on ICM.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Icm", Justification = "short-cut")]
        public string IcmVersion
        {
            get;
        }

        /// <summary>
        /// Gets the firmware version of current printer.
        /// </summary>
        public string PrinterVersion
        {
            get;
        }

        /// <summary>
        /// Returns null rather than throwing for an empty reply or a field count other than four.
        /// </summary>
        internal static FirmwareUpdateInfo TryParse(string response)
        {
            const int ExpectedLength = 4;
            const string YesString = "1";

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var values = response.Split('\t');
            if(values.Length != ExpectedLength)
            {
                return null;
            }

            // Fields are ordered available, printer version, ICM version, fired; only the exact
            // text "1" counts as true, so " 1" or "01" read as false.
            var fired = values[3] == YesString;
            var available = values[0] == YesString;
            return new FirmwareUpdateInfo(available, fired, values[1], values[2]);
        }
    }
}
