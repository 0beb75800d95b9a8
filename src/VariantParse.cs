/*
 * Helpers that pick one field from a split response array and turn it into an enum, bool, nullable
 * date or int, reporting failure through the return value instead of throwing. The array helpers
 * share TryGetValueFromArray for the bounds check, so an index past the end gives a null or
 * default value and false. Integer fields read from arrays accept only plain digits. TryParseInt
 * is looser and falls back to a caller-supplied default.
 */
namespace Telbetec.FiscalPrinterComm
{
    using System;
    using System.Globalization;

    internal static class VariantParse
    {
        internal static bool TryGetValueFromArray(string[] data, int index, out string value)
        {
            // Only the upper bound is checked; e.g. index 3 of a three-field array gives a null
            // value and false.
            if (data.Length > index)
            {
                value = data[index];
                return true;
            }

            value = null;
            return false;
        }

        internal static bool TryParse(string[] data, int index, out InspectionRequestType value)
        {
            string stringValue;
            if (!TryGetValueFromArray(data, index, out stringValue))
            {
                value = InspectionRequestType.None;
                return false;
            }

            int intValue;
            // NumberStyles.None rejects signs, spaces and separators, so " 1" or "-1" fail here
            // and give None.
            if (!int.TryParse(stringValue, NumberStyles.None, CultureInfo.InvariantCulture, out intValue))
            {
                value = InspectionRequestType.None;
                return false;
            }

            // Any parsed number is still cast into value, but only the two listed request types
            // return true.
            value = (InspectionRequestType)intValue;
            return value == InspectionRequestType.LowBackupBatteryPower
                || value == InspectionRequestType.ScheduledCheckup;
        }

        internal static bool TryParse(string[] data, int index, out bool value)
        {
            string stringValue;
            if (!TryGetValueFromArray(data, index, out stringValue))
            {
                value = default(bool);
                return false;
            }

            // "1" gives true and "0" gives false, both as success; any other text leaves value
            // false and reports failure.
            value = stringValue == "1";
            return value || stringValue == "0";
        }

        internal static DateTime? TryParseDateTime(string dateTimeString, string format)
        {
            DateTime dateValue;
            // AssumeLocal marks the result as local time, since the format carries no zone.
            if (!DateTime.TryParseExact(dateTimeString, format, EFoxCulture.DateTimeFormat, DateTimeStyles.AssumeLocal, out dateValue))
            {
                return null;
            }

            return dateValue;
        }

        internal static bool TryParseFromArray(string[] data, int index, out DateTime? value, string format, bool allowEmptyValue)
        {
            string stringValue;
            if (!TryGetValueFromArray(data, index, out stringValue))
            {
                value = null;
                return false;
            }

            // With allowEmptyValue, an empty field is a valid missing date (null, true); without
            // it, the empty text fails the exact parse.
            if (allowEmptyValue && string.IsNullOrEmpty(stringValue))
            {
                value = null;
                return true;
            }

            DateTime dateValue;
            if (!DateTime.TryParseExact(stringValue, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out dateValue))
            {
                value = null;
                return false;
            }

            value = dateValue;
            return true;
        }

        internal static bool TryParseFromArray(string[] data, int index, out int? value)
        {
            string stringValue;
            if (!TryGetValueFromArray(data, index, out stringValue))
            {
                value = null;
                return false;
            }

            int intValue;
            if (!int.TryParse(stringValue, NumberStyles.None, CultureInfo.InvariantCulture, out intValue))
            {
                value = null;
                return false;
            }

            value = intValue;
            return true;
        }

        internal static int TryParseInt(string value, int defaultValue)
        {
            int result;
            // NumberStyles.Number also allows surrounding spaces, a sign and group separators as
            // EFoxCulture.Numbers defines them; null or unparseable text returns defaultValue.
            if (!int.TryParse(value, NumberStyles.Number, EFoxCulture.Numbers, out result))
            {
                return defaultValue;
            }

            return result;
        }
    }
}
