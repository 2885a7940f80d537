namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    using System;
    
    
    public partial class Resources {
        
        public static string DATE_TIME_CLOCK_TRANSITION_SETTING {
            get {
                return ResourceManager.GetString("DATE_TIME_CLOCK_TRANSITION_SETTING", resourceCulture);
            }
        }
        
        public static string DATE_TIME_DateTime {
            get {
                return ResourceManager.GetString("DATE_TIME_DateTime", resourceCulture);
            }
        }
        
        public static string DATE_TIME_DateTimeUtc {
            get {
                return ResourceManager.GetString("DATE_TIME_DateTimeUtc", resourceCulture);
            }
        }
        
        public static string DATE_TIME_day {
            get {
                return ResourceManager.GetString("DATE_TIME_day", resourceCulture);
            }
        }
        
        public static string DATE_TIME_DayOfWeek {
            get {
                return ResourceManager.GetString("DATE_TIME_DayOfWeek", resourceCulture);
            }
        }
        
        public static string DATE_TIME_DayOfWeekUtc {
            get {
                return ResourceManager.GetString("DATE_TIME_DayOfWeekUtc", resourceCulture);
            }
        }
        
        public static string DATE_TIME_hour {
            get {
                return ResourceManager.GetString("DATE_TIME_hour", resourceCulture);
            }
        }
        
        public static string DATE_TIME_month {
            get {
                return ResourceManager.GetString("DATE_TIME_month", resourceCulture);
            }
        }
        
        public static string DATE_TIME_Name {
            get {
                return ResourceManager.GetString("DATE_TIME_Name", resourceCulture);
            }
        }
        
        public static string DATE_TIME_Offset {
            get {
                return ResourceManager.GetString("DATE_TIME_Offset", resourceCulture);
            }
        }
        
        public static string DATE_TIME_Season {
            get {
                return ResourceManager.GetString("DATE_TIME_Season", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TimeZone {
            get {
                return ResourceManager.GetString("DATE_TIME_TimeZone", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TRANSITION_LastSunday {
            get {
                return ResourceManager.GetString("DATE_TIME_TRANSITION_LastSunday", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TRANSITION_PERMISSION {
            get {
                return ResourceManager.GetString("DATE_TIME_TRANSITION_PERMISSION", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TRANSITION_Summer {
            get {
                return ResourceManager.GetString("DATE_TIME_TRANSITION_Summer", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TRANSITION_Winter {
            get {
                return ResourceManager.GetString("DATE_TIME_TRANSITION_Winter", resourceCulture);
            }
        }
        
        public static string DATE_TIME_type {
            get {
                return ResourceManager.GetString("DATE_TIME_type", resourceCulture);
            }
        }
        
        public static string DATE_TIME_WINTER_SUMMER_TRANSITION_TIME {
            get {
                return ResourceManager.GetString("DATE_TIME_WINTER_SUMMER_TRANSITION_TIME", resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Friday {
            get {
                return ResourceManager.GetString("DayOfWeek_Friday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Monday {
            get {
                return ResourceManager.GetString("DayOfWeek_Monday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Saturday {
            get {
                return ResourceManager.GetString("DayOfWeek_Saturday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Sunday {
            get {
                return ResourceManager.GetString("DayOfWeek_Sunday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Thursday {
            get {
                return ResourceManager.GetString("DayOfWeek_Thursday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Tuesday {
            get {
                return ResourceManager.GetString("DayOfWeek_Tuesday", resourceCulture);
            }
        }
        
        public static string DayOfWeek_Wednesday {
            get {
                return ResourceManager.GetString("DayOfWeek_Wednesday", resourceCulture);
            }
        }

        public static string DC_CONCENTRATOR {
            get {
                return ResourceManager.GetString("DC_CONCENTRATOR", resourceCulture);
            }
        }
        
        public static string DC_EHZ_CPI {
            get {
                return ResourceManager.GetString("DC_EHZ_CPI", resourceCulture);
            }
        }
        
        public static string DC_EHZ_CPS {
            get {
                return ResourceManager.GetString("DC_EHZ_CPS", resourceCulture);
            }
        }
        
        public static string DC_EPU {
            get {
                return ResourceManager.GetString("DC_EPU", resourceCulture);
            }
        }
        
        public static string DC_IOM {
            get {
                return ResourceManager.GetString("DC_IOM", resourceCulture);
            }
        }

        public static string DC_METER {
            get {
                return ResourceManager.GetString("DC_METER", resourceCulture);
            }
        }
        
        public static string DefualtProtocol_Dlms_Name {
            get {
                return ResourceManager.GetString("DefualtProtocol.Dlms.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        public static byte[] Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Day {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Day", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_DayOfMonth {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_DayOfMonth", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_DayOfWeek {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_DayOfWeek", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_End {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_End", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_EveryMonth {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_EveryMonth", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_EveryYear {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_EveryYear", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Month {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Month", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Point {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Point", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Start {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Start", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Time {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Time", resourceCulture);
            }
        }
        
        public static string DELIVERY_MESSAGE_TIME_Year {
            get {
                return ResourceManager.GetString("DELIVERY_MESSAGE_TIME_Year", resourceCulture);
            }
        }
        
        public static string DELIVERY_METHOD_CommunicationModule {
            get {
                return ResourceManager.GetString("DELIVERY_METHOD_CommunicationModule", resourceCulture);
            }
        }
        
        public static string DELIVERY_METHOD_Hdlc {
            get {
                return ResourceManager.GetString("DELIVERY_METHOD_Hdlc", resourceCulture);
            }
        }
        
        public static string DELIVERY_METHOD_Tcp {
            get {
                return ResourceManager.GetString("DELIVERY_METHOD_Tcp", resourceCulture);
            }
        }
        
        public static string DELIVERY_METHOD_Udp {
            get {
                return ResourceManager.GetString("DELIVERY_METHOD_Udp", resourceCulture);
            }
        }
        
        public static string DeviceInformation {
            get {
                return ResourceManager.GetString("DeviceInformation", resourceCulture);
            }
        }
        
        public static string DeviceTiltSensor {
            get {
                return ResourceManager.GetString("DeviceTiltSensor", resourceCulture);
            }
        }
        
        public static string DeviceTiltSensor_FunctionOn {
            get {
                return ResourceManager.GetString("DeviceTiltSensor_FunctionOn", resourceCulture);
            }
        }
        
        public static string DeviceTiltSensor_Value {
            get {
                return ResourceManager.GetString("DeviceTiltSensor_Value", resourceCulture);
            }
        }
        
        public static string DIAGRAM_LEGEND_OPERATION_LOCAL {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_OPERATION_LOCAL", resourceCulture);
            }
        }
        
        public static string DIAGRAM_LEGEND_OPERATION_MANUAL {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_OPERATION_MANUAL", resourceCulture);
            }
        }
        
        public static string DIAGRAM_LEGEND_OPERATION_REMOTE {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_OPERATION_REMOTE", resourceCulture);
            }
        }
        
        public static string DIAGRAM_LEGEND_RELAY_STATE_ALLOW_CONNECTING {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_RELAY_STATE_ALLOW_CONNECTING", resourceCulture);
            }
        }

        public static string DIAGRAM_LEGEND_RELAY_STATE_CONNECTED {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_RELAY_STATE_CONNECTED", resourceCulture);
            }
        }

        public static string DIAGRAM_LEGEND_RELAY_STATE_DISCONNECTED {
            get {
                return ResourceManager.GetString("DIAGRAM_LEGEND_RELAY_STATE_DISCONNECTED", resourceCulture);
            }
        }
        
        public static string DIO_LOADRELAY1 {
            get {
                return ResourceManager.GetString("DIO_LOADRELAY1", resourceCulture);
            }
        }
        
        public static string DIO_SIGNALRELAY1 {
            get {
                return ResourceManager.GetString("DIO_SIGNALRELAY1", resourceCulture);
            }
        }
        
        public static string DIO_SIGNALRELAY2 {
            get {
                return ResourceManager.GetString("DIO_SIGNALRELAY2", resourceCulture);
            }
        }
        
        public static string DIO_SIGNALRELAY3 {
            get {
                return ResourceManager.GetString("DIO_SIGNALRELAY3", resourceCulture);
            }
        }
        
        public static string DIO_SIGNALRELAY4 {
            get {
                return ResourceManager.GetString("DIO_SIGNALRELAY4", resourceCulture);
            }
        }
        
        public static string Direct_Control {
            get {
                return ResourceManager.GetString("Direct_Control", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1 {
            get {
                return ResourceManager.GetString("DisplayByGroups_1", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1_ClockDateTime {
            get {
                return ResourceManager.GetString("DisplayByGroups_1_ClockDateTime", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1_EnergyActiveConsumedByTariffs {
            get {
                return ResourceManager.GetString("DisplayByGroups_1_EnergyActiveConsumedByTariffs", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1_EnergyReactiveConsumedSum {
            get {
                return ResourceManager.GetString("DisplayByGroups_1_EnergyReactiveConsumedSum", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1_EnergyReactiveReleasedSum {
            get {
                return ResourceManager.GetString("DisplayByGroups_1_EnergyReactiveReleasedSum", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_1_MeterSerialNumer {
            get {
                return ResourceManager.GetString("DisplayByGroups_1_MeterSerialNumer", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_2 {
            get {
                return ResourceManager.GetString("DisplayByGroups_2", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_2_EnergyActiveConsumedByTariffsLast {
            get {
                return ResourceManager.GetString("DisplayByGroups_2_EnergyActiveConsumedByTariffsLast", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_3 {
            get {
                return ResourceManager.GetString("DisplayByGroups_3", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_3_NetworkFrequency {
            get {
                return ResourceManager.GetString("DisplayByGroups_3_NetworkFrequency", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_3_PhaseAndBatteryVoltage {
            get {
                return ResourceManager.GetString("DisplayByGroups_3_PhaseAndBatteryVoltage", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_3_PhaseCurrent {
            get {
                return ResourceManager.GetString("DisplayByGroups_3_PhaseCurrent", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_4 {
            get {
                return ResourceManager.GetString("DisplayByGroups_4", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_4_ActivePower {
            get {
                return ResourceManager.GetString("DisplayByGroups_4_ActivePower", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_4_FullPower {
            get {
                return ResourceManager.GetString("DisplayByGroups_4_FullPower", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_4_ReactivePower {
            get {
                return ResourceManager.GetString("DisplayByGroups_4_ReactivePower", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_5 {
            get {
                return ResourceManager.GetString("DisplayByGroups_5", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_5_RelayLoad {
            get {
                return ResourceManager.GetString("DisplayByGroups_5_RelayLoad", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_5_RelaySignal1 {
            get {
                return ResourceManager.GetString("DisplayByGroups_5_RelaySignal1", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_5_RelaySignal2 {
            get {
                return ResourceManager.GetString("DisplayByGroups_5_RelaySignal2", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_5_RelaySignal3 {
            get {
                return ResourceManager.GetString("DisplayByGroups_5_RelaySignal3", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_6 {
            get {
                return ResourceManager.GetString("DisplayByGroups_6", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_6_CommunicationModuleStatusCom1 {
            get {
                return ResourceManager.GetString("DisplayByGroups_6_CommunicationModuleStatusCom1", resourceCulture);
            }
        }
        
        public static string DisplayByGroups_6_CommunicationModuleStatusCom2 {
            get {
                return ResourceManager.GetString("DisplayByGroups_6_CommunicationModuleStatusCom2", resourceCulture);
            }
        }
        
        public static string DisplayInAutoscrollMode {
            get {
                return ResourceManager.GetString("DisplayInAutoscrollMode", resourceCulture);
            }
        }

        public static string DisplayInButtonScrollMode {
            get {
                return ResourceManager.GetString("DisplayInButtonScrollMode", resourceCulture);
            }
        }

        public static string DL_CE_207 {
            get {
                return ResourceManager.GetString("DL_CE_207", resourceCulture);
            }
        }
        
        public static string DL_CE_208 {
            get {
                return ResourceManager.GetString("DL_CE_208", resourceCulture);
            }
        }
        
        public static string DL_CE_307 {
            get {
                return ResourceManager.GetString("DL_CE_307", resourceCulture);
            }
        }
        
        public static string DL_CE_308 {
            get {
                return ResourceManager.GetString("DL_CE_308", resourceCulture);
            }
        }
        
        public static string DL_CE_COMMON_DEVICE {
            get {
                return ResourceManager.GetString("DL_CE_COMMON_DEVICE", resourceCulture);
            }
        }
        
        public static string DL_CE_x07 {
            get {
                return ResourceManager.GetString("DL_CE_x07", resourceCulture);
            }
        }
        
        public static string DL_CE_x08 {
            get {
                return ResourceManager.GetString("DL_CE_x08", resourceCulture);
            }
        }
        
        public static string DL_MKSP_1EE {
            get {
                return ResourceManager.GetString("DL_MKSP_1EE", resourceCulture);
            }
        }
        
        public static string DLMS_AUTHENTICATION {
            get {
                return ResourceManager.GetString("DLMS_AUTHENTICATION", resourceCulture);
            }
        }
        
        public static string DLMS_AUTHENTICATION_KEY {
            get {
                return ResourceManager.GetString("DLMS_AUTHENTICATION_KEY", resourceCulture);
            }
        }
        
        public static string DLMS_AUTHENTICATION_KEY_ASCII {
            get {
                return ResourceManager.GetString("DLMS_AUTHENTICATION_KEY_ASCII", resourceCulture);
            }
        }
        
        public static string DLMS_CLIENT_ADDRESS {
            get {
                return ResourceManager.GetString("DLMS_CLIENT_ADDRESS", resourceCulture);
            }
        }
        
        public static string DLMS_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("DLMS_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        public static string DLMS_ENCRYPTION_KEY_ASCII {
            get {
                return ResourceManager.GetString("DLMS_ENCRYPTION_KEY_ASCII", resourceCulture);
            }
        }
        
        public static string DLMS_HEX {
            get {
                return ResourceManager.GetString("DLMS_HEX", resourceCulture);
            }
        }
        
        public static string DLMS_INVOCATION_COUNTER_LN {
            get {
                return ResourceManager.GetString("DLMS_INVOCATION_COUNTER_LN", resourceCulture);
            }
        }
        
        public static string DLMS_LOGICAL_SERVER {
            get {
                return ResourceManager.GetString("DLMS_LOGICAL_SERVER", resourceCulture);
            }
        }

        public static string DLMS_MASTER_KEY {
            get {
                return ResourceManager.GetString("DLMS_MASTER_KEY", resourceCulture);
            }
        }
        
        public static string DLMS_MASTER_KEY_ASCII {
            get {
                return ResourceManager.GetString("DLMS_MASTER_KEY_ASCII", resourceCulture);
            }
        }
        
        public static string DLMS_MAX_RECEIVE_PDU_SIZE {
            get {
                return ResourceManager.GetString("DLMS_MAX_RECEIVE_PDU_SIZE", resourceCulture);
            }
        }
        
        public static string DLMS_MAX_SEND_PDU_SIZE {
            get {
                return ResourceManager.GetString("DLMS_MAX_SEND_PDU_SIZE", resourceCulture);
            }
        }
        
        public static string DLMS_PASSWORD {
            get {
                return ResourceManager.GetString("DLMS_PASSWORD", resourceCulture);
            }
        }
        
        public static string DLMS_PHYSICAL_SERVER {
            get {
                return ResourceManager.GetString("DLMS_PHYSICAL_SERVER", resourceCulture);
            }
        }
        
        public static string DLMS_RESEND_COUNT {
            get {
                return ResourceManager.GetString("DLMS_RESEND_COUNT", resourceCulture);
            }
        }
        
        public static string DLMS_SECURITY {
            get {
                return ResourceManager.GetString("DLMS_SECURITY", resourceCulture);
            }
        }
        
        public static string DLMS_SERVER_ADDRESS_SIZE {
            get {
                return ResourceManager.GetString("DLMS_SERVER_ADDRESS_SIZE", resourceCulture);
            }
        }
        
        public static string DLMS_USE_FRAME_SIZE {
            get {
                return ResourceManager.GetString("DLMS_USE_FRAME_SIZE", resourceCulture);
            }
        }
        
        public static string DLMS_WAIT_TIME {
            get {
                return ResourceManager.GetString("DLMS_WAIT_TIME", resourceCulture);
            }
        }
        
        public static string DS_INUSE {
            get {
                return ResourceManager.GetString("DS_INUSE", resourceCulture);
            }
        }
        
        public static string DS_REMOVED {
            get {
                return ResourceManager.GetString("DS_REMOVED", resourceCulture);
            }
        }
        
        public static string DS_SUBSTITUTED {
            get {
                return ResourceManager.GetString("DS_SUBSTITUTED", resourceCulture);
            }
        }
        
        public static string DT_CE207 {
            get {
                return ResourceManager.GetString("DT_CE207", resourceCulture);
            }
        }
        
        public static string DT_CE208 {
            get {
                return ResourceManager.GetString("DT_CE208", resourceCulture);
            }
        }
        
        public static string DT_CE307 {
            get {
                return ResourceManager.GetString("DT_CE307", resourceCulture);
            }
        }
        
        public static string DT_CE308 {
            get {
                return ResourceManager.GetString("DT_CE308", resourceCulture);
            }
        }
        
        public static string DT_CE510 {
            get {
                return ResourceManager.GetString("DT_CE510", resourceCulture);
            }
        }
        
        public static string DT_CE805M {
            get {
                return ResourceManager.GetString("DT_CE805M", resourceCulture);
            }
        }
        
        public static string DT_COMMON_DEVICE {
            get {
                return ResourceManager.GetString("DT_COMMON_DEVICE", resourceCulture);
            }
        }
        
        public static string DT_CURRENT {
            get {
                return ResourceManager.GetString("DT_CURRENT", resourceCulture);
            }
        }
        
        public static string DT_INTEGRAL {
            get {
                return ResourceManager.GetString("DT_INTEGRAL", resourceCulture);
            }
        }
        
        public static string DT_INTERVAL {
            get {
                return ResourceManager.GetString("DT_INTERVAL", resourceCulture);
            }
        }
        
        public static string DT_MKSP_1_EE {
            get {
                return ResourceManager.GetString("DT_MKSP_1_EE", resourceCulture);
            }
        }
        
        public static string DT_OSCILLOGRAM {
            get {
                return ResourceManager.GetString("DT_OSCILLOGRAM", resourceCulture);
            }
        }
        
        public static string DT_PARAMETERS {
            get {
                return ResourceManager.GetString("DT_PARAMETERS", resourceCulture);
            }
        }
        
        public static string DT_TELEMETRY {
            get {
                return ResourceManager.GetString("DT_TELEMETRY", resourceCulture);
            }
        }
        
        public static string DurationAndNumberBreachForBillingPeriod {
            get {
                return ResourceManager.GetString("DurationAndNumberBreachForBillingPeriod", resourceCulture);
            }
        }
        
        public static string E_CAT_CE_METER {
            get {
                return ResourceManager.GetString("E_CAT_CE_METER", resourceCulture);
            }
        }
        
        public static string E_CAT_CEA_USPD {
            get {
                return ResourceManager.GetString("E_CAT_CEA_USPD", resourceCulture);
            }
        }

        public static string E_CAT_EHZ {
            get {
                return ResourceManager.GetString("E_CAT_EHZ", resourceCulture);
            }
        }

        public static string E_CAT_EPU {
            get {
                return ResourceManager.GetString("E_CAT_EPU", resourceCulture);
            }
        }

        public static string E_CAT_SPODES {
            get {
                return ResourceManager.GetString("E_CAT_SPODES", resourceCulture);
            }
        }
        
        public static string E_CAT_SPODUS {
            get {
                return ResourceManager.GetString("E_CAT_SPODUS", resourceCulture);
            }
        }

        public static string E_GROUP_TEMP {
            get {
                return ResourceManager.GetString("E_GROUP_TEMP", resourceCulture);
            }
        }

        public static string EP_CEA_OC_C_0 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_0", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_1 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_1", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_10 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_10", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_11 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_11", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_14 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_14", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_15 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_15", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_16 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_16", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_17 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_17", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_2 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_2", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_3 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_3", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_4 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_4", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_6 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_6", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_7 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_7", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_8 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_8", resourceCulture);
            }
        }
        
        public static string EP_CEA_OC_C_9 {
            get {
                return ResourceManager.GetString("EP_CEA_OC_C_9", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_1_0_0_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.1.0.0.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_1_0_1_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.1.0.1.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_1_0_2_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.1.0.2.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_1_128_0_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.1.128.0.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_135_21_1_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.135.21.1.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_135_21_2_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.135.21.2.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_1_0_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.1.0.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_0_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.0.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_1_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.1.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_2_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.2.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_3_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.3.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_4_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.4.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_5_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.5.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_6_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.6.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_11_7_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.11.7.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_12_4_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.12.4.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_12_6_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.12.6.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_164_1_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.164.1.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_164_2_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.164.2.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_164_3_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.164.3.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_20_1_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.20.1.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_20_16_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.20.16.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_20_17_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.20.17.255", resourceCulture);
            }
        }
        
        public static string EP_SPODES_0_0_96_20_6_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.20.6.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_3_0_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.3.0.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_3_10_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.3.10.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_4_3_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.4.3.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_5_2_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.5.2.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_5_250_255 {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.5.250.255", resourceCulture);
            }
        }

        public static string EP_SPODES_0_0_96_5_250_255_Bootloader {
            get {
                return ResourceManager.GetString("EP_SPODES_0.0.96.5.250.255_Bootloader", resourceCulture);
            }
        }
    }
}
