using System;
using System.Diagnostics.CodeAnalysis;

using static System.Globalization.CultureInfo;
using static System.Globalization.NumberStyles;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Represents a structure containing information about a single licence.
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "false positive")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Licence", Justification = "Named as Licence in protocol")]
    public struct EFoxLicenceData : IEquatable<EFoxLicenceData>
    {
        /// <summary>
        /// The hash is taken from the raw response in Parse; a default instance keeps 0.
        /// </summary>
        private int hash;

        /// <summary>
        /// Equality compares the raw response text, not the parsed fields, so two replies that
        /// differ only in whitespace count as unequal.
        /// </summary>
        private string response;

        /// <summary>
        /// Starts false and is only set by Parse, so default(EFoxLicenceData) always reports
        /// Invalid.
        /// </summary>
        private bool valid;

        /// <summary>
        /// Gets a value that indicates whether licence is valid.
        /// </summary>
        /// <value><b>true</b> if licence is valid; otherwise, <b>false</b>.</value>
        public bool Active
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the licence end date. 
        /// Should be <b>null</b> for unlimited licences.
        /// </summary>
        /// <value>The licence end date. If data was invalid or licence is unlimited - <b>null</b>.</value>
        public DateTime? EndDate
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the ZERO-BASED index of licence.
        /// </summary>
        public int Index
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value that indicates whether licence data was successfully read from fiscal printer and parsed.
        /// </summary>
        /// <value><b>true</b> if licence data is invalid; otherwise, <b>false</b>.</value>
        public bool Invalid
        {
            get
            {
                return !this.valid;
            }
        }

        /// <summary>
        /// Gets the licence name. See protocol documentation for possible licences names.
        /// </summary>
        /// <value>The licence name.</value>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the licence start date.
        /// </summary>
        /// <value>The licence start date or <b>null</b> if data was invalid.</value>
        public DateTime? StartDate
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets state of licence on Fiscal cloud service. See protocol manual for more details.
        /// </summary>
        /// <value>The state of licence on cloud service.</value>
        public LicenceStateOnCloud StateOnCloud
        {
            get;
            private set;
        }

        public static bool operator !=(EFoxLicenceData left, EFoxLicenceData right)
        {
            return !(left == right);
        }

        public static bool operator ==(EFoxLicenceData left, EFoxLicenceData right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified parameters is equal to this instance.
        /// </summary>
        /// <param name="obj">The parameters to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is EFoxLicenceData other)
            {
                return this.Equals(other);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified parameters is equal to this instance.
        /// </summary>
        /// <param name="other">The other parameters for comparing with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified parameters is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(EFoxLicenceData other)
        {
            // This compares Index, which Parse replaces with the index read from the response,
            // together with the raw text.
            return other.Index == this.Index && other.response == this.response;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        [SuppressMessage("Minor Bug", "S2328:\"GetHashCode\" should not reference mutable fields", Justification = "Impossible for structure")]
        public override int GetHashCode()
        {
            return this.hash;
        }

        /// <summary>
        /// Parses the specified response and converts it to <see cref="EFoxLicenceData" />. Also checks if index corresponds to index in fiscal printer response.
        /// </summary>
        /// <param name="index">The index in protocol, starts from 0.</param>
        /// <param name="response">The response from fiscal printer; could be <b>null</b>.</param>
        /// <returns>The converted data. If data is invalid, <see cref="Invalid"/> is <b>true</b>.</returns>
        internal static EFoxLicenceData Parse(int index, string response)
        {
            // A null response returns a default value with Index 0 and Invalid set to true.
            var dataValue = new EFoxLicenceData();
            if (response == null)
            {
                return dataValue;
            }

            // The requested index is stored first so a short response still reports it; a complete
            // six-field reply overwrites it below.
            dataValue.Index = index;
            dataValue.response = response;
            dataValue.hash = response.GetHashCode();
            var data = response.Split('\t');
            // Exactly six tab-separated fields are required: index, name, start, end, cloud state
            // and active flag. Any other count leaves the value invalid.
            if (data.Length != 6)
            {
                return dataValue;
            }

            // The first check assigns valid, and later checks only clear it or AND into it, so
            // this line must stay first.
            dataValue.valid = EFoxLicenceData.TryParseInt(data[0], out int dataIndex);
            dataValue.Name = data[1];
            // Dates that do not parse become null without affecting validity; an unlimited licence
            // therefore looks the same as an unreadable end date.
            dataValue.StartDate = EFoxLicenceData.ParseDate(data[2]);
            dataValue.EndDate = EFoxLicenceData.ParseDate(data[3]);
            if (EFoxLicenceData.TryParseInt(data[4], out int stateValue))
            {
                // The cast does not check that stateValue is a defined enum member.
                dataValue.StateOnCloud = (LicenceStateOnCloud)stateValue;
            }
            else
            {
                dataValue.valid = false;
            }

            if (EFoxLicenceData.TryParseInt(data[5], out int activeValue))
            {
                dataValue.Active = activeValue == 1;
                // Only 0 or 1 count as valid; for example, 2 gives Active false and marks the
                // record invalid.
                dataValue.valid &= (activeValue == 1 || activeValue == 0);
            }
            else
            {
                dataValue.valid = false;
            }

            // Index reflects the printer's own value even when it differs from the requested one,
            // and the record is then marked invalid.
            dataValue.Index = dataIndex;
            dataValue.valid &= dataIndex == index;
            return dataValue;
        }

        private static DateTime? ParseDate(string dateTimeString)
        {
            if (!FiscalPrinter.TryParseDate(dateTimeString, out var value))
            {
                return null;
            }

            return value;
        }

        private static bool TryParseInt(string text, out int number)
        {
            // NumberStyles.None rejects signs, whitespace and separators, so " 1" or "-1" fail to
            // parse.
            return int.TryParse(text, None, InvariantCulture, out number);
        }
    }
}
