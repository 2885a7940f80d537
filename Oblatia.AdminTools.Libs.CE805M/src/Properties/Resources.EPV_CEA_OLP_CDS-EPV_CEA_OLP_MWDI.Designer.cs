namespace Oblatia.AdminTools.Libs.CE805M.Properties {
    internal partial class Resources {
        
        internal static string EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_CDS_PARAMETERS_FLAGS_8", resourceCulture);
            }
        }
        
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseAllData {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseAllData", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseAllProfiles {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseAllProfiles", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCircuitParameters {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCircuitParameters", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCommercialLoadProfile {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCommercialLoadProfile", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseConnectedDeviceLogs {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseConnectedDeviceLogs", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCurrentTotals {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCurrentTotals", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseDailyConsumption {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseDailyConsumption", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseDailyTotals {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseDailyTotals", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMainAndAlternativeMWDIRoutes {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMainAndAlternativeMWDIRoutes", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterLogs {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterLogs", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterReplacementData {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterReplacementData", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMonthlyConsumption {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMonthlyConsumption", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMonthlyTotals {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMonthlyTotals", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseOwnUSPDLog {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseOwnUSPDLog", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_ErasePlugAndPlayLog {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_ErasePlugAndPlayLog", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_ErasePowerMaximums {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_ErasePowerMaximums", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseRouteNumbers {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseRouteNumbers", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseTechnicalLoadProfile {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseTechnicalLoadProfile", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseValueLogData {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseValueLogData", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_1024", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_128", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16384 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16384", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16777216 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_16777216", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2048 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2048", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2147483648 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_2147483648", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_256 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_256", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_268435456 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_268435456", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_32 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_32", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_32768 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_32768", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_4", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_4096 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_4096", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_512 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_512", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_536870912 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_536870912", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_64 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_64", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8192 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8192", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8388608 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_EWCDS_PARAMETERS_FLAGS_8388608", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_0 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_0", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1024", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1048576 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1048576", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1073741824 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_1073741824", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_128", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_134217728 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_134217728", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16384 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16384", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16777216 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_16777216", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2048 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2048", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2097152 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_2097152", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_256 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_256", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_262144 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_262144", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_268435456 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_268435456", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_32 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_32", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_32768 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_32768", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_33554432 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_33554432", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_4", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_4096 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_4096", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_512 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_512", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_524288 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_524288", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_536870912 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_536870912", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_64 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_64", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_65536 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_65536", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_67108864 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_67108864", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8192 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8192", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8388608 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GENERAL_SETTINGS_CE805M_FLAGS_8388608", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1024", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1048576 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_1048576", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_128", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_131072 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_131072", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16384 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16384", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16777216 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_16777216", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2048 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2048", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2097152 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_2097152", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_256 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_256", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_262144 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_262144", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_32 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_32", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_32768 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_32768", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_33554432 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_33554432", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4096 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4096", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4194304 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_4194304", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_512 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_512", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_524288 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_524288", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_64 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_64", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_65536 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_65536", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_8 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_8", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_8192 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_GSMMODULE_SETTINGS_FLAGS_8192", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_SETTINGS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_SETTINGS_FLAGS_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_SETTINGS_FLAGS_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_SETTINGS_FLAGS_2", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_0 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_0", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_2 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_2", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_3 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_3", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_4 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_4", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_5 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_5", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_6 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_6", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_7 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_CHANNEL_7", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_STATE_False {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_STATE_False", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_IDCS_STATE_CHANGE_STATE_True {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_IDCS_STATE_CHANGE_STATE_True", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1024 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1024", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1048576 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1048576", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1073741824 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_1073741824", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_128 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_128", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_131072 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_131072", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_134217728 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_134217728", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_16 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_16", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_16384 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_16384", resourceCulture);
            }
        }
        internal static string EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_2048 {
            get {
                return ResourceManager.GetString("EPV_CEA_OLP_MWDI_SETTINGS_FLAGS_2048", resourceCulture);
            }
        }
    }
}
