// Stand-in for the host's LXI parameter names: the data-dictionary keys of the LXI alarm and LAN trigger settings.
namespace Agilent.SA.Types {
    public static class LxiNames {
        public const string alarmEventKey = "LXI Alarm Events";
        public const string triggerAlarmEnabledKey = "LXI Alarm Trigger Enabled";
        public const string alarmSecondsKey = "LXI Alarm Seconds";
        public const string alarmFractionKey = "LXI Alarm Fraction";
        public const string periodKey = "LXI Alarm Period";
        public const string repetitionsKey = "LXI Alarm Repetitions";
        public const string alarmYearKey = "LXI Alarm Year";
        public const string alarmDateTimeKey = "LXI Alarm Date Time";
        public const string lanEventKey = "LXI LAN Events";
        public const string triggerLanEnabledKey = "LXI LAN Trigger Enabled";
        public const string delayKey = "LXI LAN Delay";
        public const string detectionKey = "LXI LAN Detection";
    }
}
