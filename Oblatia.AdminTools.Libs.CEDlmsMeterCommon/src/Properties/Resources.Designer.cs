namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {
        
        public static string AT_LIB_NODE_STATE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_STATE_CURRENT {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE_CURRENT", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_STATE_GENERAL {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE_GENERAL", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_STATE_OTHER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_STATE_OTHER", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TARIFF_PROGRAMM {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TARIFF_PROGRAMM", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TARIFF_SCHEDULER {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TARIFF_SCHEDULER", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TELEMETRY {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TELEMETRY", resourceCulture);
            }
        }
        
        public static string AT_LIB_NODE_TIME {
            get {
                return ResourceManager.GetString("AT_LIB_NODE_TIME", resourceCulture);
            }
        }
        
        public static string AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE {
            get {
                return ResourceManager.GetString("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE", resourceCulture);
            }
        }
        
        public static string AT_LIB_NOTE_TARIFICATION {
            get {
                return ResourceManager.GetString("AT_LIB_NOTE_TARIFICATION", resourceCulture);
            }
        }
        
        public static string AT_LITHIUM_BATTERY_STATUS_CAPTION {
            get {
                return ResourceManager.GetString("AT_LITHIUM_BATTERY_STATUS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LITHIUM_BATTERY_VOLTAGE_CAPTION {
            get {
                return ResourceManager.GetString("AT_LITHIUM_BATTERY_VOLTAGE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_LOADRELAY_AUTO_REACTIVATION {
            get {
                return ResourceManager.GetString("AT_LOADRELAY_AUTO_REACTIVATION", resourceCulture);
            }
        }
        
        public static string AT_LOADRELAY_AUTO_REACTIVATION_Limited {
            get {
                return ResourceManager.GetString("AT_LOADRELAY_AUTO_REACTIVATION_Limited", resourceCulture);
            }
        }
        
        public static string AT_LOADRELAY_AUTO_REACTIVATION_Value {
            get {
                return ResourceManager.GetString("AT_LOADRELAY_AUTO_REACTIVATION_Value", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_EXPOSURE_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_EXPOSURE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_OPEN_SENSOR_CURRENT_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_OPEN_SENSOR_CURRENT_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_OPEN_TOTAL_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_OPEN_TOTAL_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_OPENING_COUNTER_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_OPENING_COUNTER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_OPENING_LAST_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_OPENING_LAST_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAGNETIC_FIELD_OPENING_LAST_DURATION_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAGNETIC_FIELD_OPENING_LAST_DURATION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MANUFACTURER_NAME_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_MANUFACTURER_NAME_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MASTER_METER_CAPTION {
            get {
                return ResourceManager.GetString("AT_MASTER_METER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAXIMUM_CURRENT_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAXIMUM_CURRENT_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_MAXIMUM_POWER_INTEGRATION_PERIOD_CAPTION {
            get {
                return ResourceManager.GetString("AT_MAXIMUM_POWER_INTEGRATION_PERIOD_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NETWORK_QUALITY_STATUS_CAPTION {
            get {
                return ResourceManager.GetString("AT_NETWORK_QUALITY_STATUS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY_CAPTION {
            get {
                return ResourceManager.GetString("AT_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NOMINAL_CURRENT_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_NOMINAL_CURRENT_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NOMINAL_FREQUENCY_CAPTION {
            get {
                return ResourceManager.GetString("AT_NOMINAL_FREQUENCY_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NOMINAL_VOLTAGE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_NOMINAL_VOLTAGE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PASSWORDS_PAGE_GROUP_CONFIGURATOR_SECURITY {
            get {
                return ResourceManager.GetString("AT_PASSWORDS_PAGE_GROUP_CONFIGURATOR_SECURITY", resourceCulture);
            }
        }
        
        public static string AT_PASSWORDS_PAGE_GROUP_INDICATOR_PASSWORDS {
            get {
                return ResourceManager.GetString("AT_PASSWORDS_PAGE_GROUP_INDICATOR_PASSWORDS", resourceCulture);
            }
        }
        
        public static string AT_PASSWORDS_PAGE_GROUP_PASSWORDS {
            get {
                return ResourceManager.GetString("AT_PASSWORDS_PAGE_GROUP_PASSWORDS", resourceCulture);
            }
        }
        
        public static string AT_POWER_LIMIT_FILTERING_TIME_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_POWER_LIMIT_FILTERING_TIME_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_POWER_LIMIT_SOURCE_CAPTION {
            get {
                return ResourceManager.GetString("AT_POWER_LIMIT_SOURCE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_POWER_LIMIT_SOURCE_CAPTION1 {
            get {
                return ResourceManager.GetString("AT_POWER_LIMIT_SOURCE_CAPTION1", resourceCulture);
            }
        }
        
        public static string AT_POWER_LINE_RESISTANCE_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_POWER_LINE_RESISTANCE_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_CONTROL {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_CONTROL", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_CONTROL_Control {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_CONTROL_Control", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_CONTROL_Value {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_CONTROL_Value", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_FREQUENCY_DEVIATION_THRESHOLD {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_FREQUENCY_DEVIATION_THRESHOLD", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_NETWORK_FREQUENCY_CONTROL {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_NETWORK_FREQUENCY_CONTROL", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_VOLTAGE_DIP {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_VOLTAGE_DIP", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_VOLTAGE_INTERRUPTION {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_VOLTAGE_INTERRUPTION", resourceCulture);
            }
        }
        
        public static string AT_POWER_QUALITY_VOLTAGE_OVERVOLTAGE {
            get {
                return ResourceManager.GetString("AT_POWER_QUALITY_VOLTAGE_OVERVOLTAGE", resourceCulture);
            }
        }
        
        public static string AT_PROFILE_CONFIG_INTERVAL_CAPTION {
            get {
                return ResourceManager.GetString("AT_PROFILE_CONFIG_INTERVAL_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PROFILE_CONFIGURATION_GROUP {
            get {
                return ResourceManager.GetString("AT_PROFILE_CONFIGURATION_GROUP", resourceCulture);
            }
        }
        
        public static string AT_PROTOCOL_Auto {
            get {
                return ResourceManager.GetString("AT_PROTOCOL_Auto", resourceCulture);
            }
        }
        
        public static string AT_PROTOCOL_DlmsSpodes {
            get {
                return ResourceManager.GetString("AT_PROTOCOL_DlmsSpodes", resourceCulture);
            }
        }
        
        public static string AT_PUSH_CLIENT_NAME_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_CLIENT_NAME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_DELIVERY_METHOD_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_DELIVERY_METHOD_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_OUTPUT_MESSAGE_REASON_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_OUTPUT_MESSAGE_REASON_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_OUTPUT_MESSAGES_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_OUTPUT_MESSAGES_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_REPETITION_DELAY_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_REPETITION_DELAY_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_REPETITION_DELAY_EXPONENTA_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_REPETITION_DELAY_EXPONENTA_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_REPETITION_DELAY_MAX_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_REPETITION_DELAY_MAX_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_REPETITION_DELAY_MIN_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_REPETITION_DELAY_MIN_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION {
            get {
                return ResourceManager.GetString("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_REACTIVE_POWER_FACTOR {
            get {
                return ResourceManager.GetString("AT_REACTIVE_POWER_FACTOR", resourceCulture);
            }
        }
        
        public static string AT_REACTIVE_POWER_FACTOR_AVG_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_REACTIVE_POWER_FACTOR_AVG_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_REACTIVE_POWER_FACTOR_FILTRATION_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_REACTIVE_POWER_FACTOR_FILTRATION_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_REACTIVE_POWER_FACTOR_MAX_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_REACTIVE_POWER_FACTOR_MAX_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_REACTIVE_POWER_FACTOR_THRESHOLD_CAPTION {
            get {
                return ResourceManager.GetString("AT_REACTIVE_POWER_FACTOR_THRESHOLD_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SELF_DIAGNOSTIC_LOG {
            get {
                return ResourceManager.GetString("AT_SELF_DIAGNOSTIC_LOG", resourceCulture);
            }
        }
        
        public static string AT_SELF_DIAGNOSTIC_LOG_FIXATION {
            get {
                return ResourceManager.GetString("AT_SELF_DIAGNOSTIC_LOG_FIXATION", resourceCulture);
            }
        }
        
        public static string AT_SERIAL_NUMBER_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_SERIAL_NUMBER_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SETTING_UP_TIME_SYNCHRONIZATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SETTING_UP_TIME_SYNCHRONIZATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY_OPERATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY_OPERATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY_OPERATION_MODE_TELEMETRY_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY_OPERATION_MODE_TELEMETRY_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY1_OPERATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY1_OPERATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY2_OPERATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY2_OPERATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY3_OPERATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY3_OPERATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SIGNALRELAY4_OPERATION_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SIGNALRELAY4_OPERATION_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SMPM_SPECIFICATION_VERSION_CAPTION {
            get {
                return ResourceManager.GetString("AT_SMPM_SPECIFICATION_VERSION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SPODES_EVENT_CONTROL_MODE_CAPTION {
            get {
                return ResourceManager.GetString("AT_SPODES_EVENT_CONTROL_MODE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_SPODES_SPECIFICATION_VERSION_CAPTION {
            get {
                return ResourceManager.GetString("AT_SPODES_SPECIFICATION_VERSION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_CURRENT_TARIFF_T1_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_CURRENT_TARIFF_T1_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_CURRENT_TARIFF_T2_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_CURRENT_TARIFF_T2_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_CURRENT_TARIFF_T3_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_CURRENT_TARIFF_T3_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_CURRENT_TARIFF_T4_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_CURRENT_TARIFF_T4_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_DATE_TIME_CURRENT_STATUS_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_DATE_TIME_CURRENT_STATUS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_DATE_TIME_SOURCE_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_DATE_TIME_SOURCE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_DEVICE_TURN_OFF_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_DEVICE_TURN_OFF_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_DEVICE_TURN_ON_DATE_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_DEVICE_TURN_ON_DATE_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_INITIATIVE_OUPUT {
            get {
                return ResourceManager.GetString("AT_STATE_INITIATIVE_OUPUT", resourceCulture);
            }
        }
        
        public static string AT_STATE_LOCATION_ALTIDUTE_CONTROL_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_LOCATION_ALTIDUTE_CONTROL_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_LOCATION_CONTROL_QUALITY_INDICATOR_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_LOCATION_CONTROL_QUALITY_INDICATOR_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_LOCATION_CONTROL_SOURCE_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_LOCATION_CONTROL_SOURCE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_LOCATION_TIME_UTC_CONTROL_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_LOCATION_TIME_UTC_CONTROL_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_OPERATION_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_OPERATION_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_OUPUT_CURRENT_STATUS_CAPTION {
            get {
                return ResourceManager.GetString("AT_STATE_OUPUT_CURRENT_STATUS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_STATE_PHASE_SEQUENCE_CONTROL {
            get {
                return ResourceManager.GetString("AT_STATE_PHASE_SEQUENCE_CONTROL", resourceCulture);
            }
        }
        
        public static string AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TARIFF_GENERAL {
            get {
                return ResourceManager.GetString("AT_TARIFF_GENERAL", resourceCulture);
            }
        }
        
        public static string AT_TARIFFING_ACCORDING_SCHEDULE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TARIFFING_ACCORDING_SCHEDULE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TARIFFING_HOURS {
            get {
                return ResourceManager.GetString("AT_TARIFFING_HOURS", resourceCulture);
            }
        }
        
        public static string AT_TEMPERATURE_CONTROL {
            get {
                return ResourceManager.GetString("AT_TEMPERATURE_CONTROL", resourceCulture);
            }
        }
        
        public static string AT_TEMPERATURE_INTO_ENCLOSURE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TEMPERATURE_INTO_ENCLOSURE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TEMPERATURE_LIMIT_AVERAGING_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_TEMPERATURE_LIMIT_AVERAGING_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TEMPERATURE_LIMIT_LOWER_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_TEMPERATURE_LIMIT_LOWER_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TEMPERATURE_LIMIT_UPPER_PARAMETER_CAPTION {
            get {
                return ResourceManager.GetString("AT_TEMPERATURE_LIMIT_UPPER_PARAMETER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPEN_SENSOR_CURRENT_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPEN_SENSOR_CURRENT_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPEN_TOTAL_TIME_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPEN_TOTAL_TIME_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPENING_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPENING_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPENING_COUNTER_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPENING_COUNTER_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPENING_LAST_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPENING_LAST_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_OPENING_LAST_DURATION_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_OPENING_LAST_DURATION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINAL_COVER_SEAL_OPENING_DATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINAL_COVER_SEAL_OPENING_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TIME_SYNCHRONIZATION_BY_GPS_CAPTION {
            get {
                return ResourceManager.GetString("AT_TIME_SYNCHRONIZATION_BY_GPS_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TIME_SYNCHRONIZATION_CAPTION {
            get {
                return ResourceManager.GetString("AT_TIME_SYNCHRONIZATION_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TIME_TIMEZONE {
            get {
                return ResourceManager.GetString("AT_TIME_TIMEZONE", resourceCulture);
            }
        }
        
        public static string AT_TIME_TIMEZONE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TIME_TIMEZONE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_TIME_TIMEZONE_CHANGE_LOCALE_CAPTION {
            get {
                return ResourceManager.GetString("AT_TIME_TIMEZONE_CHANGE_LOCALE_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_UNBALANCE_METERING_CAPTION {
            get {
                return ResourceManager.GetString("AT_UNBALANCE_METERING_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_VOLTAGE_LIMIT_CAPTION {
            get {
                return ResourceManager.GetString("AT_VOLTAGE_LIMIT_CAPTION", resourceCulture);
            }
        }
        
        public static string AT_VOLTAGE_THRESHOLD_FOR_DETECTING_ABSENCE_CAPTION {
            get {
                return ResourceManager.GetString("AT_VOLTAGE_THRESHOLD_FOR_DETECTING_ABSENCE_CAPTION", resourceCulture);
            }
        }
        
        public static string ATTR_ACT_INSTALL_NUMBER {
            get {
                return ResourceManager.GetString("ATTR_ACT_INSTALL_NUMBER", resourceCulture);
            }
        }
        
        public static string ATTR_ADDRESS {
            get {
                return ResourceManager.GetString("ATTR_ADDRESS", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_ATID {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_ATID", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_CONNECTION_STATUS {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_CONNECTION_STATUS", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_DIRECT_ACCESS_PORT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_DIRECT_ACCESS_PORT", resourceCulture);
            }
        }
    }
}
