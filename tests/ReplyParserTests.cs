/*
 * Feeds hand-built, tab-separated reply strings straight to the static parsers, with no
 * connection, to pin down which replies count as valid. The parsers report failure differently.
 * Licences come back with Invalid set. TryParse methods return false but may still fill the out
 * value with what they read. The document and firmware parsers return null. Dates are fourteen
 * digits, day first, as the expected DateTime values show, and the checkup's current time has
 * twelve, with no seconds.
 */
using System;
using Xunit;

namespace Telbetec.FiscalPrinterComm.Tests
{
    /// <summary>The branches of the reply parsers, with crafted replies.</summary>
    public class ReplyParserTests
    {
        /// <summary>A licence is valid only with six fields, whole numbers, a 0/1 flag and the index asked for.</summary>
        [Fact]
        public void LicenceDataChecksItsFields()
        {
            // Six fields: an index, a name, start and end dates, then two numbers. The empty end
            // date reads null.
            var licence = EFoxLicenceData.Parse(1, "1\tExport\t01022024103000\t\t1\t1");
            Assert.False(licence.Invalid);
            Assert.True(licence.Active);
            Assert.Equal(new DateTime(2024, 2, 1, 10, 30, 0), licence.StartDate);
            Assert.Null(licence.EndDate);
            Assert.Equal(LicenceStateOnCloud.Active, licence.StateOnCloud);

            // Each of these reads Invalid: a null reply, only five fields, a letter where a number
            // goes, 2 in the last field, and a negative index.
            Assert.True(EFoxLicenceData.Parse(1, null).Invalid);
            Assert.True(EFoxLicenceData.Parse(1, "1\tExport\t\t\t1").Invalid);
            Assert.True(EFoxLicenceData.Parse(1, "1\tExport\t\t\tx\t1").Invalid);
            Assert.True(EFoxLicenceData.Parse(1, "1\tExport\t\t\t1\t2").Invalid);
            Assert.True(EFoxLicenceData.Parse(1, "-1\tExport\t\t\t1\t0").Invalid);

            // A reply for index 2 when 1 was asked reads Invalid, yet it keeps the index it read,
            // 2.
            var other = EFoxLicenceData.Parse(1, "2\tExport\t\t\t1\t0");
            Assert.True(other.Invalid);
            Assert.Equal(2, other.Index);
        }

        /// <summary>A registered receipt misses no field; numbers that do not parse read as 0.</summary>
        [Fact]
        public void RegisteredReceiptNeedsEveryField()
        {
            // Eight fields, of which the last may be empty. The second field is the monthly number
            // and the sixth is the PKP.
            Assert.True(EFoxRegisteredReceiptInfo.TryParse("14122026101500\t7\t1\tO-1\tOKP\tPKP\t0\t", out var info));
            Assert.Equal(new DateTime(2026, 12, 14, 10, 15, 0), info.CreatedDateTime);
            Assert.Equal(7, info.MonthlyNumber);
            Assert.Equal("PKP", info.Pkp);

            // An empty reply gives false and null info. Two fields give false, but info holds what
            // was read: MonthlyNumber 7 and a null Uid. Seven fields, with no trailing tab, give
            // false with the PKP still read.
            Assert.False(EFoxRegisteredReceiptInfo.TryParse(string.Empty, out info));
            Assert.Null(info);
            Assert.False(EFoxRegisteredReceiptInfo.TryParse("14122026101500\t7", out info));
            Assert.Equal(7, info.MonthlyNumber);
            Assert.Null(info.Uid);
            Assert.False(EFoxRegisteredReceiptInfo.TryParse("14122026101500\t7\t1\tO-1\tOKP\tPKP\t0", out info));
            Assert.Equal("PKP", info.Pkp);

            // Fields that do not parse read as a null date and 0 numbers, yet the call returns
            // true because all eight fields are present.
            Assert.True(EFoxRegisteredReceiptInfo.TryParse("x\ty\t1\tO-1\tOKP\tPKP\tz\tmessage", out info));
            Assert.Null(info.CreatedDateTime);
            Assert.Equal(0, info.MonthlyNumber);
            Assert.Equal(0, info.ServerErrorCode);
        }

        /// <summary>A document keeps the fourth field as its message; what does not parse or is missing reads as null or 0.</summary>
        [Fact]
        public void RegisteredDocumentReadsWhatParses()
        {
            // Null gives null. The fourth field becomes the message, so the fifth ("out") is
            // dropped, and status 6 reads TimedOut.
            Assert.Null(RegisteredDocumentInfo.TryParse(null));
            var document = RegisteredDocumentInfo.TryParse("x\t6\ty\tTimed\tout");
            Assert.Null(document.CreatedDateTime);
            Assert.Equal(ServerRegistrationStatus.TimedOut, document.RegistrationStatus);
            Assert.Equal(0, document.ServerErrorCode);
            Assert.Equal("Timed", document.ServerErrorMessage);
            // Two fields are enough: status 1 reads Registered, and the message is null.
            document = RegisteredDocumentInfo.TryParse("14122026101500\t1");
            Assert.Equal(ServerRegistrationStatus.Registered, document.RegistrationStatus);
            Assert.Null(document.ServerErrorMessage);
        }

