namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties
{
    public partial class Resources
    {
        public static string QUALITY_INDICATOR_FixedRtk{
            get {
                return ResourceManager.GetString("QUALITY_INDICATOR_FixedRtk", resourceCulture);
            }
        }

        public static string QUALITY_INDICATOR_Invalid{
            get {
                return ResourceManager.GetString("QUALITY_INDICATOR_Invalid", resourceCulture);
            }
        }

        public static string QUALITY_INDICATOR_Pps{
            get {
                return ResourceManager.GetString("QUALITY_INDICATOR_Pps", resourceCulture);
            }
        }

        public static string ReactivePowerFactor{
            get {
                return ResourceManager.GetString("ReactivePowerFactor", resourceCulture);
            }
        }

        public static string Read{
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }

        public static string Relay{
            get {
                return ResourceManager.GetString("Relay", resourceCulture);
            }
        }

        public static string RELAY_COMMAND_TYPE{
            get {
                return ResourceManager.GetString("RELAY_COMMAND_TYPE", resourceCulture);
            }
        }

        public static string RELAY_DIRECT_CONTROL{
            get {
                return ResourceManager.GetString("RELAY_DIRECT_CONTROL", resourceCulture);
            }
        }

        public static string RELAY_DIRECT_CONTROL_LOAD{
            get {
                return ResourceManager.GetString("RELAY_DIRECT_CONTROL_LOAD", resourceCulture);
            }
        }

        public static string RELAY_DIRECT_CONTROL_SIGNAL_1{
            get {
                return ResourceManager.GetString("RELAY_DIRECT_CONTROL_SIGNAL_1", resourceCulture);
            }
        }

        public static string RELAY_DIRECT_CONTROL_SIGNAL_2{
            get {
                return ResourceManager.GetString("RELAY_DIRECT_CONTROL_SIGNAL_2", resourceCulture);
            }
        }

        public static string RELAY_DIRECT_CONTROL_SIGNAL_3{
            get {
                return ResourceManager.GetString("RELAY_DIRECT_CONTROL_SIGNAL_3", resourceCulture);
            }
        }

        public static string RELAY_LOAD_CURRENT_STATE{
            get {
                return ResourceManager.GetString("RELAY_LOAD_CURRENT_STATE", resourceCulture);
            }
        }

        public static string RELAY_OPERATION_MODE{
            get {
                return ResourceManager.GetString("RELAY_OPERATION_MODE", resourceCulture);
            }
        }

        public static string RELAY_OPERATION_TELEMETRY_TYPE{
            get {
                return ResourceManager.GetString("RELAY_OPERATION_TELEMETRY_TYPE", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_CloseContacts{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_CloseContacts", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_OpenContacts{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_OpenContacts", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_TurnOff{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_TurnOff", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_TurnOffByEvents{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_TurnOffByEvents", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_TurnOn{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_TurnOn", resourceCulture);
            }
        }

        public static string RELAY_REMOTE_TurnOnByEvents{
            get {
                return ResourceManager.GetString("RELAY_REMOTE_TurnOnByEvents", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ActiveConsumption{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ActiveConsumption", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ActiveGeneration{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ActiveGeneration", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ByEvents{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ByEvents", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ClockQuartzFrequency{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ClockQuartzFrequency", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_DiscreteOutput{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_DiscreteOutput", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_MainQuartzFrequency{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_MainQuartzFrequency", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_None{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_None", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ReactiveConsumption{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ReactiveConsumption", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ReactiveGeneration{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ReactiveGeneration", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_ReactiveTotal{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_ReactiveTotal", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_Telemetry{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_Telemetry", resourceCulture);
            }
        }

        public static string RELAY_SIGNAL_MODE_TotalActive{
            get {
                return ResourceManager.GetString("RELAY_SIGNAL_MODE_TotalActive", resourceCulture);
            }
        }

        public static string RELAY_TYPE{
            get {
                return ResourceManager.GetString("RELAY_TYPE", resourceCulture);
            }
        }

        public static string RelaySignalContactState_Connected{
            get {
                return ResourceManager.GetString("RelaySignalContactState_Connected", resourceCulture);
            }
        }

        public static string RelaySignalContactState_Disconnected{
            get {
                return ResourceManager.GetString("RelaySignalContactState_Disconnected", resourceCulture);
            }
        }

        public static string RT_ELECTRICITY{
            get {
                return ResourceManager.GetString("RT_ELECTRICITY", resourceCulture);
            }
        }

        public static string RT_GAS{
            get {
                return ResourceManager.GetString("RT_GAS", resourceCulture);
            }
        }

        public static string RT_WATER{
            get {
                return ResourceManager.GetString("RT_WATER", resourceCulture);
            }
        }

        public static string SEA_ARCHIVE_ID{
            get {
                return ResourceManager.GetString("SEA_ARCHIVE_ID", resourceCulture);
            }
        }

        public static string SEA_ARCHIVE_NAME{
            get {
                return ResourceManager.GetString("SEA_ARCHIVE_NAME", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_AMR_ATID{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_AMR_ATID", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_AMR_NAME{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_AMR_NAME", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_AMR_NEW_VAL{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_AMR_NEW_VAL", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_AMR_OLD_VAL{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_AMR_OLD_VAL", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_AMR_IPADDRESS{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_AMR_IPADDRESS", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_DIRECT_ACCESS_PORT{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_DIRECT_ACCESS_PORT", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_DIS_REASON{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_DIS_REASON", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_IP_ADDRESS{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_IP_ADDRESS", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_SERIAL_NUMBER{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_SERIAL_NUMBER", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_DEVICE_SYSTEM_ADDRESS{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_DEVICE_SYSTEM_ADDRESS", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_ERROR_DESCRIPTION{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_ERROR_DESCRIPTION", resourceCulture);
            }
        }

        public static string SEA_DALNOVO_ERROR_TYPE{
            get {
                return ResourceManager.GetString("SEA_DALNOVO_ERROR_TYPE", resourceCulture);
            }
        }

        public static string SEA_DEVICE_GROUP_NAME{
            get {
                return ResourceManager.GetString("SEA_DEVICE_GROUP_NAME", resourceCulture);
            }
        }

        public static string SEA_DEVICE_SN{
            get {
                return ResourceManager.GetString("SEA_DEVICE_SN", resourceCulture);
            }
        }

        public static string SEA_INTEGRATION_API_NAME{
            get {
                return ResourceManager.GetString("SEA_INTEGRATION_API_NAME", resourceCulture);
            }
        }

        public static string SEA_PARAM_NAME{
            get {
                return ResourceManager.GetString("SEA_PARAM_NAME", resourceCulture);
            }
        }

        public static string SELF_DIAGNOSTIC_LOG_FIXATION_EveryDay{
            get {
                return ResourceManager.GetString("SELF_DIAGNOSTIC_LOG_FIXATION_EveryDay", resourceCulture);
            }
        }

        public static string SELF_DIAGNOSTIC_LOG_FIXATION_IfProblemsExists{
            get {
                return ResourceManager.GetString("SELF_DIAGNOSTIC_LOG_FIXATION_IfProblemsExists", resourceCulture);
            }
        }

        public static string SerialNumber{
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }

        public static string SET_ARCHIVE_CLEAR{
            get {
                return ResourceManager.GetString("SET_ARCHIVE_CLEAR", resourceCulture);
            }
        }

        public static string SET_DALNOVO_AMR_USER_ADDED{
            get {
                return ResourceManager.GetString("SET_DALNOVO_AMR_USER_ADDED", resourceCulture);
            }
        }

        public static string SET_DALNOVO_AMR_USER_UPDATE_NAME{
            get {
                return ResourceManager.GetString("SET_DALNOVO_AMR_USER_UPDATE_NAME", resourceCulture);
            }
        }

        public static string SET_DALNOVO_AMR_USER_UPDATE_PASSWORD{
            get {
                return ResourceManager.GetString("SET_DALNOVO_AMR_USER_UPDATE_PASSWORD", resourceCulture);
            }
        }

        public static string SET_DALNOVO_DEVICE_ACCESS_FINISH{
            get {
                return ResourceManager.GetString("SET_DALNOVO_DEVICE_ACCESS_FINISH", resourceCulture);
            }
        }

        public static string SET_DALNOVO_DEVICE_ACCESS_START{
            get {
                return ResourceManager.GetString("SET_DALNOVO_DEVICE_ACCESS_START", resourceCulture);
            }
        }

        public static string SET_DALNOVO_DEVICE_CONNECTED{
            get {
                return ResourceManager.GetString("SET_DALNOVO_DEVICE_CONNECTED", resourceCulture);
            }
        }

        public static string SET_DALNOVO_DEVICE_DISCONNECTED{
            get {
                return ResourceManager.GetString("SET_DALNOVO_DEVICE_DISCONNECTED", resourceCulture);
            }
        }

        public static string SET_DALNOVO_ERROR{
            get {
                return ResourceManager.GetString("SET_DALNOVO_ERROR", resourceCulture);
            }
        }

        public static string SET_DEVICE_ADD{
            get {
                return ResourceManager.GetString("SET_DEVICE_ADD", resourceCulture);
            }
        }

        public static string SET_DEVICE_GROUP_ADD{
            get {
                return ResourceManager.GetString("SET_DEVICE_GROUP_ADD", resourceCulture);
            }
        }

        public static string SET_DEVICE_GROUP_REMOVE{
            get {
                return ResourceManager.GetString("SET_DEVICE_GROUP_REMOVE", resourceCulture);
            }
        }

        public static string SET_DEVICE_GROUP_UPDATE{
            get {
                return ResourceManager.GetString("SET_DEVICE_GROUP_UPDATE", resourceCulture);
            }
        }

        public static string SET_DEVICE_REMOVE{
            get {
                return ResourceManager.GetString("SET_DEVICE_REMOVE", resourceCulture);
            }
        }

        public static string SET_DEVICE_UPDATE{
            get {
                return ResourceManager.GetString("SET_DEVICE_UPDATE", resourceCulture);
            }
        }

        public static string SET_EVENT_ARCHIVE_ADD{
            get {
                return ResourceManager.GetString("SET_EVENT_ARCHIVE_ADD", resourceCulture);
            }
        }

        public static string SET_EVENT_ARCHIVE_REMOVE{
            get {
                return ResourceManager.GetString("SET_EVENT_ARCHIVE_REMOVE", resourceCulture);
            }
        }

        public static string SET_EVENT_ARCHIVE_UPDATE{
            get {
                return ResourceManager.GetString("SET_EVENT_ARCHIVE_UPDATE", resourceCulture);
            }
        }

        public static string SET_INTEGRATION_API{
            get {
                return ResourceManager.GetString("SET_INTEGRATION_API", resourceCulture);
            }
        }

        public static string SET_LOG_CLEAR{
            get {
                return ResourceManager.GetString("SET_LOG_CLEAR", resourceCulture);
            }
        }

        public static string SET_MEASUREMENT_ARCHIVE_ADD{
            get {
                return ResourceManager.GetString("SET_MEASUREMENT_ARCHIVE_ADD", resourceCulture);
            }
        }

        public static string SET_MEASUREMENT_ARCHIVE_REMOVE{
            get {
                return ResourceManager.GetString("SET_MEASUREMENT_ARCHIVE_REMOVE", resourceCulture);
            }
        }

        public static string SET_MEASUREMENT_ARCHIVE_UPDATE{
            get {
                return ResourceManager.GetString("SET_MEASUREMENT_ARCHIVE_UPDATE", resourceCulture);
            }
        }

        public static string SET_PARAM_CHANGES{
            get {
                return ResourceManager.GetString("SET_PARAM_CHANGES", resourceCulture);
            }
        }

        public static string SET_STATE_ARCHIVE_ADD{
            get {
                return ResourceManager.GetString("SET_STATE_ARCHIVE_ADD", resourceCulture);
            }
        }

        public static string SET_STATE_ARCHIVE_REMOVE{
            get {
                return ResourceManager.GetString("SET_STATE_ARCHIVE_REMOVE", resourceCulture);
            }
        }

        public static string SET_STATE_ARCHIVE_UPDATE{
            get {
                return ResourceManager.GetString("SET_STATE_ARCHIVE_UPDATE", resourceCulture);
            }
        }

        public static string SI_U_DECI{
            get {
                return ResourceManager.GetString("SI_U_DECI", resourceCulture);
            }
        }

        public static string SI_U_EMP{
            get {
                return ResourceManager.GetString("SI_U_EMP", resourceCulture);
            }
        }

        public static string SI_U_GIGA{
            get {
                return ResourceManager.GetString("SI_U_GIGA", resourceCulture);
            }
        }

        public static string SI_U_KILO{
            get {
                return ResourceManager.GetString("SI_U_KILO", resourceCulture);
            }
        }

        public static string SI_U_MEGA{
            get {
                return ResourceManager.GetString("SI_U_MEGA", resourceCulture);
            }
        }

        public static string SI_U_MICRO{
            get {
                return ResourceManager.GetString("SI_U_MICRO", resourceCulture);
            }
        }

        public static string SI_U_MILI{
            get {
                return ResourceManager.GetString("SI_U_MILI", resourceCulture);
            }
        }

        public static string SignalRelay1{
            get {
                return ResourceManager.GetString("SignalRelay1", resourceCulture);
            }
        }

        public static string SIGNALRELAY1_CURRENT_STATE{
            get {
                return ResourceManager.GetString("SIGNALRELAY1_CURRENT_STATE", resourceCulture);
            }
        }

        public static string SignalRelay2{
            get {
                return ResourceManager.GetString("SignalRelay2", resourceCulture);
            }
        }

        public static string SIGNALRELAY2_CURRENT_STATE{
            get {
                return ResourceManager.GetString("SIGNALRELAY2_CURRENT_STATE", resourceCulture);
            }
        }

        public static string SignalRelay3{
            get {
                return ResourceManager.GetString("SignalRelay3", resourceCulture);
            }
        }

        public static string SIGNALRELAY3_CURRENT_STATE{
            get {
                return ResourceManager.GetString("SIGNALRELAY3_CURRENT_STATE", resourceCulture);
            }
        }

        public static string SIGNALRELAY4_CURRENT_STATE{
            get {
                return ResourceManager.GetString("SIGNALRELAY4_CURRENT_STATE", resourceCulture);
            }
        }

        public static string SMPM_RESEND_COUNT{
            get {
                return ResourceManager.GetString("SMPM_RESEND_COUNT", resourceCulture);
            }
        }

        public static string SMPM_WAIT_TIME{
            get {
                return ResourceManager.GetString("SMPM_WAIT_TIME", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Add{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Add", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Day{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Day", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_DaylyProfile{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_DaylyProfile", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Delete{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Delete", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Month{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Month", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Year{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Year", resourceCulture);
            }
        }

        public static string SPECIAL_DAYS_Yearly{
            get {
                return ResourceManager.GetString("SPECIAL_DAYS_Yearly", resourceCulture);
            }
        }

        public static string SpecialDaysList{
            get {
                return ResourceManager.GetString("SpecialDaysList", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_0{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_0", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_1{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_1", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_129{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_129", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_130{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_130", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_131{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_131", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_132{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_132", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_133{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_133", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_134{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_134", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_2{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_2", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_3{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_3", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_4{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_4", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_5{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_5", resourceCulture);
            }
        }

        public static string SPODES_EVENT_CONTROL_MODE_6{
            get {
                return ResourceManager.GetString("SPODES_EVENT_CONTROL_MODE_6", resourceCulture);
            }
        }

        public static string SSEA_IPADDRESS{
            get {
                return ResourceManager.GetString("SSEA_IPADDRESS", resourceCulture);
            }
        }

        public static string SSEA_PROP_NEW{
            get {
                return ResourceManager.GetString("SSEA_PROP_NEW", resourceCulture);
            }
        }

        public static string SSEA_PROP_OLD{
            get {
                return ResourceManager.GetString("SSEA_PROP_OLD", resourceCulture);
            }
        }

        public static string SSEA_ROLE_NAME{
            get {
                return ResourceManager.GetString("SSEA_ROLE_NAME", resourceCulture);
            }
        }

        public static string SSEA_USER_EMAIL{
            get {
                return ResourceManager.GetString("SSEA_USER_EMAIL", resourceCulture);
            }
        }

        public static string SSEA_USERNAME{
            get {
                return ResourceManager.GetString("SSEA_USERNAME", resourceCulture);
            }
        }

        public static string SSET_CONFIGURATION_CHANGE{
            get {
                return ResourceManager.GetString("SSET_CONFIGURATION_CHANGE", resourceCulture);
            }
        }

        public static string SSET_LOGIN{
            get {
                return ResourceManager.GetString("SSET_LOGIN", resourceCulture);
            }
        }

        public static string SSET_LOGIN_FAIL{
            get {
                return ResourceManager.GetString("SSET_LOGIN_FAIL", resourceCulture);
            }
        }

        public static string SSET_LOGOUT{
            get {
                return ResourceManager.GetString("SSET_LOGOUT", resourceCulture);
            }
        }

        public static string SSET_PASSWORD_CHANGE{
            get {
                return ResourceManager.GetString("SSET_PASSWORD_CHANGE", resourceCulture);
            }
        }

        public static string SSET_ROLE_ADD{
            get {
                return ResourceManager.GetString("SSET_ROLE_ADD", resourceCulture);
            }
        }

        public static string SSET_ROLE_REMOVE{
            get {
                return ResourceManager.GetString("SSET_ROLE_REMOVE", resourceCulture);
            }
        }

        public static string SSET_ROLE_UPDATE{
            get {
                return ResourceManager.GetString("SSET_ROLE_UPDATE", resourceCulture);
            }
        }

        public static string SSET_USER_ADD{
            get {
                return ResourceManager.GetString("SSET_USER_ADD", resourceCulture);
            }
        }

        public static string SSET_USER_REMOVE{
            get {
                return ResourceManager.GetString("SSET_USER_REMOVE", resourceCulture);
            }
        }

        public static string SSET_USER_UPDATE{
            get {
                return ResourceManager.GetString("SSET_USER_UPDATE", resourceCulture);
            }
        }

        public static string SSET_USER_UPDATE_EMAIL{
            get {
                return ResourceManager.GetString("SSET_USER_UPDATE_EMAIL", resourceCulture);
            }
        }

        public static string SSET_USER_UPDATE_ENABLED{
            get {
                return ResourceManager.GetString("SSET_USER_UPDATE_ENABLED", resourceCulture);
            }
        }

        public static string SSET_USER_UPDATE_NAME{
            get {
                return ResourceManager.GetString("SSET_USER_UPDATE_NAME", resourceCulture);
            }
        }

        public static string SSET_USER_UPDATE_ROLE{
            get {
                return ResourceManager.GetString("SSET_USER_UPDATE_ROLE", resourceCulture);
            }
        }

        public static string ST_ACCESS_PASSWORD_LEVEL_READER{
            get {
                return ResourceManager.GetString("ST_ACCESS_PASSWORD_LEVEL_READER", resourceCulture);
            }
        }

        public static string ST_ACTIVE_ALARMS{
            get {
                return ResourceManager.GetString("ST_ACTIVE_ALARMS", resourceCulture);
            }
        }

        public static string ST_ALARM_REGISTER{
            get {
                return ResourceManager.GetString("ST_ALARM_REGISTER", resourceCulture);
            }
        }

        public static string ST_ARCHIVE_VIEWING_DEPTH{
            get {
                return ResourceManager.GetString("ST_ARCHIVE_VIEWING_DEPTH", resourceCulture);
            }
        }

        public static string ST_AUTHENTICATION_KEY{
            get {
                return ResourceManager.GetString("ST_AUTHENTICATION_KEY", resourceCulture);
            }
        }

        public static string ST_BILLING_PERIOD_END_TIME{
            get {
                return ResourceManager.GetString("ST_BILLING_PERIOD_END_TIME", resourceCulture);
            }
        }

        public static string ST_CONFIGURATOR_SECURITY_LEVEL{
            get {
                return ResourceManager.GetString("ST_CONFIGURATOR_SECURITY_LEVEL", resourceCulture);
            }
        }

        public static string ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND{
            get {
                return ResourceManager.GetString("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND", resourceCulture);
            }
        }

        public static string ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND_GROUP_CAPTION{
            get {
                return ResourceManager.GetString("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND_GROUP_CAPTION", resourceCulture);
            }
        }

        public static string ST_DEVICE_MANUFACTURE_DATE{
            get {
                return ResourceManager.GetString("ST_DEVICE_MANUFACTURE_DATE", resourceCulture);
            }
        }

        public static string ST_DEVICE_MODEL{
            get {
                return ResourceManager.GetString("ST_DEVICE_MODEL", resourceCulture);
            }
        }

        public static string ST_DEVICE_POINT_DATA{
            get {
                return ResourceManager.GetString("ST_DEVICE_POINT_DATA", resourceCulture);
            }
        }

        public static string ST_DEVICE_TIME{
            get {
                return ResourceManager.GetString("ST_DEVICE_TIME", resourceCulture);
            }
        }

        public static string ST_DEVICE_TIME_OFFSET{
            get {
                return ResourceManager.GetString("ST_DEVICE_TIME_OFFSET", resourceCulture);
            }
        }

        public static string ST_DEVICE_TYPE_CAPTION{
            get {
                return ResourceManager.GetString("ST_DEVICE_TYPE_CAPTION", resourceCulture);
            }
        }

        public static string ST_DIO_LOADRELAY1{
            get {
                return ResourceManager.GetString("ST_DIO_LOADRELAY1", resourceCulture);
            }
        }

        public static string ST_DIO_LOADRELAY1_CONTROLSTATE{
            get {
                return ResourceManager.GetString("ST_DIO_LOADRELAY1_CONTROLSTATE", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY1{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY1", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY1_CONTROLSTATE{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY1_CONTROLSTATE", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY2{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY2", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY2_CONTROLSTATE{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY2_CONTROLSTATE", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY3{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY3", resourceCulture);
            }
        }

        public static string ST_DIO_SIGNALRELAY3_CONTROLSTATE{
            get {
                return ResourceManager.GetString("ST_DIO_SIGNALRELAY3_CONTROLSTATE", resourceCulture);
            }
        }

        public static string ST_DIRECT_CHANNEL_OPENING{
            get {
                return ResourceManager.GetString("ST_DIRECT_CHANNEL_OPENING", resourceCulture);
            }
        }

        public static string ST_ENCRYPTION_KEY{
            get {
                return ResourceManager.GetString("ST_ENCRYPTION_KEY", resourceCulture);
            }
        }

        public static string ST_ENERGY_SETTINGS__DIRECTIONS_NUMBER{
            get {
                return ResourceManager.GetString("ST_ENERGY_SETTINGS__DIRECTIONS_NUMBER", resourceCulture);
            }
        }

        public static string ST_ENERGY_SETTINGS__TRANSFORMATION_COEFFICIENTS{
            get {
                return ResourceManager.GetString("ST_ENERGY_SETTINGS__TRANSFORMATION_COEFFICIENTS", resourceCulture);
            }
        }

        public static string ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER{
            get {
                return ResourceManager.GetString("ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER", resourceCulture);
            }
        }

        public static string ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS{
            get {
                return ResourceManager.GetString("ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS", resourceCulture);
            }
        }

        public static string ST_FIRMWARE{
            get {
                return ResourceManager.GetString("ST_FIRMWARE", resourceCulture);
            }
        }

        public static string ST_GSM_RSSI{
            get {
                return ResourceManager.GetString("ST_GSM_RSSI", resourceCulture);
            }
        }

        public static string ST_HF_OPENING_SENSOR_CURRENT_STATE{
            get {
                return ResourceManager.GetString("ST_HF_OPENING_SENSOR_CURRENT_STATE", resourceCulture);
            }
        }
    }
}
