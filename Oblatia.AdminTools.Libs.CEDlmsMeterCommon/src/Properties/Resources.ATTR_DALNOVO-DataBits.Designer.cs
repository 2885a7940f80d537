namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {
        
        public static string ATTR_DALNOVO_DEVICE_INF_BALANCE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_BALANCE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_BALANCE2 {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_BALANCE2", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_BER {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_BER", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_CRYPTO {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_CRYPTO", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_GEOALT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_GEOALT", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_GEOLAT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_GEOLAT", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_GEOLONG {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_GEOLONG", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_ICCID {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_ICCID", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_ICCID2 {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_ICCID2", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_ID {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_ID", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_IMEI {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_IMEI", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_LASTGASP {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_LASTGASP", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_MAC {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_MAC", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_MODTYPE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_MODTYPE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_NETMODE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_NETMODE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_OPERATOR {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_OPERATOR", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_OPERATOR2 {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_OPERATOR2", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_PROTVER {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_PROTVER", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_RSSI {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_RSSI", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_SIMSTATE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_SIMSTATE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_SIMSTATE2 {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_SIMSTATE2", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_SN {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_SN", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_TYPE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_TYPE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_INF_VER {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_INF_VER", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_LAST_CONNECTION_DT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_LAST_CONNECTION_DT", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_LAST_DISCONNECTION_DT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_LAST_DISCONNECTION_DT", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_REGISTRATION_DT {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_REGISTRATION_DT", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_DEVICE_TYPE {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_DEVICE_TYPE", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_HOST {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_HOST", resourceCulture);
            }
        }
        
        public static string ATTR_DALNOVO_HOST_SYSTEM_ADDRESS {
            get {
                return ResourceManager.GetString("ATTR_DALNOVO_HOST_SYSTEM_ADDRESS", resourceCulture);
            }
        }
        
        public static string ATTR_CUR_TR_RATIO {
            get {
                return ResourceManager.GetString("ATTR_CUR_TR_RATIO", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_IS_LAST_SUCCEED {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_IS_LAST_SUCCEED", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_ATTEMPTS {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_ATTEMPTS", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_DT {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_DT", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_TASK_ID {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_EXCHANGE_TASK_ID", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_EXCHANGE_ATTEMPTS {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_EXCHANGE_ATTEMPTS", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_EXCHANGE_DT {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_EXCHANGE_DT", resourceCulture);
            }
        }
        
        public static string ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_TASK_ID {
            get {
                return ResourceManager.GetString("ATTR_EXCHANGE_STATISTIC_LAST_SUCCEED_TASK_ID", resourceCulture);
            }
        }
        
        public static string ATTR_GEO_POSITION_ALT {
            get {
                return ResourceManager.GetString("ATTR_GEO_POSITION_ALT", resourceCulture);
            }
        }
        
        public static string ATTR_GEO_POSITION_LONG {
            get {
                return ResourceManager.GetString("ATTR_GEO_POSITION_LONG", resourceCulture);
            }
        }
        
        public static string ATTR_GEP_POSITION_LAT {
            get {
                return ResourceManager.GetString("ATTR_GEP_POSITION_LAT", resourceCulture);
            }
        }
        
        public static string ATTR_PERMISSION_USE_DATE {
            get {
                return ResourceManager.GetString("ATTR_PERMISSION_USE_DATE", resourceCulture);
            }
        }
        
        public static string ATTR_VOL_TR_RATIO {
            get {
                return ResourceManager.GetString("ATTR_VOL_TR_RATIO", resourceCulture);
            }
        }
        
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        
        public static string BIG_LOADS_HOURS_BigLoads {
            get {
                return ResourceManager.GetString("BIG_LOADS_HOURS_BigLoads", resourceCulture);
            }
        }
        
        public static string BIG_LOADS_HOURS_Evening {
            get {
                return ResourceManager.GetString("BIG_LOADS_HOURS_Evening", resourceCulture);
            }
        }
        
        public static string BIG_LOADS_HOURS_Morning {
            get {
                return ResourceManager.GetString("BIG_LOADS_HOURS_Morning", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_Day {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_Day", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_DayLast {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_DayLast", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_DayOfWeek {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_DayOfWeek", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_DayPrevLast {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_DayPrevLast", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_Empty {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_Empty", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_EveryDay {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_EveryDay", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_Month {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_Month", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_None {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_None", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_StartNewMonth {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_StartNewMonth", resourceCulture);
            }
        }
        
        public static string BILLING_PERIOD_Year {
            get {
                return ResourceManager.GetString("BILLING_PERIOD_Year", resourceCulture);
            }
        }
        
        public static string CASE_OPEN_SENSOR_STATE_NotOpened {
            get {
                return ResourceManager.GetString("CASE_OPEN_SENSOR_STATE_NotOpened", resourceCulture);
            }
        }
        
        public static string CASE_OPEN_SENSOR_STATE_Opened {
            get {
                return ResourceManager.GetString("CASE_OPEN_SENSOR_STATE_Opened", resourceCulture);
            }
        }
        
        public static string CASE_SEAL_Crimped {
            get {
                return ResourceManager.GetString("CASE_SEAL_Crimped", resourceCulture);
            }
        }
        
        public static string CASE_SEAL_Hacked {
            get {
                return ResourceManager.GetString("CASE_SEAL_Hacked", resourceCulture);
            }
        }
        
        public static string CASE_SEAL_NotDefined {
            get {
                return ResourceManager.GetString("CASE_SEAL_NotDefined", resourceCulture);
            }
        }
        
        public static string CASE_SEAL_SubsequentOpenings {
            get {
                return ResourceManager.GetString("CASE_SEAL_SubsequentOpenings", resourceCulture);
            }
        }
        
        public static string CEA_PASSWORD {
            get {
                return ResourceManager.GetString("CEA_PASSWORD", resourceCulture);
            }
        }
        
        public static string CEA_USERNAME {
            get {
                return ResourceManager.GetString("CEA_USERNAME", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_BLUETOOTH {
            get {
                return ResourceManager.GetString("CHAN_TYPE_BLUETOOTH", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_IP_ADDRESS", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_IP_PORT {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_IP_PORT", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_DALNOVO_OP_USE_7E1 {
            get {
                return ResourceManager.GetString("CHAN_TYPE_DALNOVO_OP_USE_7E1", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_RS232 {
            get {
                return ResourceManager.GetString("CHAN_TYPE_RS232", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_OP_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_OP_IP_ADDRESS", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_OP_IP_PORT {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_OP_IP_PORT", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_OP_USE_7E1 {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_OP_USE_7E1", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_BSID {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_BSID", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_ENCRYPTION_ALGORITHM {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_ENCRYPTION_ALGORITHM", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_BAUDRATE {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_BAUDRATE", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_FREQ {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_FREQ", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_MODULATION {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_MODULATION", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_POWER {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_DOWNLINK_SIGNAL_POWER", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_IP_ADDRESS", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_IP_PORT {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_IP_PORT", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_UPLINK_ENCRYPTION_ALGORITHM {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_UPLINK_ENCRYPTION_ALGORITHM", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_TCP_UNBBS_OP_UPLINK_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("CHAN_TYPE_TCP_UNBBS_OP_UPLINK_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        public static string CHAN_TYPE_USB {
            get {
                return ResourceManager.GetString("CHAN_TYPE_USB", resourceCulture);
            }
        }
        
        public static string CLIENT_NAME_Configurator {
            get {
                return ResourceManager.GetString("CLIENT_NAME_Configurator", resourceCulture);
            }
        }
        
        public static string CLIENT_NAME_Initiative {
            get {
                return ResourceManager.GetString("CLIENT_NAME_Initiative", resourceCulture);
            }
        }
        
        public static string CLIENT_NAME_PublicClient {
            get {
                return ResourceManager.GetString("CLIENT_NAME_PublicClient", resourceCulture);
            }
        }
        
        public static string CLIENT_NAME_Reader {
            get {
                return ResourceManager.GetString("CLIENT_NAME_Reader", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_FromPowerSupply50Hz {
            get {
                return ResourceManager.GetString("ClockSettingsSource_FromPowerSupply50Hz", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_FromPowerSupply60Hz {
            get {
                return ResourceManager.GetString("ClockSettingsSource_FromPowerSupply60Hz", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_FromRadioTimeSignals {
            get {
                return ResourceManager.GetString("ClockSettingsSource_FromRadioTimeSignals", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_Internal {
            get {
                return ResourceManager.GetString("ClockSettingsSource_Internal", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_NotDefined {
            get {
                return ResourceManager.GetString("ClockSettingsSource_NotDefined", resourceCulture);
            }
        }
        
        public static string ClockSettingsSource_SystemGnss {
            get {
                return ResourceManager.GetString("ClockSettingsSource_SystemGnss", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_DaylightSavingTimeEnabled {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_DaylightSavingTimeEnabled", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_DoubtfulValue {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_DoubtfulValue", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_FromBackupDataSource {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_FromBackupDataSource", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_InvalidClockStatus {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_InvalidClockStatus", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_InvalidValue {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_InvalidValue", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_NotUsed {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_NotUsed", resourceCulture);
            }
        }
        
        public static string ClockSettingsStatus_Ok {
            get {
                return ResourceManager.GetString("ClockSettingsStatus_Ok", resourceCulture);
            }
        }
        
        public static string CMD_ReadLoadProfileSettings {
            get {
                return ResourceManager.GetString("CMD_ReadLoadProfileSettings", resourceCulture);
            }
        }
        
        public static string CMD_RELAY_TURN_OFF {
            get {
                return ResourceManager.GetString("CMD_RELAY_TURN_OFF", resourceCulture);
            }
        }
        
        public static string CMD_RELAY_TURN_ON {
            get {
                return ResourceManager.GetString("CMD_RELAY_TURN_ON", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud115200 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud115200", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud1200 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud1200", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud19200 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud19200", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud2400 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud2400", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud300 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud300", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud38400 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud38400", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud4800 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud4800", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud57600 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud57600", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud600 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud600", resourceCulture);
            }
        }
        
        public static string COMM_SPEED_Baud9600 {
            get {
                return ResourceManager.GetString("COMM_SPEED_Baud9600", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_LoadRelay1 {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_LoadRelay1", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay1 {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay1", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay2 {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay2", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay3 {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay3", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay4 {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_SignalRelay4", resourceCulture);
            }
        }
        
        public static string COMMAND_CLEARING_MAGNETIC_FIELD {
            get {
                return ResourceManager.GetString("COMMAND_CLEARING_MAGNETIC_FIELD", resourceCulture);
            }
        }
        
        public static string COMMAND_CRIMP_ELECTRONIC_SEALS {
            get {
                return ResourceManager.GetString("COMMAND_CRIMP_ELECTRONIC_SEALS", resourceCulture);
            }
        }
        
        public static string COMMAND_CURRENT_CAPTURE {
            get {
                return ResourceManager.GetString("COMMAND_CURRENT_CAPTURE", resourceCulture);
            }
        }
        
        public static string COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS {
            get {
                return ResourceManager.GetString("COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS", resourceCulture);
            }
        }
        
        public static string COMMAND_MEASURING_MODULES_REGISTRATION {
            get {
                return ResourceManager.GetString("COMMAND_MEASURING_MODULES_REGISTRATION", resourceCulture);
            }
        }
        
        public static string COMMAND_MeasuringModulesRegistration {
            get {
                return ResourceManager.GetString("COMMAND_MeasuringModulesRegistration", resourceCulture);
            }
        }
        
        public static string COMMAND_OTHER_PARAMETERS {
            get {
                return ResourceManager.GetString("COMMAND_OTHER_PARAMETERS", resourceCulture);
            }
        }
        
        public static string COMMAND_OTHER_TYPE {
            get {
                return ResourceManager.GetString("COMMAND_OTHER_TYPE", resourceCulture);
            }
        }
        
        public static string COMMAND_REGISTER_MONITOR_EVENTS_RESET {
            get {
                return ResourceManager.GetString("COMMAND_REGISTER_MONITOR_EVENTS_RESET", resourceCulture);
            }
        }
        
        public static string COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES {
            get {
                return ResourceManager.GetString("COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES", resourceCulture);
            }
        }
        
        public static string COMMAND_RESET_SAVINGS_BLOCK {
            get {
                return ResourceManager.GetString("COMMAND_RESET_SAVINGS_BLOCK", resourceCulture);
            }
        }
        
        public static string COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET {
            get {
                return ResourceManager.GetString("COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET", resourceCulture);
            }
        }
        
        public static string COMMAND_VIOLATION_COUNER_RESET {
            get {
                return ResourceManager.GetString("COMMAND_VIOLATION_COUNER_RESET", resourceCulture);
            }
        }
        
        public static string COMMAND_VIOLATION_COUNER_RESET_Count {
            get {
                return ResourceManager.GetString("COMMAND_VIOLATION_COUNER_RESET_Count", resourceCulture);
            }
        }
        
        public static string COMMAND_VIOLATION_COUNER_RESET_Duration {
            get {
                return ResourceManager.GetString("COMMAND_VIOLATION_COUNER_RESET_Duration", resourceCulture);
            }
        }
        
        public static string Commands {
            get {
                return ResourceManager.GetString("Commands", resourceCulture);
            }
        }
        
        public static string COMMANDS_OTHER {
            get {
                return ResourceManager.GetString("COMMANDS_OTHER", resourceCulture);
            }
        }
        
        public static string CommonInformation {
            get {
                return ResourceManager.GetString("CommonInformation", resourceCulture);
            }
        }
        
        public static string CONFIGURATOR_SECURE_LEVEL_High {
            get {
                return ResourceManager.GetString("CONFIGURATOR_SECURE_LEVEL_High", resourceCulture);
            }
        }
        
        public static string CONFIGURATOR_SECURE_LEVEL_HighGmac {
            get {
                return ResourceManager.GetString("CONFIGURATOR_SECURE_LEVEL_HighGmac", resourceCulture);
            }
        }
        
        public static string ConfirmAction_SubmitActionCommonTitle {
            get {
                return ResourceManager.GetString("ConfirmAction.SubmitActionCommonTitle", resourceCulture);
            }
        }
        
        public static string ConfirmAction_Switch_DioLoadRelay {
            get {
                return ResourceManager.GetString("ConfirmAction.Switch.DioLoadRelay", resourceCulture);
            }
        }
        
        public static string CONNECTION_SCHEME_FourWire {
            get {
                return ResourceManager.GetString("CONNECTION_SCHEME_FourWire", resourceCulture);
            }
        }
        
        public static string CONNECTION_SCHEME_ThreeWire {
            get {
                return ResourceManager.GetString("CONNECTION_SCHEME_ThreeWire", resourceCulture);
            }
        }
        
        public static string Control {
            get {
                return ResourceManager.GetString("Control", resourceCulture);
            }
        }
        
        public static string ControlValue {
            get {
                return ResourceManager.GetString("ControlValue", resourceCulture);
            }
        }
        
        public static string CurrentValuesFreezeFrame {
            get {
                return ResourceManager.GetString("CurrentValuesFreezeFrame", resourceCulture);
            }
        }
        
        public static string CurrnetHost {
            get {
                return ResourceManager.GetString("CurrnetHost", resourceCulture);
            }
        }
        
        public static string DailyActivePowerOnIntegrationInterval {
            get {
                return ResourceManager.GetString("DailyActivePowerOnIntegrationInterval", resourceCulture);
            }
        }
        
        public static string DataBits {
            get {
                return ResourceManager.GetString("DataBits", resourceCulture);
            }
        }
    }
}