        /// <summary>A service event of any type succeeds with all its fields; it fails on a missing field, a value that does not parse or type 0 not asked for.</summary>
        [Fact]
        public void ServiceEventChecksTypeAndValues()
        {
            // Type 1 with six fields and flag 1 parses, taking the remaining days from the second
            // field.
            Assert.True(EFoxServiceEventInfo.TryParse("1\t10\t30\tBattery\tReplace\t1", InspectionRequestType.LowBackupBatteryPower, out var info));
            Assert.Equal(10, info.BatteryRemainingDays);
            Assert.True(info.Fired);
            // Type 2 reads its second field as a twelve-digit date-time, and its empty scheduled
            // time reads null.
            Assert.True(EFoxServiceEventInfo.TryParse("2\t141220261015\t\tCheckup\t\t0", InspectionRequestType.ScheduledCheckup, out info));
            Assert.Equal(new DateTime(2026, 12, 14, 10, 15, 0), info.CurrentTime);
            Assert.Null(info.ScheduledTime);
            // Type 0 succeeds when Fired was asked. The same reply fails when
            // LowBackupBatteryPower is asked.
            Assert.True(EFoxServiceEventInfo.TryParse("0\t\t\t\t\t0", InspectionRequestType.Fired, out info));

            // Failures: battery days that are not a number, an empty checkup time, flag 2, and
            // only four fields.
            Assert.False(EFoxServiceEventInfo.TryParse("1\tx\t30\tBattery\t\t0", InspectionRequestType.LowBackupBatteryPower, out _));
            Assert.False(EFoxServiceEventInfo.TryParse("2\t\t\tCheckup\t\t0", InspectionRequestType.ScheduledCheckup, out _));
            Assert.False(EFoxServiceEventInfo.TryParse("1\t10\t30\tBattery\t\t2", InspectionRequestType.LowBackupBatteryPower, out _));
            Assert.False(EFoxServiceEventInfo.TryParse("1\t10\t30\tBattery", InspectionRequestType.LowBackupBatteryPower, out _));
            Assert.False(EFoxServiceEventInfo.TryParse("0\t\t\t\t\t0", InspectionRequestType.LowBackupBatteryPower, out _));
            // Type 3, cast from a number, parses and keeps its monitored and limit values as raw
            // strings.
            Assert.True(EFoxServiceEventInfo.TryParse("3\t120\t100\tControl\tOver the limit\t1", (InspectionRequestType)3, out info));
            Assert.Equal("120", info.MonitoredValueString);
            Assert.Equal("100", info.LimitValueString);
        }

        /// <summary>Firmware information needs four fields, and only "1" reads as yes.</summary>
        [Fact]
        public void FirmwareUpdateNeedsFourFields()
        {
            // "01" in the first field is not "1", so Available is false. The fourth field "1" sets
            // Fired, and the third is the ICM version. Three fields or an empty reply give null.
            var info = FirmwareUpdateInfo.TryParse("01\t2.4\t2.5\t1");
            Assert.False(info.Available);
            Assert.True(info.Fired);
            Assert.Equal("2.5", info.IcmVersion);
            Assert.Null(FirmwareUpdateInfo.TryParse("1\t2.4\t2.5"));
            Assert.Null(FirmwareUpdateInfo.TryParse(string.Empty));
        }

        /// <summary>A transaction needs exactly its identifier and a numeric state.</summary>
        [Fact]
        public void TransactionNeedsTwoFields()
        {
            // The identifier and a numeric state, with 2 read as Done. A third field gives false
            // yet still fills the state.
            Assert.True(EFoxTransactionInfo.TryParse("T-1\t2", out var state));
            Assert.Equal("T-1", state.Identifier);
            Assert.Equal(EFoxTransactionState.Done, state.State);
            Assert.False(EFoxTransactionInfo.TryParse("T-1\t2\textra", out state));
            Assert.Equal(EFoxTransactionState.Done, state.State);
            // A state that is not a number gives false and null, and a single field gives false.
            Assert.False(EFoxTransactionInfo.TryParse("T-1\tx", out state));
            Assert.Null(state);
            Assert.False(EFoxTransactionInfo.TryParse("T-1", out state));
        }
    }
}
