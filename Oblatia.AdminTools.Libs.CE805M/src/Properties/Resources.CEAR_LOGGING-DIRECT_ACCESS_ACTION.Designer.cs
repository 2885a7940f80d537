namespace Oblatia.AdminTools.Libs.CE805M.Properties {
    using System;
    
    
    internal partial class Resources {
        
        internal static string CEAR_LOGGING_PARAMETERS_EXCHANGE {
            get {
                return ResourceManager.GetString("CEAR_LOGGING_PARAMETERS_EXCHANGE", resourceCulture);
            }
        }
        
        internal static string CEAR_LOGGING_PARAMETERS_NERO_3 {
            get {
                return ResourceManager.GetString("CEAR_LOGGING_PARAMETERS_NERO_3", resourceCulture);
            }
        }
        
        internal static string CEAR_MAX_PACKET_S {
            get {
                return ResourceManager.GetString("CEAR_MAX_PACKET_S", resourceCulture);
            }
        }
        
        internal static string CEAR_METERS_EXCHANGE_BAN {
            get {
                return ResourceManager.GetString("CEAR_METERS_EXCHANGE_BAN", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MISSING_MODEM {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MISSING_MODEM", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE831C1_03 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE831C1_03", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE832C5 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE832C5", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE836C1 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE836C1", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE838 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE838", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE850 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE850", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_CE860 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_CE860", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_MODEM_WISUN {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_MODEM_WISUN", resourceCulture);
            }
        }
        
        internal static string CEAR_MODEMS_TIMEOUTS_ROUTER_NERO_3 {
            get {
                return ResourceManager.GetString("CEAR_MODEMS_TIMEOUTS_ROUTER_NERO_3", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_1_PHASE_METER_DLMS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_1_PHASE_METER_DLMS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_3_PHASE_METER_DLMS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_3_PHASE_METER_DLMS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_ATOM_1 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_ATOM_1", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_ATOM_3 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_ATOM_3", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE100 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE100", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE102_R5_1 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE102_R5_1", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE201 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE201", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE207 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE207", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE207_SPDS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE207_SPDS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE207_UNB {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE207_UNB", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE208_BY {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE208_BY", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE208_DLP {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE208_DLP", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE208_IEC {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE208_IEC", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE208_SMP {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE208_SMP", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE208_SPDS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE208_SPDS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE210 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE210", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE300 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE300", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE301 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE301", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE303 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE303", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE307 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE307", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE307_R33 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE307_R33", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE307_SPDS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE307_SPDS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE307_UNB {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE307_UNB", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE308_DLP {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE308_DLP", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE308_IEC {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE308_IEC", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE308_SMP {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE308_SMP", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE308_SPDS {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE308_SPDS", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE310 {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE310", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDI_DFLT_PASSWORD_CE318_BY {
            get {
                return ResourceManager.GetString("CEAR_MWDI_DFLT_PASSWORD_CE318_BY", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDIS_SNS_CONTROL {
            get {
                return ResourceManager.GetString("CEAR_MWDIS_SNS_CONTROL", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDIS_SNS_TRUNCATE_END {
            get {
                return ResourceManager.GetString("CEAR_MWDIS_SNS_TRUNCATE_END", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDIS_SNS_TRUNCATE_START {
            get {
                return ResourceManager.GetString("CEAR_MWDIS_SNS_TRUNCATE_START", resourceCulture);
            }
        }
        
        internal static string CEAR_MWDIS_SNS_TRUNCATE_USAGE {
            get {
                return ResourceManager.GetString("CEAR_MWDIS_SNS_TRUNCATE_USAGE", resourceCulture);
            }
        }
        
        internal static string CEAR_POW_RD_ARC {
            get {
                return ResourceManager.GetString("CEAR_POW_RD_ARC", resourceCulture);
            }
        }
        
        internal static string CEAR_RD_TOT_ARC {
            get {
                return ResourceManager.GetString("CEAR_RD_TOT_ARC", resourceCulture);
            }
        }
        
        internal static string CEAR_REL_CONF_CONTROL {
            get {
                return ResourceManager.GetString("CEAR_REL_CONF_CONTROL", resourceCulture);
            }
        }
        
        internal static string CEAR_REL_ST_RD_ARC {
            get {
                return ResourceManager.GetString("CEAR_REL_ST_RD_ARC", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_DOWNLOADING_FIRMWARE {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_DOWNLOADING_FIRMWARE", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_HOUR_FIRMWARE_CHECKING {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_HOUR_FIRMWARE_CHECKING", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_HOUR_SENDING_LOGS {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_HOUR_SENDING_LOGS", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_IP_ADDRESS", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_LOG_POSTING_END_DATE {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_LOG_POSTING_END_DATE", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_FIRMWARE_DOWNLOADING {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_FIRMWARE_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_SENDING_LOGS {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_SENDING_LOGS", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_PORT_REMOTE_SERVER {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_PORT_REMOTE_SERVER", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_PORT_SERVER {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_PORT_SERVER", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_USER_PASSWORD {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_USER_PASSWORD", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_CLIENT_PARAMS_USERNAME {
            get {
                return ResourceManager.GetString("CEAR_SSH_CLIENT_PARAMS_USERNAME", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_SERVER_PARAMS_ADDRESSES {
            get {
                return ResourceManager.GetString("CEAR_SSH_SERVER_PARAMS_ADDRESSES", resourceCulture);
            }
        }
        
        internal static string CEAR_SSH_SERVER_PARAMS_TCP_PORT {
            get {
                return ResourceManager.GetString("CEAR_SSH_SERVER_PARAMS_TCP_PORT", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_ADVANCED_SPECTRUM_MANAGEMENT {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_ADVANCED_SPECTRUM_MANAGEMENT", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_BEACON_TEST {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_BEACON_TEST", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_CHANNEL {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_CHANNEL", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_COUNTRY_CODE {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_COUNTRY_CODE", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_DHCP_RANGE_END {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_DHCP_RANGE_END", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_DHCP_RANGE_START {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_DHCP_RANGE_START", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_DYNAMIC_FREQUENCY_SELECTION {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_DYNAMIC_FREQUENCY_SELECTION", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_ENCRYPTION_KEY {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_ENCRYPTION_KEY", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_HIDE_SSID {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_HIDE_SSID", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_IP_ADDRESS {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_IP_ADDRESS", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_SSID {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_SSID", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_SUBNET_MASK {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_SUBNET_MASK", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_SUPPORT_TKIP {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_SUPPORT_TKIP", resourceCulture);
            }
        }
        
        internal static string CEAR_WIFI_PARAMETERS_WORK_MODE {
            get {
                return ResourceManager.GetString("CEAR_WIFI_PARAMETERS_WORK_MODE", resourceCulture);
            }
        }
        
        internal static string DalnoVoConnectionState {
            get {
                return ResourceManager.GetString("DalnoVoConnectionState", resourceCulture);
            }
        }
        
        internal static string DalnoVoConnectionStatusChangeDateTime {
            get {
                return ResourceManager.GetString("DalnoVoConnectionStatusChangeDateTime", resourceCulture);
            }
        }
        
        internal static string ChannelNumber {
            get {
                return ResourceManager.GetString("ChannelNumber", resourceCulture);
            }
        }
        
        internal static string CheckAndDownload {
            get {
                return ResourceManager.GetString("CheckAndDownload", resourceCulture);
            }
        }
        
        internal static string CheckDownloadAndInstall {
            get {
                return ResourceManager.GetString("CheckDownloadAndInstall", resourceCulture);
            }
        }
        
        internal static string CipfGroup {
            get {
                return ResourceManager.GetString("CipfGroup", resourceCulture);
            }
        }
        
        internal static string Client {
            get {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }
        
        internal static string ClientSshGroup {
            get {
                return ResourceManager.GetString("ClientSshGroup", resourceCulture);
            }
        }
        
        internal static string ClosedUnused {
            get {
                return ResourceManager.GetString("ClosedUnused", resourceCulture);
            }
        }
        
        internal static string ClosedUsed {
            get {
                return ResourceManager.GetString("ClosedUsed", resourceCulture);
            }
        }
        
        internal static string CollectionDepth {
            get {
                return ResourceManager.GetString("CollectionDepth", resourceCulture);
            }
        }
        
        internal static string command {
            get {
                return ResourceManager.GetString("command", resourceCulture);
            }
        }
        
        internal static string commandAndTcp {
            get {
                return ResourceManager.GetString("commandAndTcp", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_ExectionError {
            get {
                return ResourceManager.GetString("CommandExecutionResult_ExectionError", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_ExectuionNotRequired {
            get {
                return ResourceManager.GetString("CommandExecutionResult_ExectuionNotRequired", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_LoadRelayTurnedOff {
            get {
                return ResourceManager.GetString("CommandExecutionResult_LoadRelayTurnedOff", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_LoadRelayTurnedOn {
            get {
                return ResourceManager.GetString("CommandExecutionResult_LoadRelayTurnedOn", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_LoadRelayTurnOffPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_LoadRelayTurnOffPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_LoadRelayTurnOnPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_LoadRelayTurnOnPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay1TurnedOff {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay1TurnedOff", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay1TurnedOn {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay1TurnedOn", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay1TurnOffPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay1TurnOffPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay1TurnOnPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay1TurnOnPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay2TurnedOff {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay2TurnedOff", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay2TurnedOnPermitted {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay2TurnedOnPermitted", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay2TurnOffPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay2TurnOffPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_Relay2TurnOnPermitPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_Relay2TurnOnPermitPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_RelayControlLocked {
            get {
                return ResourceManager.GetString("CommandExecutionResult_RelayControlLocked", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_SignallingRelayTurnedOff {
            get {
                return ResourceManager.GetString("CommandExecutionResult_SignallingRelayTurnedOff", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_SignallingRelayTurnedOn {
            get {
                return ResourceManager.GetString("CommandExecutionResult_SignallingRelayTurnedOn", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_SignallingRelayTurnOffPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_SignallingRelayTurnOffPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionResult_SignallingRelayTurnOnPlanned {
            get {
                return ResourceManager.GetString("CommandExecutionResult_SignallingRelayTurnOnPlanned", resourceCulture);
            }
        }
        
        internal static string CommandExecutionTime {
            get {
                return ResourceManager.GetString("CommandExecutionTime", resourceCulture);
            }
        }
        
        internal static string CommunicationEvents {
            get {
                return ResourceManager.GetString("CommunicationEvents", resourceCulture);
            }
        }
        
        internal static string CommunicationModuleStatus {
            get {
                return ResourceManager.GetString("CommunicationModuleStatus", resourceCulture);
            }
        }
        
        internal static string CommunicationQuality {
            get {
                return ResourceManager.GetString("CommunicationQuality", resourceCulture);
            }
        }
        
        internal static string CommunicationQualityGroup {
            get {
                return ResourceManager.GetString("CommunicationQualityGroup", resourceCulture);
            }
        }
        
        internal static string CommunicationQualityStatisticsGroup {
            get {
                return ResourceManager.GetString("CommunicationQualityStatisticsGroup", resourceCulture);
            }
        }
        
        internal static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        
        internal static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        internal static string ConnectingToServer {
            get {
                return ResourceManager.GetString("ConnectingToServer", resourceCulture);
            }
        }
        
        internal static string ConnTestingServer {
            get {
                return ResourceManager.GetString("ConnTestingServer", resourceCulture);
            }
        }
        
        internal static string CountAllConnectedDevices {
            get {
                return ResourceManager.GetString("CountAllConnectedDevices", resourceCulture);
            }
        }
        
        internal static string CSD {
            get {
                return ResourceManager.GetString("CSD", resourceCulture);
            }
        }
        
        internal static string CsdCommunicationProtocol {
            get {
                return ResourceManager.GetString("CsdCommunicationProtocol", resourceCulture);
            }
        }
        
        internal static string CsdConnectionState {
            get {
                return ResourceManager.GetString("CsdConnectionState", resourceCulture);
            }
        }
        
        internal static string CsdConnectionStatusChangeDateTime {
            get {
                return ResourceManager.GetString("CsdConnectionStatusChangeDateTime", resourceCulture);
            }
        }
        
        internal static string CsdParametersGroup {
            get {
                return ResourceManager.GetString("CsdParametersGroup", resourceCulture);
            }
        }
        
        internal static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        internal static string CurrentA {
            get {
                return ResourceManager.GetString("CurrentA", resourceCulture);
            }
        }
        
        internal static string CurrentB {
            get {
                return ResourceManager.GetString("CurrentB", resourceCulture);
            }
        }
        
        internal static string CurrentC {
            get {
                return ResourceManager.GetString("CurrentC", resourceCulture);
            }
        }
        
        internal static string CurrentHost {
            get {
                return ResourceManager.GetString("CurrentHost", resourceCulture);
            }
        }
        
        internal static string CurrentRelatedEvents {
            get {
                return ResourceManager.GetString("CurrentRelatedEvents", resourceCulture);
            }
        }
        
        internal static string CurrentStatus {
            get {
                return ResourceManager.GetString("CurrentStatus", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_Absent {
            get {
                return ResourceManager.GetString("CurrentStatus_Absent", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_AutoAddFailed {
            get {
                return ResourceManager.GetString("CurrentStatus_AutoAddFailed", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_Available {
            get {
                return ResourceManager.GetString("CurrentStatus_Available", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_Confirmed {
            get {
                return ResourceManager.GetString("CurrentStatus_Confirmed", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_Decommissioned {
            get {
                return ResourceManager.GetString("CurrentStatus_Decommissioned", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_ModemFound {
            get {
                return ResourceManager.GetString("CurrentStatus_ModemFound", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_PendingConfirmation {
            get {
                return ResourceManager.GetString("CurrentStatus_PendingConfirmation", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_RegistrationFailed {
            get {
                return ResourceManager.GetString("CurrentStatus_RegistrationFailed", resourceCulture);
            }
        }
        
        internal static string CurrentStatus_TemporarilyUnavailable {
            get {
                return ResourceManager.GetString("CurrentStatus_TemporarilyUnavailable", resourceCulture);
            }
        }
        
        internal static string CustomerId {
            get {
                return ResourceManager.GetString("CustomerId", resourceCulture);
            }
        }
        
        internal static string DataTypeCurrent {
            get {
                return ResourceManager.GetString("DataTypeCurrent", resourceCulture);
            }
        }
        
        internal static string DataTypeEndOfDay {
            get {
                return ResourceManager.GetString("DataTypeEndOfDay", resourceCulture);
            }
        }
        
        internal static string DataTypeEndOfMonth {
            get {
                return ResourceManager.GetString("DataTypeEndOfMonth", resourceCulture);
            }
        }
        
        internal static string DataTypeParameters {
            get {
                return ResourceManager.GetString("DataTypeParameters", resourceCulture);
            }
        }
        
        internal static string DataTypeProfile {
            get {
                return ResourceManager.GetString("DataTypeProfile", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_DateTime {
            get {
                return ResourceManager.GetString("DATE_TIME_DateTime", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_DateTimeUtc {
            get {
                return ResourceManager.GetString("DATE_TIME_DateTimeUtc", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_DayOfWeek {
            get {
                return ResourceManager.GetString("DATE_TIME_DayOfWeek", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_DayOfWeekUtc {
            get {
                return ResourceManager.GetString("DATE_TIME_DayOfWeekUtc", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_Name {
            get {
                return ResourceManager.GetString("DATE_TIME_Name", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_Offset {
            get {
                return ResourceManager.GetString("DATE_TIME_Offset", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_TimeZone {
            get {
                return ResourceManager.GetString("DATE_TIME_TimeZone", resourceCulture);
            }
        }
        
        internal static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        internal static string DaysUntilKeyExpiration {
            get {
                return ResourceManager.GetString("DaysUntilKeyExpiration", resourceCulture);
            }
        }
        
        internal static string DefaultPasswordsGroup {
            get {
                return ResourceManager.GetString("DefaultPasswordsGroup", resourceCulture);
            }
        }
        
        internal static string DeleteAllData {
            get {
                return ResourceManager.GetString("DeleteAllData", resourceCulture);
            }
        }
        
        internal static string DeleteAllProfiles {
            get {
                return ResourceManager.GetString("DeleteAllProfiles", resourceCulture);
            }
        }
        
        internal static string DeleteMeters {
            get {
                return ResourceManager.GetString("DeleteMeters", resourceCulture);
            }
        }
        
        internal static string Denied {
            get {
                return ResourceManager.GetString("Denied", resourceCulture);
            }
        }
        
        internal static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        internal static string Dhcp {
            get {
                return ResourceManager.GetString("Dhcp", resourceCulture);
            }
        }
        
        internal static string DiagnosticInfo {
            get {
                return ResourceManager.GetString("DiagnosticInfo", resourceCulture);
            }
        }
        
        internal static string Direct {
            get {
                return ResourceManager.GetString("Direct", resourceCulture);
            }
        }
        
        internal static string DIRECT_ACCESS_ACTION_Close_direct_access {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_ACTION_Close_direct_access", resourceCulture);
            }
        }
        
        internal static string DIRECT_ACCESS_ACTION_Open_direct_access {
            get {
                return ResourceManager.GetString("DIRECT_ACCESS_ACTION_Open_direct_access", resourceCulture);
            }
        }
    }
}
