using System;

namespace Telbetec.FiscalPrinterComm
{
    /// <summary>
    /// Contains information about service event.
    /// </summary>
    public sealed class EFoxServiceEventInfo
    {
        private EFoxServiceEventInfo()
        {
        }

        /// <summary>
        /// Gets the battery limit value, when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.LowBackupBatteryPower"/>;
        /// in other way - <b>null</b>.
        /// </summary>
        public int? BatteryLimitValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the number of days for low backup battery power.
        /// Displayed when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.LowBackupBatteryPower"/>.
        /// </summary>
        public int? BatteryRemainingDays
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the fiscal printer current time, when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.ScheduledCheckup"/>;
        /// in other way - <b>null</b>.
        /// </summary>
        public DateTime? CurrentTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Description who fired control.
        /// </summary>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether Permission or Control has been FIRED.
        /// </summary>
        /// <value><b>true</b> if Permission or Control has been FIRED; otherwise, <b>false</b>.</value>
        public bool Fired
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating the type of report.
        /// </summary>
        /// <value>The type of inspection.</value>
        public InspectionRequestType InspectionRequestType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the control limit value, when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.ControlSizeClick"/>;
        /// in other way - <b>null</b>.
        /// </summary>
        public string LimitValueString
        {
            get;
            private set;
        }

        /// <summary>
        /// If <see cref="Fired"/> is true this text some extra information about that event.
        /// </summary>
        /// <see cref="Fired"/>
        /// <see cref="FiscalPrinter"/>
        public string Message
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the monitored value, when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.ControlSizeClick"/>;
        /// in other way - <b>null</b>.
        /// </summary>
        public string MonitoredValueString
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets time of control execution, when <see cref="InspectionRequestType"/> is set to <see cref="InspectionRequestType.ScheduledCheckup"/>;
        /// in other way - <b>null</b>.
        /// </summary>
        public DateTime? ScheduledTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Expected fields are type, monitored value, limit, description, message and the fired
        /// flag. A null response throws in Split.
        /// </summary>
        internal static bool TryParse(string response, InspectionRequestType requestedType, out EFoxServiceEventInfo serviceEventInfo)
        {
            serviceEventInfo = new EFoxServiceEventInfo();
            var responseArray = response.Split('\t');
            // This runs before the field reads below; its result is combined with theirs by &= so
            // that all properties are filled regardless.
            bool success = EFoxServiceEventInfo.TryParseInspectionRequestTypeAndValues(responseArray, requestedType, serviceEventInfo);

            success &= VariantParse.TryGetValueFromArray(responseArray, 3, out string description);
            success &= VariantParse.TryGetValueFromArray(responseArray, 4, out string message);
            success &= VariantParse.TryParse(responseArray, 5, out bool fired);

            serviceEventInfo.Description = description;
            serviceEventInfo.Message = message;
            serviceEventInfo.Fired = fired;
            return success;
        }

        private static bool TryParseInspectionRequestTypeAndValues(string[] data, InspectionRequestType requestedType, EFoxServiceEventInfo serviceEventInfo)
        {
            // The raw strings at positions 1 and 2 are stored for every type, including the
            // battery and checkup types that also parse them.
            var success = 
            VariantParse.TryGetValueFromArray(data, 1, out string monitoredValueString) 
            & VariantParse.TryGetValueFromArray(data, 2, out string limitValueString);

            serviceEventInfo.MonitoredValueString = monitoredValueString;
            serviceEventInfo.LimitValueString = limitValueString;

            bool typeParsed = VariantParse.TryParse(data, 0, out InspectionRequestType inspectionRequestType);
            serviceEventInfo.InspectionRequestType = inspectionRequestType;
            if (inspectionRequestType == InspectionRequestType.LowBackupBatteryPower)
            {
                // Here success is reassigned, not ANDed, so a missing raw string from above does
                // not count once the typed parses succeed.
                success = typeParsed
                & VariantParse.TryParseFromArray(data, 1, out int? remainingDays) 
                & VariantParse.TryParseFromArray(data, 2, out int? limitValue);

                serviceEventInfo.BatteryRemainingDays = remainingDays;
                serviceEventInfo.BatteryLimitValue = limitValue;
                return success;
            }

            if (inspectionRequestType == InspectionRequestType.ScheduledCheckup)
            {
                // The same two positions are read as dates in ddMMyyyyHHmm, for example
                // "310120241530". The final argument differs for the two fields.
                success = typeParsed
                & VariantParse.TryParseFromArray(data, 1, out DateTime? currentTime, "ddMMyyyyHHmm", false)
                & VariantParse.TryParseFromArray(data, 2, out DateTime? scheduledTime, "ddMMyyyyHHmm", true);

                serviceEventInfo.CurrentTime = currentTime;
                serviceEventInfo.ScheduledTime = scheduledTime;
                return success;
            }

            // Any other positive type, such as a control size event, keeps the raw strings; type 0
            // is a success only when the caller asked for the Fired kind.
            success &= inspectionRequestType > InspectionRequestType.None || (inspectionRequestType == InspectionRequestType.None && requestedType == InspectionRequestType.Fired);

            return success;
        }
    }
}
