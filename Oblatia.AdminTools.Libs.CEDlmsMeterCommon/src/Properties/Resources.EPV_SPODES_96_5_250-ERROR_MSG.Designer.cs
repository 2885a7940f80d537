namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {

        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_71_67 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_71_67", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_73_69 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_73_69", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_77_73 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_77_73", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_79_75 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_79_75", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_83_79 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_83_79", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_85_81 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_85_81", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_89_85 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_89_85", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_91_87 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_91_87", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_95_91 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_95_91", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_97_93 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_97_93", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_DalnovoClientMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_DalnovoClientMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_ClientModeInInternetMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_ClientModeInInternetMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_Disabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_Disabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_NiddConfiguredMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_NiddConfiguredMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_NiddOperatingMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_NiddOperatingMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_NoGprsConnection {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_NoGprsConnection", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_RegisteredOnDalnovo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_RegisteredOnDalnovo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_ServerModeInInternetMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_ServerModeInInternetMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_StaticIpMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_StaticIpMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_TcpConnectedInClientMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_TcpConnectedInClientMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_TcpConnectedInServerMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_TcpConnectedInServerMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_TcpConnectedInServerModeClienConnected {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_TcpConnectedInServerModeClienConnected", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_TcpConnectedInServerModePortOpened {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_TcpConnectedInServerModePortOpened", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Gprs_TcpInDalnovoMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Gprs_TcpInDalnovoMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_1800 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_1800", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_1900 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_1900", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_850 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_850", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_900 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_900", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_20 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_20", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_3 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_3", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_31 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_31", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_38 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_38", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_4", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_5 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_5", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_7 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_7", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_LTE_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_LTE_8", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_GsmCurrentFrequencyRange_NotDefined {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_GsmCurrentFrequencyRange_NotDefined", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_HttpLoader_ApplyingFirmware {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_HttpLoader_ApplyingFirmware", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_HttpLoader_Disabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_HttpLoader_Disabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_HttpLoader_DownloadingFirmware {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_HttpLoader_DownloadingFirmware", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_HttpLoader_Enabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_HttpLoader_Enabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_IsSimCardChipDetected_Detected {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_IsSimCardChipDetected_Detected", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_IsSimCardChipDetected_Undetected {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_IsSimCardChipDetected_Undetected", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_ModuleDeniedRegistrationByOperator {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_ModuleDeniedRegistrationByOperator", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_ModuleDeniedRegistrationByOperator1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_ModuleDeniedRegistrationByOperator1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_ModuleSearchingNetworkForConnect {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_ModuleSearchingNetworkForConnect", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_MqttClient_Disabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_MqttClient_Disabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_MqttClient_Enabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_MqttClient_Enabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_DamagedSimCard {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_DamagedSimCard", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_FullNetworkScanMode {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_FullNetworkScanMode", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_NetworkSearch {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_NetworkSearch", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_NoSimCard {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_NoSimCard", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_NoSimCardOrPinCodeRequired {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_NoSimCardOrPinCodeRequired", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_NotRegistered {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_NotRegistered", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_Registered {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_Registered", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredInCatM1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredInCatM1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredInGsm {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredInGsm", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredInNbIoT {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredInNbIoT", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredInNbIoTUsingNidd {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredInNbIoTUsingNidd", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredIpReceivedInCatM1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredIpReceivedInCatM1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredIpReceivedInGsm {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredIpReceivedInGsm", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegisteredIpReceivedInNbIoT {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegisteredIpReceivedInNbIoT", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RegistrationRejected {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RegistrationRejected", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_RoamingRegistration {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_RoamingRegistration", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_NetworkRegistration_UnknownError {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_NetworkRegistration_UnknownError", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_SimCardBalanceStatus_BalanceBelowThreshold {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_SimCardBalanceStatus_BalanceBelowThreshold", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_SimCardBalanceStatus_BalanceCheckFunctionDisabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_SimCardBalanceStatus_BalanceCheckFunctionDisabled", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_SimCardBalanceStatus_ErrorDecodingBalanceMessage {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_SimCardBalanceStatus_ErrorDecodingBalanceMessage", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_SimCardBalanceStatus_FunctionEnabledBalanceOverThreshold {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_SimCardBalanceStatus_FunctionEnabledBalanceOverThreshold", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_0_NumberOfRestartsAfterPowerOn_FF {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_0_NumberOfRestartsAfterPowerOn_FF", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_0_RestartReason_PowerOn {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_0_RestartReason_PowerOn", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_0_RestartReason_SoftwareRestart {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_0_RestartReason_SoftwareRestart", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_0_RestartReason_WatchDog {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_0_RestartReason_WatchDog", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_0_TypeOfVal_ModuleRestartInfo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_0_TypeOfVal_ModuleRestartInfo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_1_Result_Fail {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_1_Result_Fail", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_1_Result_Success {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_1_Result_Success", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_1_TypeOfVal_NetworkRegistrationInfo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_1_TypeOfVal_NetworkRegistrationInfo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_2_NodeShortAddress_FFFF {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_2_NodeShortAddress_FFFF", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_2_TypeOfVal_NetworkPathInfo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_2_TypeOfVal_NetworkPathInfo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_3_TypeOfVal_RoutTableUpdate {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_3_TypeOfVal_RoutTableUpdate", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_4_IncomingTrafficSincePreviousSelfTest_MoreThanFFF {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_4_IncomingTrafficSincePreviousSelfTest_MoreThanFFF", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_4_IncomingTrafficSincePreviousSelfTest_NoConnectionNoTraffic {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_4_IncomingTrafficSincePreviousSelfTest_NoConnectionNoTraffic", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_4_OutputTrafficSincePreviousSelfTest_MoreThanFFF {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_4_OutputTrafficSincePreviousSelfTest_MoreThanFFF", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_4_OutputTrafficSincePreviousSelfTest_NoConnectionNoTraffic {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_4_OutputTrafficSincePreviousSelfTest_NoConnectionNoTraffic", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_4_TypeOfVal_SelfTestInfo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_4_TypeOfVal_SelfTestInfo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_250_255_Type_5_TypeOfVal_NetworkDiscoveryInfo {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Type_5_TypeOfVal_NetworkDiscoveryInfo", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2G {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2G", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2G3G4G {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2G3G4G", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2G4G {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2G4G", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2GNbIoT {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2GNbIoT", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2GRf {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2GRf", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_251_255_CommChannel_Gsm2GRfPlc {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.251.255_CommChannel_Gsm2GRfPlc", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_0 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_0", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_1024 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_1024", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_128 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_128", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_16 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_16", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_16384 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_16384", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_2", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_2048 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_2048", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_256 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_256", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_32 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_32", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_32768 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_32768", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_4", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_4096 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_4096", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_512 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_512", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_64 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_64", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_8", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_5_4_255_8192 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.4.255_8192", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_6_1_255_0 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.6.1.255_0", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_6_1_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.6.1.255_1", resourceCulture);
            }
        }
        
        public static string EPV_SPODES_0_0_96_6_1_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.6.1.255_2", resourceCulture);
            }
        }
        
        public static string ERR_MSG_NO_RECORDS_FOUND {
            get {
                return ResourceManager.GetString("ERR_MSG_NO_RECORDS_FOUND", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_AUTHENTICATION_KEY {
            get {
                return ResourceManager.GetString("ERROR_MSG_AUTHENTICATION_KEY", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_DEVICE_POINT_LENGTH {
            get {
                return ResourceManager.GetString("ERROR_MSG_DEVICE_POINT_LENGTH", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_DEVICE_POINT_MASK {
            get {
                return ResourceManager.GetString("ERROR_MSG_DEVICE_POINT_MASK", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("ERROR_MSG_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_LIMITER_POWER {
            get {
                return ResourceManager.GetString("ERROR_MSG_LIMITER_POWER", resourceCulture);
            }
        }
        
        public static string ERROR_MSG_MASTER_KEY {
            get {
                return ResourceManager.GetString("ERROR_MSG_MASTER_KEY", resourceCulture);
            }
        }
    }
}
