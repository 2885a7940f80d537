namespace Oblatia.AdminTools.Libs.CE805M.Properties {
    internal partial class Resources {

        internal static string DIRECT_ACCESS_SLAVE_INTERFACE_Communication_module {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_Communication_module", resourceCulture);
            }
        }

        internal static string DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_1 {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_1", resourceCulture);
            }
        }

        internal static string DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_2 {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_2", resourceCulture);
            }
        }

        internal static string DIRECT_ACCESS_STATUS {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_STATUS", resourceCulture);
            }
        }

        internal static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }

        internal static string DisablingSynchronizationRtcMetersGroup {
            get {
                return ResourceManager.GetString("DisablingSynchronizationRtcMetersGroup", resourceCulture);
            }
        }

        internal static string DiscreteIOStates {
            get {
                return ResourceManager.GetString("DiscreteIOStates", resourceCulture);
            }
        }

        internal static string DlmsParametersGroup {
            get {
                return ResourceManager.GetString("DlmsParametersGroup", resourceCulture);
            }
        }

        internal static string DomainName {
            get {
                return ResourceManager.GetString("DomainName", resourceCulture);
            }
        }

        internal static string DontCheck {
            get {
                return ResourceManager.GetString("DontCheck", resourceCulture);
            }
        }

        internal static string EffectiveSpeed {
            get {
                return ResourceManager.GetString("EffectiveSpeed", resourceCulture);
            }
        }

        internal static string EG_MWDI_MAX_TIME_DIFF {
            get {
                return ResourceManager.GetString("EG_MWDI_MAX_TIME_DIFF", resourceCulture);
            }
        }

        internal static string ElectronicSealActivation {
            get {
                return ResourceManager.GetString("ElectronicSealActivation", resourceCulture);
            }
        }

        internal static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }

        internal static string EncriptionKey {
            get {
                return ResourceManager.GetString("EncriptionKey", resourceCulture);
            }
        }

        internal static string EndDateTimeInterval {
            get {
                return ResourceManager.GetString("EndDateTimeInterval", resourceCulture);
            }
        }

        internal static string EnteringValuesIntoTextField {
            get {
                return ResourceManager.GetString("EnteringValuesIntoTextField", resourceCulture);
            }
        }

        internal static string EnterMdiNumbers {
            get {
                return ResourceManager.GetString("EnterMdiNumbers", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_AUTHENTICATION_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_AUTHENTICATION_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_ID {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_ID", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_KEYS_LIMIT_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_KEYS_LIMIT_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_KEYS_REMAINING_VALIDITY_PERIOD_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_KEYS_REMAINING_VALIDITY_PERIOD_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_KEYS_STATUS_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_KEYS_STATUS_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_PROTECTION_CONTOUR_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_PROTECTION_CONTOUR_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_CIPS_PROTECTION_LINE_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_CIPS_PROTECTION_LINE_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ACCESS_INCOMING_DEVICE_NETWORK_ADDRESS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ACCESS_INCOMING_DEVICE_NETWORK_ADDRESS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ACCESS_PHYSICAL_INTERFACE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ACCESS_PHYSICAL_INTERFACE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ACCESS_RESULT {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ACCESS_RESULT", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ACCESS_USER_NUMBER {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ACCESS_USER_NUMBER", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_AGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_AGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_AGS_METER_INDEX {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_AGS_METER_INDEX", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ALARM_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ALARM_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_CDS_PARAMETERS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_CDS_PARAMETERS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ERASE_DATA_DATATYPE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ERASE_DATA_DATATYPE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_EWCDS_PARAMETERS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_EWCDS_PARAMETERS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_GSMMODULE_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_GSMMODULE_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_IDCS_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_IDCS_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_IDCS_STATE_CHANGE_STATE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_IDCS_STATE_CHANGE_STATE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_MWDI_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_MWDI_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ON_OFF_EVENT_TYPE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ON_OFF_EVENT_TYPE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ON_OFF_ON_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ON_OFF_ON_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_ON_OFF_VERSION {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_ON_OFF_VERSION", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_POWER_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_POWER_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_PROFILES_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_PROFILES_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_SELFTEST_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_SELFTEST_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_TARIFFS_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_TARIFFS_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_TASKS_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_TASKS_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_TIME_CORR_CORRECTION_INTERFACE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_TIME_CORR_CORRECTION_INTERFACE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_TIME_CORR_CORRECTION_VALUE {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_TIME_CORR_CORRECTION_VALUE", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_TIME_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_TIME_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_USERS_SETTINGS_FLAGS {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_USERS_SETTINGS_FLAGS", resourceCulture);
            }
        }

        internal static string EP_CEA_OLP_WRITE_TIME_OLD_TIME {
            get {
                return ResourceManager.GetString("EP_CEA_OLP_WRITE_TIME_OLD_TIME", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_AUTHENTICATION_VALUE_Failed {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_AUTHENTICATION_VALUE_Failed", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_AUTHENTICATION_VALUE_Success {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_AUTHENTICATION_VALUE_Success", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_KEYS_STATUS_VALUE_ConnectionFailure {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_KEYS_STATUS_VALUE_ConnectionFailure", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_KEYS_STATUS_VALUE_None {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_KEYS_STATUS_VALUE_None", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_KEYS_STATUS_VALUE_Success {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_KEYS_STATUS_VALUE_Success", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_Closed {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_Closed", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_NotSupported {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_NotSupported", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_Open {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_LINE_DEFENSE_Open", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_Arming {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_Arming", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_Off {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_Off", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_On {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_CONTOUR_VALUE_On", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_LINE_VALUE_ClosedActive {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_LINE_VALUE_ClosedActive", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_LINE_VALUE_ClosedIdle {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_LINE_VALUE_ClosedIdle", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_LINE_VALUE_OpenActive {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_LINE_VALUE_OpenActive", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_LINE_VALUE_OpenIdle {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_LINE_VALUE_OpenIdle", resourceCulture);
            }
        }

        internal static string EPV_CEA_CIPS_PROTECTION_LINE_VALUE_Unknown {
            get {
                return ResourceManager.GetString("EPV_CEA_CIPS_PROTECTION_LINE_VALUE_Unknown", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_GSM_module {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_GSM_module", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_RS485_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_RS485_1", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_RS485_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_RS485_2", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_TCP_GPRS_3G_4G {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_TCP_GPRS_3G_4G", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_TCP_port_5205 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_TCP_port_5205", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_USB {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_PHYSICAL_INTERFACE_CE805M_USB", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_RESULT_Failure {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_RESULT_Failure", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ACCESS_RESULT_Success {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ACCESS_RESULT_Success", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_AccountingGroupParametersChanged {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_AccountingGroupParametersChanged", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterAddedToAccountingGroup {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterAddedToAccountingGroup", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterEnergyExportFlagSet {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterEnergyExportFlagSet", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterEnergyExportFlagUnset {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterEnergyExportFlagUnset", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterRemovedFromAccountingGroup {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_EVENT_TYPE_MeterRemovedFromAccountingGroup", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_1", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_128", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_16", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_2", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_32 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_32", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_4", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_64 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_64", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_ACCOUNT_GROUP_FLAGS_8", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_FLAGS_131072 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_FLAGS_131072", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_FLAGS_262144 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_FLAGS_262144", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_AGS_FLAGS_65536 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_AGS_FLAGS_65536", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_1", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_1024", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_134217728 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_134217728", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16384 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16384", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16777216 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_16777216", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_2", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_2048 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_2048", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_256 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_256", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_32768 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_32768", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_33554432 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_33554432", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_4", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_4096 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_4096", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_512 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_512", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_67108864 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_67108864", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_8", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_8192 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ALARM_SETTINGS_FLAGS_8192", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1024", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1048576 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_1048576", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_128", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_131072 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_131072", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_134217728 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_134217728", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_16", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_2", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_256 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_256", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_262144 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_262144", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_32 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_32", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_32768 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_32768", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_4", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_4096 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_4096", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_512 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_512", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_524288 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_524288", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_64 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_64", resourceCulture);
            }
        }

        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_65536 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_65536", resourceCulture);
            }
        }
    }
}
