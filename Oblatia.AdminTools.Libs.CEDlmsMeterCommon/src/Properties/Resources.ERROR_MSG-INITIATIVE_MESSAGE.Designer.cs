namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {
        
        public static string ERROR_MSG_NEED_READ_SETTINGS {
            get {
                return ResourceManager.GetString("ERROR_MSG_NEED_READ_SETTINGS", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_NOT_CORRECT_SETTINGS {
            get {
                return ResourceManager.GetString("ERROR_MSG_NOT_CORRECT_SETTINGS", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_PASSWORD_INDICATOR_MASK {
            get {
                return ResourceManager.GetString("ERROR_MSG_PASSWORD_INDICATOR_MASK", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_PASSWORD_MASK {
            get {
                return ResourceManager.GetString("ERROR_MSG_PASSWORD_MASK", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_RANGE {
            get {
                return ResourceManager.GetString("ERROR_MSG_RANGE", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_TIME_FORMAT_SHORT {
            get {
                return ResourceManager.GetString("ERROR_MSG_TIME_FORMAT_SHORT", resourceCulture);
            }
        }
        
        public static string ERROR_SELECTED_ITEM {
            get {
                return ResourceManager.GetString("ERROR_SELECTED_ITEM", resourceCulture);
            }
        }
        
        public static string ET_CEA_OLP_ON_OFF {
            get {
                return ResourceManager.GetString("ET_CEA_OLP_ON_OFF", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_0_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.0.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_1_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.1.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_10_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.10.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_12_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.12.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_13_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.13.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_14_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.14.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_15_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.15.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_16_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.16.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_164_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.164.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_17_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.17.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_18_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.18.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_19_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.19.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_2_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.2.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_20_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.20.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_21_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.21.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_22_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.22.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_23_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.23.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_24_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.24.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_25_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.25.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_250_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.250.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_26_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.26.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_27_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.27.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_28_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.28.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_3_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.3.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_30_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.30.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_4_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.4.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_5_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.5.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_6_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.6.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_7_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.7.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_8_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.8.255", resourceCulture);
            }
        }
        
        public static string ET_SPODES_0_0_99_98_9_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.9.255", resourceCulture);
            }
        }
        
        public static string EVENTS_RELAY_RESPONCE_CaseCoverOpening {
            get {
                return ResourceManager.GetString("EVENTS_RELAY_RESPONCE_CaseCoverOpening", resourceCulture);
            }
        }
        
        public static string EVENTS_RELAY_RESPONCE_TerminalBlockCoverOpening {
            get {
                return ResourceManager.GetString("EVENTS_RELAY_RESPONCE_TerminalBlockCoverOpening", resourceCulture);
            }
        }
        
        public static string EVSTATE_ACKED {
            get {
                return ResourceManager.GetString("EVSTATE_ACKED", resourceCulture);
            }
        }
        
        public static string EVSTATE_CRITICAL {
            get {
                return ResourceManager.GetString("EVSTATE_CRITICAL", resourceCulture);
            }
        }
        
        public static string EVSTATE_NOACK {
            get {
                return ResourceManager.GetString("EVSTATE_NOACK", resourceCulture);
            }
        }
        
        public static string EVSTATE_PLANNED {
            get {
                return ResourceManager.GetString("EVSTATE_PLANNED", resourceCulture);
            }
        }
        
        public static string EVSTATE_WANTACK {
            get {
                return ResourceManager.GetString("EVSTATE_WANTACK", resourceCulture);
            }
        }
        
        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }
        
        public static string FirmwareVersion {
            get {
                return ResourceManager.GetString("FirmwareVersion", resourceCulture);
            }
        }
        
        public static string FIX_CONSUMPTION_WHILE_ABSENCE_VOLTAGE {
            get {
                return ResourceManager.GetString("FIX_CONSUMPTION_WHILE_ABSENCE_VOLTAGE", resourceCulture);
            }
        }
        
        public static string FS_CANCELED {
            get {
                return ResourceManager.GetString("FS_CANCELED", resourceCulture);
            }
        }
        
        public static string FS_FAILURE {
            get {
                return ResourceManager.GetString("FS_FAILURE", resourceCulture);
            }
        }
        
        public static string FS_FINISHED {
            get {
                return ResourceManager.GetString("FS_FINISHED", resourceCulture);
            }
        }
        
        public static string FS_OBSOLETE {
            get {
                return ResourceManager.GetString("FS_OBSOLETE", resourceCulture);
            }
        }
        
        public static string FS_STARTED {
            get {
                return ResourceManager.GetString("FS_STARTED", resourceCulture);
            }
        }
        
        public static string FST_SCHEDULE {
            get {
                return ResourceManager.GetString("FST_SCHEDULE", resourceCulture);
            }
        }
        
        public static string FST_SYSTEM {
            get {
                return ResourceManager.GetString("FST_SYSTEM", resourceCulture);
            }
        }
        
        public static string FST_UNDEFINED {
            get {
                return ResourceManager.GetString("FST_UNDEFINED", resourceCulture);
            }
        }
        
        public static string FST_USER {
            get {
                return ResourceManager.GetString("FST_USER", resourceCulture);
            }
        }
        
        public static string FUNC_CORRECT_TIME {
            get {
                return ResourceManager.GetString("FUNC_CORRECT_TIME", resourceCulture);
            }
        }
        
        public static string FUNC_LOAD_RELAY_TURN_OFF {
            get {
                return ResourceManager.GetString("FUNC_LOAD_RELAY_TURN_OFF", resourceCulture);
            }
        }
        
        public static string FUNC_LOAD_RELAY_TURN_OFF_short {
            get {
                return ResourceManager.GetString("FUNC_LOAD_RELAY_TURN_OFF_short", resourceCulture);
            }
        }
        
        public static string FUNC_LOAD_RELAY_TURN_ON {
            get {
                return ResourceManager.GetString("FUNC_LOAD_RELAY_TURN_ON", resourceCulture);
            }
        }
        
        public static string FUNC_LOAD_RELAY_TURN_ON_short {
            get {
                return ResourceManager.GetString("FUNC_LOAD_RELAY_TURN_ON_short", resourceCulture);
            }
        }
        
        public static string FUNC_RELAY_TURN_OFF {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_OFF", resourceCulture);
            }
        }
        
        public static string FUNC_RELAY_TURN_OFF_relayType {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_OFF_relayType", resourceCulture);
            }
        }
        
        public static string FUNC_RELAY_TURN_ON {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_ON", resourceCulture);
            }
        }
        
        public static string FUNC_RELAY_TURN_ON_relayType {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_ON_relayType", resourceCulture);
            }
        }
        
        public static string FUNC_SET_TIME {
            get {
                return ResourceManager.GetString("FUNC_SET_TIME", resourceCulture);
            }
        }
        
        public static string FUNC_SET_TIME_ARG_TIME {
            get {
                return ResourceManager.GetString("FUNC_SET_TIME_ARG_TIME", resourceCulture);
            }
        }
        
        public static string FUNC_SET_TYME_ARG_TIME {
            get {
                return ResourceManager.GetString("FUNC_SET_TYME_ARG_TIME", resourceCulture);
            }
        }
        
        public static string GETMET_MEAS_AUTO {
            get {
                return ResourceManager.GetString("GETMET_MEAS_AUTO", resourceCulture);
            }
        }
        
        public static string GETMET_MEAS_CALCULATE {
            get {
                return ResourceManager.GetString("GETMET_MEAS_CALCULATE", resourceCulture);
            }
        }
        
        public static string GETMET_MEAS_HANDWRITE {
            get {
                return ResourceManager.GetString("GETMET_MEAS_HANDWRITE", resourceCulture);
            }
        }
        
        public static string GETMET_MEAS_IMPORT {
            get {
                return ResourceManager.GetString("GETMET_MEAS_IMPORT", resourceCulture);
            }
        }
        
        public static string GETMET_MEAS_MANUAL {
            get {
                return ResourceManager.GetString("GETMET_MEAS_MANUAL", resourceCulture);
            }
        }
        
        public static string HF_FIELD_OPEN_SENSOR_STATE_Fixed {
            get {
                return ResourceManager.GetString("HF_FIELD_OPEN_SENSOR_STATE_Fixed", resourceCulture);
            }
        }
        
        public static string HF_FIELD_OPEN_SENSOR_STATE_NotFixed {
            get {
                return ResourceManager.GetString("HF_FIELD_OPEN_SENSOR_STATE_NotFixed", resourceCulture);
            }
        }
        
        public static string HIGH_LEVEL_GMAC_SECURE_POLICY_Authentication {
            get {
                return ResourceManager.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_Authentication", resourceCulture);
            }
        }
        
        public static string HIGH_LEVEL_GMAC_SECURE_POLICY_AuthenticationEncryption {
            get {
                return ResourceManager.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_AuthenticationEncryption", resourceCulture);
            }
        }
        
        public static string HIGH_LEVEL_GMAC_SECURE_POLICY_None {
            get {
                return ResourceManager.GetString("HIGH_LEVEL_GMAC_SECURE_POLICY_None", resourceCulture);
            }
        }
        
        public static string HighVoltageDeviceState {
            get {
                return ResourceManager.GetString("HighVoltageDeviceState", resourceCulture);
            }
        }
        
        public static string HOURS_MAX_Calculation {
            get {
                return ResourceManager.GetString("HOURS_MAX_Calculation", resourceCulture);
            }
        }
        
        public static string HOURS_MAX_From {
            get {
                return ResourceManager.GetString("HOURS_MAX_From", resourceCulture);
            }
        }
        
        public static string HOURS_MAX_Until {
            get {
                return ResourceManager.GetString("HOURS_MAX_Until", resourceCulture);
            }
        }
        
        public static byte[] Ico_Command_Activate {
            get {
                object obj = ResourceManager.GetObject("Ico_Command_Activate", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string INDEX_1 {
            get {
                return ResourceManager.GetString("INDEX_1", resourceCulture);
            }
        }
        
        public static string INDEX_2 {
            get {
                return ResourceManager.GetString("INDEX_2", resourceCulture);
            }
        }
        
        public static string INDEX_3 {
            get {
                return ResourceManager.GetString("INDEX_3", resourceCulture);
            }
        }
        
        public static string INDEX_4 {
            get {
                return ResourceManager.GetString("INDEX_4", resourceCulture);
            }
        }
        
        public static string INDICATION_Allow {
            get {
                return ResourceManager.GetString("INDICATION_Allow", resourceCulture);
            }
        }
        
        public static string INDICATION_BACKLIGHT_MODE_Disable {
            get {
                return ResourceManager.GetString("INDICATION_BACKLIGHT_MODE_Disable", resourceCulture);
            }
        }
        
        public static string INDICATION_BACKLIGHT_MODE_Enable {
            get {
                return ResourceManager.GetString("INDICATION_BACKLIGHT_MODE_Enable", resourceCulture);
            }
        }
        
        public static string INDICATION_BACKLIGHT_MODE_ToStartFrame {
            get {
                return ResourceManager.GetString("INDICATION_BACKLIGHT_MODE_ToStartFrame", resourceCulture);
            }
        }
        
        public static string INDICATION_ByGroups {
            get {
                return ResourceManager.GetString("INDICATION_ByGroups", resourceCulture);
            }
        }
        
        public static string INDICATION_ByList {
            get {
                return ResourceManager.GetString("INDICATION_ByList", resourceCulture);
            }
        }
        
        public static string INDICATION_CAPTION_LcdDisplay {
            get {
                return ResourceManager.GetString("INDICATION_CAPTION_LcdDisplay", resourceCulture);
            }
        }
        
        public static string INDICATION_CAPTION_LcdDisplayParameter {
            get {
                return ResourceManager.GetString("INDICATION_CAPTION_LcdDisplayParameter", resourceCulture);
            }
        }
        
        public static string INDICATION_En {
            get {
                return ResourceManager.GetString("INDICATION_En", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ActivePower {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ActivePower", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ActivePowerFactor {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ActivePowerFactor", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CAPTION_DisplayInAuto {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CAPTION_DisplayInAuto", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CAPTION_DisplayInButton {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CAPTION_DisplayInButton", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ClockDateTime {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ClockDateTime", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CurrentByPhases {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CurrentByPhases", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CurrentDayTariffSchedule {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CurrentDayTariffSchedule", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CurrentMeasurings {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CurrentMeasurings", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_CurrentVoltageAngle {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_CurrentVoltageAngle", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_DailyTariffSchedule {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_DailyTariffSchedule", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ElectronicSeals {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ElectronicSeals", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyEndDay {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyEndDay", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyEndMonth {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyEndMonth", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyEndYear {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyEndYear", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyFixByEvents {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyFixByEvents", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyMonthMaxByZones {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyMonthMaxByZones", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyPerDay {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyPerDay", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyPerMonth {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyPerMonth", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_EnergyPerYear {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_EnergyPerYear", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ExternalTransformerCoefficient {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ExternalTransformerCoefficient", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_FullPower {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_FullPower", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_GostLastVoltageDipsAndOvervoltages {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_GostLastVoltageDipsAndOvervoltages", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_GostNetworkQualityControlStatus {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_GostNetworkQualityControlStatus", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_GostPowerOutage {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_GostPowerOutage", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_GostVoltageDeviation {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_GostVoltageDeviation", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_IN_BUTTON_MODE_Group1 {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_IN_BUTTON_MODE_Group1", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupN {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupN", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupNNumber {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupNNumber", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_IntegratedSoftwareDescriptionSystem {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_IntegratedSoftwareDescriptionSystem", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_InterfaceSettings {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_InterfaceSettings", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_LcdTest {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_LcdTest", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_LineVolatge {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_LineVolatge", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_MeterSerialNumber {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_MeterSerialNumber", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_PowerForecast {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_PowerForecast", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_PowerGridControlBoundaries {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_PowerGridControlBoundaries", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_PowerGridFrequency {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_PowerGridFrequency", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ReactivePower {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ReactivePower", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_RelayStatus {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_RelayStatus", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_RtcConfiguration {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_RtcConfiguration", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_RtcMeasurings {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_RtcMeasurings", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_ScopeAndCustomerNumber {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_ScopeAndCustomerNumber", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_SeasonalTariffSchedule {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_SeasonalTariffSchedule", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_SpecialCyclicalDates {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_SpecialCyclicalDates", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_TariffingSatusAndConfiguration {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_TariffingSatusAndConfiguration", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_VoltageByPhases {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_VoltageByPhases", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_Wai {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_Wai", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_Wre {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_Wre", resourceCulture);
            }
        }
        
        public static string INDICATION_IN_GROUP_Wri {
            get {
                return ResourceManager.GetString("INDICATION_IN_GROUP_Wri", resourceCulture);
            }
        }
        
        public static string INDICATION_Prohibited {
            get {
                return ResourceManager.GetString("INDICATION_Prohibited", resourceCulture);
            }
        }
        
        public static string INDICATION_Ru {
            get {
                return ResourceManager.GetString("INDICATION_Ru", resourceCulture);
            }
        }
        
        public static string IndicationAdditionaly {
            get {
                return ResourceManager.GetString("IndicationAdditionaly", resourceCulture);
            }
        }
        
        public static string IndicationTimeWithoutPower {
            get {
                return ResourceManager.GetString("IndicationTimeWithoutPower", resourceCulture);
            }
        }
        
        public static string INDICATOR_BACKLIGHT_AlwaysOn {
            get {
                return ResourceManager.GetString("INDICATOR_BACKLIGHT_AlwaysOn", resourceCulture);
            }
        }
        
        public static string INDICATOR_BACKLIGHT_OffWhenButtonsInactivity {
            get {
                return ResourceManager.GetString("INDICATOR_BACKLIGHT_OffWhenButtonsInactivity", resourceCulture);
            }
        }
        
        public static string IndicatorBacklight {
            get {
                return ResourceManager.GetString("IndicatorBacklight", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_CABINET_OPENING {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_CABINET_OPENING", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_CASE_OPEN {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_CASE_OPEN", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_CURRENT_IMBALANCE_LIMIT_EXCEED {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_CURRENT_IMBALANCE_LIMIT_EXCEED", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_NEW_EVENT_IN_CURRENT_LOG {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_NEW_EVENT_IN_CURRENT_LOG", resourceCulture);
            }
        }
        
        public static string INITIATIVE_MESSAGE_NEW_EVENT_IN_ON_OFF_LOG {
            get {
                return ResourceManager.GetString("INITIATIVE_MESSAGE_NEW_EVENT_IN_ON_OFF_LOG", resourceCulture);
            }
        }
    }
}
