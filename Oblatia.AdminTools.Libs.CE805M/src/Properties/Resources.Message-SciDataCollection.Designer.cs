namespace Oblatia.AdminTools.Libs.CE805M.Properties {
    internal partial class Resources {
        
        internal static string Message_TheListIsEmpty {
            get {
                return ResourceManager.GetString("Message_TheListIsEmpty", resourceCulture);
            }
        }
        
        internal static string MeterCommunicationModule {
            get {
                return ResourceManager.GetString("MeterCommunicationModule", resourceCulture);
            }
        }
        
        internal static string MetersList {
            get {
                return ResourceManager.GetString("MetersList", resourceCulture);
            }
        }
        
        internal static string MeterType {
            get {
                return ResourceManager.GetString("MeterType", resourceCulture);
            }
        }
        
        internal static string MeterType_Atom_1 {
            get {
                return ResourceManager.GetString("MeterType_Atom_1", resourceCulture);
            }
        }
        
        internal static string MeterType_Atom_3 {
            get {
                return ResourceManager.GetString("MeterType_Atom_3", resourceCulture);
            }
        }
        
        internal static string MeterType_CE100 {
            get {
                return ResourceManager.GetString("MeterType_CE100", resourceCulture);
            }
        }
        
        internal static string MeterType_CE102_R5_1 {
            get {
                return ResourceManager.GetString("MeterType_CE102_R5_1", resourceCulture);
            }
        }
        
        internal static string MeterType_CE102_R5_S6_S7_R8_R8Q {
            get {
                return ResourceManager.GetString("MeterType_CE102_R5_S6_S7_R8_R8Q", resourceCulture);
            }
        }
        
        internal static string MeterType_CE102_S7_J_v10 {
            get {
                return ResourceManager.GetString("MeterType_CE102_S7_J_v10", resourceCulture);
            }
        }
        
        internal static string MeterType_CE102_S7_J_v6 {
            get {
                return ResourceManager.GetString("MeterType_CE102_S7_J_v6", resourceCulture);
            }
        }
        
        internal static string MeterType_CE102M {
            get {
                return ResourceManager.GetString("MeterType_CE102M", resourceCulture);
            }
        }
        
        internal static string MeterType_CE201_v21_plus {
            get {
                return ResourceManager.GetString("MeterType_CE201_v21_plus", resourceCulture);
            }
        }
        
        internal static string MeterType_CE201_v8 {
            get {
                return ResourceManager.GetString("MeterType_CE201_v8", resourceCulture);
            }
        }
        
        internal static string MeterType_CE205 {
            get {
                return ResourceManager.GetString("MeterType_CE205", resourceCulture);
            }
        }
        
        internal static string MeterType_CE207_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE207_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE207_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE207_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208_DLMS {
            get {
                return ResourceManager.GetString("MeterType_CE208_DLMS", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208_DLP {
            get {
                return ResourceManager.GetString("MeterType_CE208_DLP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208_IEC {
            get {
                return ResourceManager.GetString("MeterType_CE208_IEC", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE208_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE208_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208BY_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE208BY_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE208BY_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE208BY_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE210 {
            get {
                return ResourceManager.GetString("MeterType_CE210", resourceCulture);
            }
        }
        
        internal static string MeterType_CE301_v4_7 {
            get {
                return ResourceManager.GetString("MeterType_CE301_v4_7", resourceCulture);
            }
        }
        
        internal static string MeterType_CE301_v8_plus {
            get {
                return ResourceManager.GetString("MeterType_CE301_v8_plus", resourceCulture);
            }
        }
        
        internal static string MeterType_CE303_v4_7 {
            get {
                return ResourceManager.GetString("MeterType_CE303_v4_7", resourceCulture);
            }
        }
        
        internal static string MeterType_CE303_v8_plus {
            get {
                return ResourceManager.GetString("MeterType_CE303_v8_plus", resourceCulture);
            }
        }
        
        internal static string MeterType_CE304 {
            get {
                return ResourceManager.GetString("MeterType_CE304", resourceCulture);
            }
        }
        
        internal static string MeterType_CE305 {
            get {
                return ResourceManager.GetString("MeterType_CE305", resourceCulture);
            }
        }
        
        internal static string MeterType_CE306_v10 {
            get {
                return ResourceManager.GetString("MeterType_CE306_v10", resourceCulture);
            }
        }
        
        internal static string MeterType_CE307_R33 {
            get {
                return ResourceManager.GetString("MeterType_CE307_R33", resourceCulture);
            }
        }
        
        internal static string MeterType_CE307_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE307_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE307_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE307_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE308_DLMS {
            get {
                return ResourceManager.GetString("MeterType_CE308_DLMS", resourceCulture);
            }
        }
        
        internal static string MeterType_CE308_DLP {
            get {
                return ResourceManager.GetString("MeterType_CE308_DLP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE308_IEC {
            get {
                return ResourceManager.GetString("MeterType_CE308_IEC", resourceCulture);
            }
        }
        
        internal static string MeterType_CE308_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE308_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE308_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE308_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE310 {
            get {
                return ResourceManager.GetString("MeterType_CE310", resourceCulture);
            }
        }
        
        internal static string MeterType_CE318BY_SMP {
            get {
                return ResourceManager.GetString("MeterType_CE318BY_SMP", resourceCulture);
            }
        }
        
        internal static string MeterType_CE318BY_SPODES {
            get {
                return ResourceManager.GetString("MeterType_CE318BY_SPODES", resourceCulture);
            }
        }
        
        internal static string MeterType_CE6850M_v1_6_2_2 {
            get {
                return ResourceManager.GetString("MeterType_CE6850M_v1_6_2_2", resourceCulture);
            }
        }
        
        internal static string MeterType_CE826 {
            get {
                return ResourceManager.GetString("MeterType_CE826", resourceCulture);
            }
        }
        
        internal static string MeterType_Kaskad_11 {
            get {
                return ResourceManager.GetString("MeterType_Kaskad_11", resourceCulture);
            }
        }
        
        internal static string MeterType_Mirtek_1_phase {
            get {
                return ResourceManager.GetString("MeterType_Mirtek_1_phase", resourceCulture);
            }
        }
        
        internal static string MeterType_Mirtek_3_phase {
            get {
                return ResourceManager.GetString("MeterType_Mirtek_3_phase", resourceCulture);
            }
        }
        
        internal static string MeterType_Modbus_Device {
            get {
                return ResourceManager.GetString("MeterType_Modbus_Device", resourceCulture);
            }
        }
        
        internal static string MeterType_None {
            get {
                return ResourceManager.GetString("MeterType_None", resourceCulture);
            }
        }
        
        internal static string MeterType_Retranslator {
            get {
                return ResourceManager.GetString("MeterType_Retranslator", resourceCulture);
            }
        }
        
        internal static string MeterType_TEM_106 {
            get {
                return ResourceManager.GetString("MeterType_TEM_106", resourceCulture);
            }
        }
        
        internal static string MeterType_СЕ300 {
            get {
                return ResourceManager.GetString("MeterType_СЕ300", resourceCulture);
            }
        }
        
        internal static string MissingOrFaulty {
            get {
                return ResourceManager.GetString("MissingOrFaulty", resourceCulture);
            }
        }
        
        internal static string Mode2G {
            get {
                return ResourceManager.GetString("Mode2G", resourceCulture);
            }
        }
        
        internal static string Mode3G {
            get {
                return ResourceManager.GetString("Mode3G", resourceCulture);
            }
        }
        
        internal static string Mode4G {
            get {
                return ResourceManager.GetString("Mode4G", resourceCulture);
            }
        }
        
        internal static string ModemType {
            get {
                return ResourceManager.GetString("ModemType", resourceCulture);
            }
        }
        
        internal static string ModemTypes_Direct {
            get {
                return ResourceManager.GetString("ModemTypes_Direct", resourceCulture);
            }
        }
        
        internal static string ModemTypes_Inactive {
            get {
                return ResourceManager.GetString("ModemTypes_Inactive", resourceCulture);
            }
        }
        
        internal static string ModemTypes_ModemCE850 {
            get {
                return ResourceManager.GetString("ModemTypes_ModemCE850", resourceCulture);
            }
        }
        
        internal static string ModemTypes_Nero3Router {
            get {
                return ResourceManager.GetString("ModemTypes_Nero3Router", resourceCulture);
            }
        }
        
        internal static string ModemTypes_NotPresent {
            get {
                return ResourceManager.GetString("ModemTypes_NotPresent", resourceCulture);
            }
        }
        
        internal static string ModemTypes_PLCModemCE832C5 {
            get {
                return ResourceManager.GetString("ModemTypes_PLCModemCE832C5", resourceCulture);
            }
        }
        
        internal static string ModemTypes_PLCModemCE838839 {
            get {
                return ResourceManager.GetString("ModemTypes_PLCModemCE838839", resourceCulture);
            }
        }
        
        internal static string ModemTypes_PLCModemCE860 {
            get {
                return ResourceManager.GetString("ModemTypes_PLCModemCE860", resourceCulture);
            }
        }
        
        internal static string ModemTypes_PLCRadioModemCE836C1 {
            get {
                return ResourceManager.GetString("ModemTypes_PLCRadioModemCE836C1", resourceCulture);
            }
        }
        
        internal static string ModemTypes_RadioModemCE831C103 {
            get {
                return ResourceManager.GetString("ModemTypes_RadioModemCE831C103", resourceCulture);
            }
        }
        
        internal static string ModemTypes_WiSUNModem {
            get {
                return ResourceManager.GetString("ModemTypes_WiSUNModem", resourceCulture);
            }
        }
        
        internal static string ModemTypes_WitlinkModem {
            get {
                return ResourceManager.GetString("ModemTypes_WitlinkModem", resourceCulture);
            }
        }
        
        internal static string ModuleIdentifiers {
            get {
                return ResourceManager.GetString("ModuleIdentifiers", resourceCulture);
            }
        }
        
        internal static string Multimedia_64000 {
            get {
                return ResourceManager.GetString("Multimedia_64000", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NetworkOperationMode {
            get {
                return ResourceManager.GetString("NetworkOperationMode", resourceCulture);
            }
        }
        
        internal static string NetworkQualityParameters {
            get {
                return ResourceManager.GetString("NetworkQualityParameters", resourceCulture);
            }
        }
        
        internal static string NetworkRegStatus {
            get {
                return ResourceManager.GetString("NetworkRegStatus", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NotEstablished {
            get {
                return ResourceManager.GetString("NotEstablished", resourceCulture);
            }
        }
        
        internal static string NotUsed {
            get {
                return ResourceManager.GetString("NotUsed", resourceCulture);
            }
        }
        
        internal static string NumberAttemptsPerRequestToSci {
            get {
                return ResourceManager.GetString("NumberAttemptsPerRequestToSci", resourceCulture);
            }
        }
        
        internal static string NumberOfTariffs {
            get {
                return ResourceManager.GetString("NumberOfTariffs", resourceCulture);
            }
        }
        
        internal static string NumberOfUnits {
            get {
                return ResourceManager.GetString("NumberOfUnits", resourceCulture);
            }
        }
        
        internal static string Odd {
            get {
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        internal static string OpenButUsed {
            get {
                return ResourceManager.GetString("OpenButUsed", resourceCulture);
            }
        }
        
        internal static string OpenUnused {
            get {
                return ResourceManager.GetString("OpenUnused", resourceCulture);
            }
        }
        
        internal static string OperatingMode {
            get {
                return ResourceManager.GetString("OperatingMode", resourceCulture);
            }
        }
        
        internal static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        internal static string OperationCode_Authorization {
            get {
                return ResourceManager.GetString("OperationCode_Authorization", resourceCulture);
            }
        }
        
        internal static string OperationCode_CapturingCurrentValues {
            get {
                return ResourceManager.GetString("OperationCode_CapturingCurrentValues", resourceCulture);
            }
        }
        
        internal static string OperationCode_ClearingEventFlags {
            get {
                return ResourceManager.GetString("OperationCode_ClearingEventFlags", resourceCulture);
            }
        }
        
        internal static string OperationCode_EndOfDayEnergyReading {
            get {
                return ResourceManager.GetString("OperationCode_EndOfDayEnergyReading", resourceCulture);
            }
        }
        
        internal static string OperationCode_EndOfMonthEnergyReading {
            get {
                return ResourceManager.GetString("OperationCode_EndOfMonthEnergyReading", resourceCulture);
            }
        }
        
        internal static string OperationCode_EnergyLimitRecording {
            get {
                return ResourceManager.GetString("OperationCode_EnergyLimitRecording", resourceCulture);
            }
        }
        
        internal static string OperationCode_ObtainingAuthorizationCode {
            get {
                return ResourceManager.GetString("OperationCode_ObtainingAuthorizationCode", resourceCulture);
            }
        }
        
        internal static string OperationCode_PowerLimitRecording {
            get {
                return ResourceManager.GetString("OperationCode_PowerLimitRecording", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingAlarmRelayConfiguration {
            get {
                return ResourceManager.GetString("OperationCode_ReadingAlarmRelayConfiguration", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingCommercialProfile {
            get {
                return ResourceManager.GetString("OperationCode_ReadingCommercialProfile", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingCurrentEnergyValues {
            get {
                return ResourceManager.GetString("OperationCode_ReadingCurrentEnergyValues", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingCurrentNetworkParameterValues {
            get {
                return ResourceManager.GetString("OperationCode_ReadingCurrentNetworkParameterValues", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingDateTime {
            get {
                return ResourceManager.GetString("OperationCode_ReadingDateTime", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingEventFlags {
            get {
                return ResourceManager.GetString("OperationCode_ReadingEventFlags", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingLoadRelayConfiguration {
            get {
                return ResourceManager.GetString("OperationCode_ReadingLoadRelayConfiguration", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingLog {
            get {
                return ResourceManager.GetString("OperationCode_ReadingLog", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingMeterInfo {
            get {
                return ResourceManager.GetString("OperationCode_ReadingMeterInfo", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingMeterSkop {
            get {
                return ResourceManager.GetString("OperationCode_ReadingMeterSkop", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingMeterType {
            get {
                return ResourceManager.GetString("OperationCode_ReadingMeterType", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingMeterVersion {
            get {
                return ResourceManager.GetString("OperationCode_ReadingMeterVersion", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingProfileCapturePeriod {
            get {
                return ResourceManager.GetString("OperationCode_ReadingProfileCapturePeriod", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingProfileParameters {
            get {
                return ResourceManager.GetString("OperationCode_ReadingProfileParameters", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingRelayStatus {
            get {
                return ResourceManager.GetString("OperationCode_ReadingRelayStatus", resourceCulture);
            }
        }
        
        internal static string OperationCode_ReadingSerialNumber {
            get {
                return ResourceManager.GetString("OperationCode_ReadingSerialNumber", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingActivationDatePassiveCalendar {
            get {
                return ResourceManager.GetString("OperationCode_RecordingActivationDatePassiveCalendar", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingDailyTariffSchedule {
            get {
                return ResourceManager.GetString("OperationCode_RecordingDailyTariffSchedule", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingDateTime {
            get {
                return ResourceManager.GetString("OperationCode_RecordingDateTime", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingPassword {
            get {
                return ResourceManager.GetString("OperationCode_RecordingPassword", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingSeasonalTariffSchedule {
            get {
                return ResourceManager.GetString("OperationCode_RecordingSeasonalTariffSchedule", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingSpecialDays {
            get {
                return ResourceManager.GetString("OperationCode_RecordingSpecialDays", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingTariffSchedule {
            get {
                return ResourceManager.GetString("OperationCode_RecordingTariffSchedule", resourceCulture);
            }
        }
        
        internal static string OperationCode_RecordingWeeklyTariffSchedule {
            get {
                return ResourceManager.GetString("OperationCode_RecordingWeeklyTariffSchedule", resourceCulture);
            }
        }
        
        internal static string OperationCode_RelayControl {
            get {
                return ResourceManager.GetString("OperationCode_RelayControl", resourceCulture);
            }
        }
        
        internal static string OperationCode_SNRM {
            get {
                return ResourceManager.GetString("OperationCode_SNRM", resourceCulture);
            }
        }
        
        internal static string OperationCode_TimeSynchronization {
            get {
                return ResourceManager.GetString("OperationCode_TimeSynchronization", resourceCulture);
            }
        }
        
        internal static string OperationCode_WriteRelayConfiguration {
            get {
                return ResourceManager.GetString("OperationCode_WriteRelayConfiguration", resourceCulture);
            }
        }
        
        internal static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        internal static string ParamChangeDataDeletion {
            get {
                return ResourceManager.GetString("ParamChangeDataDeletion", resourceCulture);
            }
        }
        
        internal static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        internal static string ParameterNotImplemented {
            get {
                return ResourceManager.GetString("ParameterNotImplemented", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PasswordConfirm {
            get {
                return ResourceManager.GetString("PasswordConfirm", resourceCulture);
            }
        }
        
        internal static string PasswordType {
            get {
                return ResourceManager.GetString("PasswordType", resourceCulture);
            }
        }
        
        internal static string PersonalPasswordRequired {
            get {
                return ResourceManager.GetString("PersonalPasswordRequired", resourceCulture);
            }
        }
        
        internal static string PhysType {
            get {
                return ResourceManager.GetString("PhysType", resourceCulture);
            }
        }
        
        internal static string Pin2Required {
            get {
                return ResourceManager.GetString("Pin2Required", resourceCulture);
            }
        }
        
        internal static string PinCode {
            get {
                return ResourceManager.GetString("PinCode", resourceCulture);
            }
        }
        
        internal static string PinRequired {
            get {
                return ResourceManager.GetString("PinRequired", resourceCulture);
            }
        }
        
        internal static string PLC_CE838_839 {
            get {
                return ResourceManager.GetString("PLC_CE838_839", resourceCulture);
            }
        }
        
        internal static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        internal static string PowerMonitoring {
            get {
                return ResourceManager.GetString("PowerMonitoring", resourceCulture);
            }
        }
        
        internal static string PreferredMode {
            get {
                return ResourceManager.GetString("PreferredMode", resourceCulture);
            }
        }
        
        internal static string Priority {
            get {
                return ResourceManager.GetString("Priority", resourceCulture);
            }
        }
        
        internal static string ProtectionLineState {
            get {
                return ResourceManager.GetString("ProtectionLineState", resourceCulture);
            }
        }
        
        internal static string Puk2Required {
            get {
                return ResourceManager.GetString("Puk2Required", resourceCulture);
            }
        }
        
        internal static string PukRequired {
            get {
                return ResourceManager.GetString("PukRequired", resourceCulture);
            }
        }
        
        internal static string Quantities {
            get {
                return ResourceManager.GetString("Quantities", resourceCulture);
            }
        }
        
        internal static string Quantities_AMinus_RMinus_RPlus {
            get {
                return ResourceManager.GetString("Quantities_AMinus_RMinus_RPlus", resourceCulture);
            }
        }
        
        internal static string Quantities_APlus {
            get {
                return ResourceManager.GetString("Quantities_APlus", resourceCulture);
            }
        }
        
        internal static string Quantities_PMinus_QPlus_QMinus {
            get {
                return ResourceManager.GetString("Quantities_PMinus_QPlus_QMinus", resourceCulture);
            }
        }
        
        internal static string Quantities_PPlus {
            get {
                return ResourceManager.GetString("Quantities_PPlus", resourceCulture);
            }
        }
        
        internal static string Quantities_U_I_P_cosPhi {
            get {
                return ResourceManager.GetString("Quantities_U_I_P_cosPhi", resourceCulture);
            }
        }
        
        internal static string ReactivePower {
            get {
                return ResourceManager.GetString("ReactivePower", resourceCulture);
            }
        }
        
        internal static string ReactivePowerA {
            get {
                return ResourceManager.GetString("ReactivePowerA", resourceCulture);
            }
        }
        
        internal static string ReactivePowerB {
            get {
                return ResourceManager.GetString("ReactivePowerB", resourceCulture);
            }
        }
        
        internal static string ReactivePowerC {
            get {
                return ResourceManager.GetString("ReactivePowerC", resourceCulture);
            }
        }
        
        internal static string ReactivePowerConsumed {
            get {
                return ResourceManager.GetString("ReactivePowerConsumed", resourceCulture);
            }
        }
        
        internal static string ReactivePowerFactorA {
            get {
                return ResourceManager.GetString("ReactivePowerFactorA", resourceCulture);
            }
        }
        
        internal static string ReactivePowerFactorB {
            get {
                return ResourceManager.GetString("ReactivePowerFactorB", resourceCulture);
            }
        }
        
        internal static string ReactivePowerFactorC {
            get {
                return ResourceManager.GetString("ReactivePowerFactorC", resourceCulture);
            }
        }
        
        internal static string ReactivePowerFactorCommon {
            get {
                return ResourceManager.GetString("ReactivePowerFactorCommon", resourceCulture);
            }
        }
        
        internal static string ReactivePowerReleased {
            get {
                return ResourceManager.GetString("ReactivePowerReleased", resourceCulture);
            }
        }
        
        internal static string Reading {
            get {
                return ResourceManager.GetString("Reading", resourceCulture);
            }
        }
        
        internal static string Reading_writing {
            get {
                return ResourceManager.GetString("Reading_writing", resourceCulture);
            }
        }
        
        internal static string ReadingTheRelayStatus {
            get {
                return ResourceManager.GetString("ReadingTheRelayStatus", resourceCulture);
            }
        }
        
        internal static string ReadSn {
            get {
                return ResourceManager.GetString("ReadSn", resourceCulture);
            }
        }
        
        internal static string ReadStatement {
            get {
                return ResourceManager.GetString("ReadStatement", resourceCulture);
            }
        }
        
        internal static string RecordingDateTime {
            get {
                return ResourceManager.GetString("RecordingDateTime", resourceCulture);
            }
        }
        
        internal static string REG_CONCURRENT_COLLECTION {
            get {
                return ResourceManager.GetString("REG_CONCURRENT_COLLECTION", resourceCulture);
            }
        }
        
        internal static string REG_DIRECT_ACCESS {
            get {
                return ResourceManager.GetString("REG_DIRECT_ACCESS", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_DATA_BITS {
            get {
                return ResourceManager.GetString("REG_INTERFACE_DATA_BITS", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_MODEM_TYPE {
            get {
                return ResourceManager.GetString("REG_INTERFACE_MODEM_TYPE", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_PARITY {
            get {
                return ResourceManager.GetString("REG_INTERFACE_PARITY", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_PROTOCOL {
            get {
                return ResourceManager.GetString("REG_INTERFACE_PROTOCOL", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_SPEED {
            get {
                return ResourceManager.GetString("REG_INTERFACE_SPEED", resourceCulture);
            }
        }
        
        internal static string REG_INTERFACE_STOP_BITS {
            get {
                return ResourceManager.GetString("REG_INTERFACE_STOP_BITS", resourceCulture);
            }
        }
        
        internal static string REG_MAX_NUMBERS_METERS {
            get {
                return ResourceManager.GetString("REG_MAX_NUMBERS_METERS", resourceCulture);
            }
        }
        
        internal static string REG_MWDI_MAX_TIME_DIFF {
            get {
                return ResourceManager.GetString("REG_MWDI_MAX_TIME_DIFF", resourceCulture);
            }
        }
        
        internal static string REG_OBJECT_ID {
            get {
                return ResourceManager.GetString("REG_OBJECT_ID", resourceCulture);
            }
        }
        
        internal static string REG_PRIORITY_INTERFACE {
            get {
                return ResourceManager.GetString("REG_PRIORITY_INTERFACE", resourceCulture);
            }
        }
        
        internal static string REG_SESSION_TIMEOUT {
            get {
                return ResourceManager.GetString("REG_SESSION_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string REG_USPD_ADDR {
            get {
                return ResourceManager.GetString("REG_USPD_ADDR", resourceCulture);
            }
        }
        
        internal static string REG_USPD_ID {
            get {
                return ResourceManager.GetString("REG_USPD_ID", resourceCulture);
            }
        }
        
        internal static string RegistrationStatusGroup {
            get {
                return ResourceManager.GetString("RegistrationStatusGroup", resourceCulture);
            }
        }
        
        internal static string relayCommands_CancelPreviousCommand {
            get {
                return ResourceManager.GetString("relayCommands_CancelPreviousCommand", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOffLoadRelay {
            get {
                return ResourceManager.GetString("relayCommands_TurnOffLoadRelay", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOffRelay1 {
            get {
                return ResourceManager.GetString("relayCommands_TurnOffRelay1", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOffRelay2 {
            get {
                return ResourceManager.GetString("relayCommands_TurnOffRelay2", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOffSignalingRelay {
            get {
                return ResourceManager.GetString("relayCommands_TurnOffSignalingRelay", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOnLoadRelay {
            get {
                return ResourceManager.GetString("relayCommands_TurnOnLoadRelay", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOnPermitTurnOnRelay1 {
            get {
                return ResourceManager.GetString("relayCommands_TurnOnPermitTurnOnRelay1", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOnPermitTurnOnRelay2 {
            get {
                return ResourceManager.GetString("relayCommands_TurnOnPermitTurnOnRelay2", resourceCulture);
            }
        }
        
        internal static string relayCommands_TurnOnSignalingRelay {
            get {
                return ResourceManager.GetString("relayCommands_TurnOnSignalingRelay", resourceCulture);
            }
        }
        
        internal static string RelayControl {
            get {
                return ResourceManager.GetString("RelayControl", resourceCulture);
            }
        }
        
        internal static string RelayState_Disabled {
            get {
                return ResourceManager.GetString("RelayState_Disabled", resourceCulture);
            }
        }
        
        internal static string RelayState_Enabled {
            get {
                return ResourceManager.GetString("RelayState_Enabled", resourceCulture);
            }
        }
        
        internal static string RelayState_NotRead {
            get {
                return ResourceManager.GetString("RelayState_NotRead", resourceCulture);
            }
        }
        
        internal static string RemainingMasterIdAttempts {
            get {
                return ResourceManager.GetString("RemainingMasterIdAttempts", resourceCulture);
            }
        }
        
        internal static string Repeaters {
            get {
                return ResourceManager.GetString("Repeaters", resourceCulture);
            }
        }
        
        internal static string RequestedDataStatus {
            get {
                return ResourceManager.GetString("RequestedDataStatus", resourceCulture);
            }
        }
        
        internal static string RequestEvents {
            get {
                return ResourceManager.GetString("RequestEvents", resourceCulture);
            }
        }
        
        internal static string RestartOnDisconnect {
            get {
                return ResourceManager.GetString("RestartOnDisconnect", resourceCulture);
            }
        }
        
        internal static string RestartPeriod {
            get {
                return ResourceManager.GetString("RestartPeriod", resourceCulture);
            }
        }
        
        internal static string ResultOfTheCommand {
            get {
                return ResourceManager.GetString("ResultOfTheCommand", resourceCulture);
            }
        }
        
        internal static string ReverseCurrent {
            get {
                return ResourceManager.GetString("ReverseCurrent", resourceCulture);
            }
        }
        
        internal static string Roaming {
            get {
                return ResourceManager.GetString("Roaming", resourceCulture);
            }
        }
        
        internal static string Rs485_1 {
            get {
                return ResourceManager.GetString("Rs485_1", resourceCulture);
            }
        }
        
        internal static string Rs485_2 {
            get {
                return ResourceManager.GetString("Rs485_2", resourceCulture);
            }
        }
        
        internal static string RtcBatteryStatus {
            get {
                return ResourceManager.GetString("RtcBatteryStatus", resourceCulture);
            }
        }
        
        internal static string SciDataCollection {
            get {
                return ResourceManager.GetString("SciDataCollection", resourceCulture);
            }
        }
    }
}
