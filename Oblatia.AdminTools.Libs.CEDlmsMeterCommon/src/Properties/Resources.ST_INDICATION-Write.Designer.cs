namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {
        
        public static string ST_INDICATION_BUTTON_INACTIVITY_TIME {
            get {
                return ResourceManager.GetString("ST_INDICATION_BUTTON_INACTIVITY_TIME", resourceCulture);
            }
        }
        
        public static string ST_LAST_LOG_ENTRY_DETAILS {
            get {
                return ResourceManager.GetString("ST_LAST_LOG_ENTRY_DETAILS", resourceCulture);
            }
        }
        
        public static string ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_CAPTION {
            get {
                return ResourceManager.GetString("ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_CAPTION", resourceCulture);
            }
        }
        
        public static string ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_CAPTION {
            get {
                return ResourceManager.GetString("ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_CAPTION", resourceCulture);
            }
        }
        
        public static string ST_MANUFACTURER_NAME {
            get {
                return ResourceManager.GetString("ST_MANUFACTURER_NAME", resourceCulture);
            }
        }
        
        public static string ST_MASTER_KEY {
            get {
                return ResourceManager.GetString("ST_MASTER_KEY", resourceCulture);
            }
        }
        
        public static string ST_MAXIMUM_CURRENT {
            get {
                return ResourceManager.GetString("ST_MAXIMUM_CURRENT", resourceCulture);
            }
        }
        
        public static string ST_MAXIMUM_POWER_DETECTION_DELAY {
            get {
                return ResourceManager.GetString("ST_MAXIMUM_POWER_DETECTION_DELAY", resourceCulture);
            }
        }
        
        public static string ST_MAXIMUM_POWER_THRESHOLD {
            get {
                return ResourceManager.GetString("ST_MAXIMUM_POWER_THRESHOLD", resourceCulture);
            }
        }
        
        public static string ST_METER_CONSTANT_FOR_ACTIVE_ENERGY {
            get {
                return ResourceManager.GetString("ST_METER_CONSTANT_FOR_ACTIVE_ENERGY", resourceCulture);
            }
        }
        
        public static string ST_METER_CONSTANT_FOR_REACTIVE_ENERGY {
            get {
                return ResourceManager.GetString("ST_METER_CONSTANT_FOR_REACTIVE_ENERGY", resourceCulture);
            }
        }
        
        public static string ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION {
            get {
                return ResourceManager.GetString("ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION", resourceCulture);
            }
        }
        
        public static string ST_NOMINAL_CURRENT {
            get {
                return ResourceManager.GetString("ST_NOMINAL_CURRENT", resourceCulture);
            }
        }
        
        public static string ST_NOMINAL_VOLTAGE {
            get {
                return ResourceManager.GetString("ST_NOMINAL_VOLTAGE", resourceCulture);
            }
        }
        
        public static string ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM {
            get {
                return ResourceManager.GetString("ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM", resourceCulture);
            }
        }
        
        public static string ST_PARAMETERS_WRITE_PERIOD {
            get {
                return ResourceManager.GetString("ST_PARAMETERS_WRITE_PERIOD", resourceCulture);
            }
        }
        
        public static string ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL {
            get {
                return ResourceManager.GetString("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL", resourceCulture);
            }
        }
        
        public static string ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL_IntegrationTime {
            get {
                return ResourceManager.GetString("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL_IntegrationTime", resourceCulture);
            }
        }
        
        public static string ST_PQIM_MONITORING_INTERVAL_IntervalAccounting {
            get {
                return ResourceManager.GetString("ST_PQIM_MONITORING_INTERVAL_IntervalAccounting", resourceCulture);
            }
        }
        
        public static string ST_PROFILE_CONFIGURATION {
            get {
                return ResourceManager.GetString("ST_PROFILE_CONFIGURATION", resourceCulture);
            }
        }
        
        public static string ST_RELAY_BLOCKER_STATUS {
            get {
                return ResourceManager.GetString("ST_RELAY_BLOCKER_STATUS", resourceCulture);
            }
        }
        
        public static string ST_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("ST_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE {
            get {
                return ResourceManager.GetString("ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE", resourceCulture);
            }
        }
        
        public static string ST_SMPM_SPECIFICATION_VERSION {
            get {
                return ResourceManager.GetString("ST_SMPM_SPECIFICATION_VERSION", resourceCulture);
            }
        }
        
        public static string ST_SOFTWARE {
            get {
                return ResourceManager.GetString("ST_SOFTWARE", resourceCulture);
            }
        }
        
        public static string ST_SPECIAL_DAYS_TABLE {
            get {
                return ResourceManager.GetString("ST_SPECIAL_DAYS_TABLE", resourceCulture);
            }
        }
        
        public static string ST_SPODES_SPECIFICATION_VERSION {
            get {
                return ResourceManager.GetString("ST_SPODES_SPECIFICATION_VERSION", resourceCulture);
            }
        }
        
        public static string ST_TARIFF_SCHEDULE {
            get {
                return ResourceManager.GetString("ST_TARIFF_SCHEDULE", resourceCulture);
            }
        }
        
        public static string ST_THRESHOLDS {
            get {
                return ResourceManager.GetString("ST_THRESHOLDS", resourceCulture);
            }
        }
        
        public static string ST_TILT_SENSOR_ANGEL_MAX_CAPTION {
            get {
                return ResourceManager.GetString("ST_TILT_SENSOR_ANGEL_MAX_CAPTION", resourceCulture);
            }
        }
        
        public static string ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_CAPTION {
            get {
                return ResourceManager.GetString("ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string ST_WRITE_WITHOUT_BUTTON_BLOCK {
            get {
                return ResourceManager.GetString("ST_WRITE_WITHOUT_BUTTON_BLOCK", resourceCulture);
            }
        }
        
        public static string STATES_GENERAL {
            get {
                return ResourceManager.GetString("STATES_GENERAL", resourceCulture);
            }
        }
        
        public static string STATES_OTHER {
            get {
                return ResourceManager.GetString("STATES_OTHER", resourceCulture);
            }
        }
        
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        
        public static string SwitchPositionRelay_AlwaysOff {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_AlwaysOff", resourceCulture);
            }
        }
        
        public static string SwitchPositionRelay_AlwaysOn {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_AlwaysOn", resourceCulture);
            }
        }
        
        public static string SwitchPositionRelay_Auto {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_Auto", resourceCulture);
            }
        }
        
        public static string T0 {
            get {
                return ResourceManager.GetString("T0", resourceCulture);
            }
        }
        
        public static string T1 {
            get {
                return ResourceManager.GetString("T1", resourceCulture);
            }
        }
        
        public static string T2 {
            get {
                return ResourceManager.GetString("T2", resourceCulture);
            }
        }
        
        public static string T3 {
            get {
                return ResourceManager.GetString("T3", resourceCulture);
            }
        }
        
        public static string T4 {
            get {
                return ResourceManager.GetString("T4", resourceCulture);
            }
        }
        
        public static string T5 {
            get {
                return ResourceManager.GetString("T5", resourceCulture);
            }
        }
        
        public static string T6 {
            get {
                return ResourceManager.GetString("T6", resourceCulture);
            }
        }
        
        public static string T7 {
            get {
                return ResourceManager.GetString("T7", resourceCulture);
            }
        }
        
        public static string T8 {
            get {
                return ResourceManager.GetString("T8", resourceCulture);
            }
        }
        
        public static string TAG_CAT_COMMON_INDEX {
            get {
                return ResourceManager.GetString("TAG_CAT_COMMON_INDEX", resourceCulture);
            }
        }
        
        public static string TAG_CAT_PHASE {
            get {
                return ResourceManager.GetString("TAG_CAT_PHASE", resourceCulture);
            }
        }
        
        public static string TAG_CAT_TARIFF {
            get {
                return ResourceManager.GetString("TAG_CAT_TARIFF", resourceCulture);
            }
        }
        
        public static string TAG_CAT_TYPE_IDENT {
            get {
                return ResourceManager.GetString("TAG_CAT_TYPE_IDENT", resourceCulture);
            }
        }
        
        public static string TAG_CAT_TYPE_STATE {
            get {
                return ResourceManager.GetString("TAG_CAT_TYPE_STATE", resourceCulture);
            }
        }
        
        public static string TAG_CAT_VAL_GETMET {
            get {
                return ResourceManager.GetString("TAG_CAT_VAL_GETMET", resourceCulture);
            }
        }
        
        public static string TAG_CAT_VAL_STATE {
            get {
                return ResourceManager.GetString("TAG_CAT_VAL_STATE", resourceCulture);
            }
        }
        
        public static string Tariff {
            get {
                return ResourceManager.GetString("Tariff", resourceCulture);
            }
        }
        
        public static string TARIFFING_ACCORDING_SCHEDULE_TurnOff {
            get {
                return ResourceManager.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOff", resourceCulture);
            }
        }
        
        public static string TARIFFING_ACCORDING_SCHEDULE_TurnOn {
            get {
                return ResourceManager.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOn", resourceCulture);
            }
        }
        
        public static string TariffScheduleCurrentDay {
            get {
                return ResourceManager.GetString("TariffScheduleCurrentDay", resourceCulture);
            }
        }
        
        public static string TERMINAL_COVER_OPEN_SENSOR_STATE_NotOpened {
            get {
                return ResourceManager.GetString("TERMINAL_COVER_OPEN_SENSOR_STATE_NotOpened", resourceCulture);
            }
        }
        
        public static string TERMINAL_COVER_OPEN_SENSOR_STATE_Opened {
            get {
                return ResourceManager.GetString("TERMINAL_COVER_OPEN_SENSOR_STATE_Opened", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TIME_SYNCHRONIZATION_MODE_NoFreeze {
            get {
                return ResourceManager.GetString("TIME_SYNCHRONIZATION_MODE_NoFreeze", resourceCulture);
            }
        }
        
        public static string TIME_SYNCHRONIZATION_MODE_TariffFreeze {
            get {
                return ResourceManager.GetString("TIME_SYNCHRONIZATION_MODE_TariffFreeze", resourceCulture);
            }
        }
        
        public static string TIME_SYNCHRONIZATION_MODE_TimeStampFreeze {
            get {
                return ResourceManager.GetString("TIME_SYNCHRONIZATION_MODE_TimeStampFreeze", resourceCulture);
            }
        }
        
        public static string TimeDelta {
            get {
                return ResourceManager.GetString("TimeDelta", resourceCulture);
            }
        }
        
        public static string TimeLocal {
            get {
                return ResourceManager.GetString("TimeLocal", resourceCulture);
            }
        }
        
        public static string TimeUTC {
            get {
                return ResourceManager.GetString("TimeUTC", resourceCulture);
            }
        }
        
        public static string UNBALANCE_METERING_Auto {
            get {
                return ResourceManager.GetString("UNBALANCE_METERING_Auto", resourceCulture);
            }
        }
        
        public static string UNBALANCE_METERING_PhaseChannel {
            get {
                return ResourceManager.GetString("UNBALANCE_METERING_PhaseChannel", resourceCulture);
            }
        }
        
        public static string v {
            get {
                return ResourceManager.GetString("v", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string VIOLATION_COUNER_RESET_Duration {
            get {
                return ResourceManager.GetString("VIOLATION_COUNER_RESET_Duration", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_A {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_A", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_AB {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_AB", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_B {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_B", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_BC {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_BC", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_C {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_C", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_CA {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_CA", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_Name {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_Name", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_Negative {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_Negative", resourceCulture);
            }
        }
        
        public static string VOLTAGE_DEVIATION_Positive {
            get {
                return ResourceManager.GetString("VOLTAGE_DEVIATION_Positive", resourceCulture);
            }
        }
        
        public static string VoltageDeviation {
            get {
                return ResourceManager.GetString("VoltageDeviation", resourceCulture);
            }
        }
        
        public static string VS_DATAERR {
            get {
                return ResourceManager.GetString("VS_DATAERR", resourceCulture);
            }
        }
        
        public static string VS_DATANO_TIMEERR {
            get {
                return ResourceManager.GetString("VS_DATANO_TIMEERR", resourceCulture);
            }
        }
        
        public static string VS_DATANO_TIMEOK {
            get {
                return ResourceManager.GetString("VS_DATANO_TIMEOK", resourceCulture);
            }
        }
        
        public static string VS_DATAOK_TIMEERR {
            get {
                return ResourceManager.GetString("VS_DATAOK_TIMEERR", resourceCulture);
            }
        }
        
        public static string VS_DATAOK_TIMEOK {
            get {
                return ResourceManager.GetString("VS_DATAOK_TIMEOK", resourceCulture);
            }
        }
        
        public static string VS_DATAWAIT {
            get {
                return ResourceManager.GetString("VS_DATAWAIT", resourceCulture);
            }
        }
        
        public static string WARN_CANT_APPLY_PARAMTER_VALUE {
            get {
                return ResourceManager.GetString("WARN_CANT_APPLY_PARAMTER_VALUE", resourceCulture);
            }
        }
        
        public static string Write {
            get {
                return ResourceManager.GetString("Write", resourceCulture);
            }
        }
    }
}
