namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ByEvents {
            get {
                return ResourceManager.GetString("ByEvents", resourceCulture);
            }
        }
        
        internal static string ClearingEnergiesAllowed {
            get {
                return ResourceManager.GetString("ClearingEnergiesAllowed", resourceCulture);
            }
        }
        
        internal static string ClearingEnergiesProhibited {
            get {
                return ResourceManager.GetString("ClearingEnergiesProhibited", resourceCulture);
            }
        }
        
        internal static string DiscreteOutput {
            get {
                return ResourceManager.GetString("DiscreteOutput", resourceCulture);
            }
        }
        
        internal static string ET_SPODES_0_0_99_98_164_255 {
            get {
                return ResourceManager.GetString("ET_SPODES_0.0.99.98.164.255", resourceCulture);
            }
        }
        
        internal static string FUNC_RELAY_CLOSE_CONTACTS {
            get {
                return ResourceManager.GetString("FUNC_RELAY_CLOSE_CONTACTS", resourceCulture);
            }
        }
        
        internal static string FUNC_RELAY_OPEN_CONTACTS {
            get {
                return ResourceManager.GetString("FUNC_RELAY_OPEN_CONTACTS", resourceCulture);
            }
        }
        
        internal static string FUNC_RELAY_TURN_OFF {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_OFF", resourceCulture);
            }
        }
        
        internal static string FUNC_RELAY_TURN_ON {
            get {
                return ResourceManager.GetString("FUNC_RELAY_TURN_ON", resourceCulture);
            }
        }
        
        internal static string LOADRELAY1 {
            get {
                return ResourceManager.GetString("LOADRELAY1", resourceCulture);
            }
        }
        
        internal static string LocationAltitudeUnit {
            get {
                return ResourceManager.GetString("LocationAltitudeUnit", resourceCulture);
            }
        }
        
        internal static string LocationLatitudeNorth {
            get {
                return ResourceManager.GetString("LocationLatitudeNorth", resourceCulture);
            }
        }
        
        internal static string LocationLatitudeSouth {
            get {
                return ResourceManager.GetString("LocationLatitudeSouth", resourceCulture);
            }
        }
        
        internal static string LocationLongitudeEast {
            get {
                return ResourceManager.GetString("LocationLongitudeEast", resourceCulture);
            }
        }
        
        internal static string LocationLongitudeWest {
            get {
                return ResourceManager.GetString("LocationLongitudeWest", resourceCulture);
            }
        }
        
        internal static string Log_AssosiationStartReading {
            get {
                return ResourceManager.GetString("Log_AssosiationStartReading", resourceCulture);
            }
        }
        
        internal static string Log_CaptureObjectsEmpty {
            get {
                return ResourceManager.GetString("Log_CaptureObjectsEmpty", resourceCulture);
            }
        }
        
        internal static string Log_CapturesReadError {
            get {
                return ResourceManager.GetString("Log_CapturesReadError", resourceCulture);
            }
        }
        
        internal static string Log_ChangingSecurityProhibited {
            get {
                return ResourceManager.GetString("Log_ChangingSecurityProhibited", resourceCulture);
            }
        }
        
        internal static string Log_CommChannelNotOpened {
            get {
                return ResourceManager.GetString("Log_CommChannelNotOpened", resourceCulture);
            }
        }
        
        internal static string Log_CommunicationModuleUnsupported {
            get {
                return ResourceManager.GetString("Log_CommunicationModuleUnsupported", resourceCulture);
            }
        }
        
        internal static string Log_CurrentConfiguratorPasswordIncorrect {
            get {
                return ResourceManager.GetString("Log_CurrentConfiguratorPasswordIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_CurrentMaxIncorrect {
            get {
                return ResourceManager.GetString("Log_CurrentMaxIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_CurrentMaxMustBe {
            get {
                return ResourceManager.GetString("Log_CurrentMaxMustBe", resourceCulture);
            }
        }
        
        internal static string Log_DataSendFailedTryResend {
            get {
                return ResourceManager.GetString("Log_DataSendFailedTryResend", resourceCulture);
            }
        }
        
        internal static string Log_DeviceModelNotSupported {
            get {
                return ResourceManager.GetString("Log_DeviceModelNotSupported", resourceCulture);
            }
        }
        
        internal static string Log_DeviceModelReadError {
            get {
                return ResourceManager.GetString("Log_DeviceModelReadError", resourceCulture);
            }
        }
        
        internal static string Log_DeviceTypeDifferent {
            get {
                return ResourceManager.GetString("Log_DeviceTypeDifferent", resourceCulture);
            }
        }
        
        internal static string Log_DeviceTypeNotSupport {
            get {
                return ResourceManager.GetString("Log_DeviceTypeNotSupport", resourceCulture);
            }
        }
        
        internal static string Log_DeviceTypeReadError {
            get {
                return ResourceManager.GetString("Log_DeviceTypeReadError", resourceCulture);
            }
        }
        
        internal static string Log_DeviceTypeReadErrorButCorrect {
            get {
                return ResourceManager.GetString("Log_DeviceTypeReadErrorButCorrect", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeAccessViolated {
            get {
                return ResourceManager.GetString("Log_ErrorCodeAccessViolated", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeDataBlockNumberInvalid {
            get {
                return ResourceManager.GetString("Log_ErrorCodeDataBlockNumberInvalid", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeDataBlockUnavailable {
            get {
                return ResourceManager.GetString("Log_ErrorCodeDataBlockUnavailable", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeDisconnectMode {
            get {
                return ResourceManager.GetString("Log_ErrorCodeDisconnectMode", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeHardwareFault {
            get {
                return ResourceManager.GetString("Log_ErrorCodeHardwareFault", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeInconsistentClass {
            get {
                return ResourceManager.GetString("Log_ErrorCodeInconsistentClass", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeLongGetOrReadAborted {
            get {
                return ResourceManager.GetString("Log_ErrorCodeLongGetOrReadAborted", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeLongSetOrWriteAborted {
            get {
                return ResourceManager.GetString("Log_ErrorCodeLongSetOrWriteAborted", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeNoLongGetOrReadInProgress {
            get {
                return ResourceManager.GetString("Log_ErrorCodeNoLongGetOrReadInProgress", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeNoLongSetOrWriteInProgress {
            get {
                return ResourceManager.GetString("Log_ErrorCodeNoLongSetOrWriteInProgress", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeOtherReason {
            get {
                return ResourceManager.GetString("Log_ErrorCodeOtherReason", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeReadWriteDenied {
            get {
                return ResourceManager.GetString("Log_ErrorCodeReadWriteDenied", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeReceiveNotReady {
            get {
                return ResourceManager.GetString("Log_ErrorCodeReceiveNotReady", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeRejected {
            get {
                return ResourceManager.GetString("Log_ErrorCodeRejected", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeTemporaryFailure {
            get {
                return ResourceManager.GetString("Log_ErrorCodeTemporaryFailure", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeUnacceptableFrame {
            get {
                return ResourceManager.GetString("Log_ErrorCodeUnacceptableFrame", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeUnavailableObject {
            get {
                return ResourceManager.GetString("Log_ErrorCodeUnavailableObject", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeUndefinedObject {
            get {
                return ResourceManager.GetString("Log_ErrorCodeUndefinedObject", resourceCulture);
            }
        }
        
        internal static string Log_ErrorCodeUnmatchedType {
            get {
                return ResourceManager.GetString("Log_ErrorCodeUnmatchedType", resourceCulture);
            }
        }
        
        internal static string Log_EventLogCaptureObjectNotRead {
            get {
                return ResourceManager.GetString("Log_EventLogCaptureObjectNotRead", resourceCulture);
            }
        }
        
        internal static string Log_EventLogProcessError {
            get {
                return ResourceManager.GetString("Log_EventLogProcessError", resourceCulture);
            }
        }
        
        internal static string Log_EventLogReadError {
            get {
                return ResourceManager.GetString("Log_EventLogReadError", resourceCulture);
            }
        }
        
        internal static string Log_EventsReadError {
            get {
                return ResourceManager.GetString("Log_EventsReadError", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_DecipheringError {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.DecipheringError", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_InvocationCounterError {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.InvocationCounterError", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_OperationNotPossible {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.OperationNotPossible", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_OtherReason {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.OtherReason", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_PduTooLong {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.PduTooLong", resourceCulture);
            }
        }
        
        internal static string Log_ExceptionServiceError_ServiceNotSupported {
            get {
                return ResourceManager.GetString("Log_ExceptionServiceError.ServiceNotSupported", resourceCulture);
            }
        }
        
        internal static string Log_ExchangeWithError {
            get {
                return ResourceManager.GetString("Log_ExchangeWithError", resourceCulture);
            }
        }
        
        internal static string Log_FailedToReceiveReply {
            get {
                return ResourceManager.GetString("Log_FailedToReceiveReply", resourceCulture);
            }
        }
        
        internal static string Log_FirmwareReadError {
            get {
                return ResourceManager.GetString("Log_FirmwareReadError", resourceCulture);
            }
        }
        
        internal static string Log_FrameCounterLnNotFound {
            get {
                return ResourceManager.GetString("Log_FrameCounterLnNotFound", resourceCulture);
            }
        }
        
        internal static string Log_IndicationDisplayMaxNumber {
            get {
                return ResourceManager.GetString("Log_IndicationDisplayMaxNumber", resourceCulture);
            }
        }
        
        internal static string Log_InterfaceAbsent {
            get {
                return ResourceManager.GetString("Log_InterfaceAbsent", resourceCulture);
            }
        }
        
        internal static string Log_KeyInvalid {
            get {
                return ResourceManager.GetString("Log_KeyInvalid", resourceCulture);
            }
        }
        
        internal static string Log_KeyTypeAndKeyIncorrect {
            get {
                return ResourceManager.GetString("Log_KeyTypeAndKeyIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_KeyTypeInvalid {
            get {
                return ResourceManager.GetString("Log_KeyTypeInvalid", resourceCulture);
            }
        }
        
        internal static string Log_KeyTypeOrKeyIncorrect {
            get {
                return ResourceManager.GetString("Log_KeyTypeOrKeyIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_LibMapError {
            get {
                return ResourceManager.GetString("Log_LibMapError", resourceCulture);
            }
        }
        
        internal static string Log_MasterKeyIsEmpty {
            get {
                return ResourceManager.GetString("Log_MasterKeyIsEmpty", resourceCulture);
            }
        }
        
        internal static string Log_MeasReadError {
            get {
                return ResourceManager.GetString("Log_MeasReadError", resourceCulture);
            }
        }
        
        internal static string Log_MeasTypeNotSupport {
            get {
                return ResourceManager.GetString("Log_MeasTypeNotSupport", resourceCulture);
            }
        }
        
        internal static string Log_MethodError {
            get {
                return ResourceManager.GetString("Log_MethodError", resourceCulture);
            }
        }
        
        internal static string Log_MethodIsNotSupport {
            get {
                return ResourceManager.GetString("Log_MethodIsNotSupport", resourceCulture);
            }
        }
        
        internal static string Log_MethodMustNotEmptyValue {
            get {
                return ResourceManager.GetString("Log_MethodMustNotEmptyValue", resourceCulture);
            }
        }
        
        internal static string Log_MethodPackageEmptyArray {
            get {
                return ResourceManager.GetString("Log_MethodPackageEmptyArray", resourceCulture);
            }
        }
        
        internal static string Log_MethodPackageReturnError {
            get {
                return ResourceManager.GetString("Log_MethodPackageReturnError", resourceCulture);
            }
        }
        
        internal static string Log_MethodPackageReturnErrorDescription {
            get {
                return ResourceManager.GetString("Log_MethodPackageReturnErrorDescription", resourceCulture);
            }
        }
        
        internal static string Log_NewConfiguratorPasswordIncorrect {
            get {
                return ResourceManager.GetString("Log_NewConfiguratorPasswordIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_NoRelaysAvailable {
            get {
                return ResourceManager.GetString("Log_NoRelaysAvailable", resourceCulture);
            }
        }
        
        internal static string Log_NotSupportMethodIndex {
            get {
                return ResourceManager.GetString("Log_NotSupportMethodIndex", resourceCulture);
            }
        }
        
        internal static string Log_ObjectUnavailable {
            get {
                return ResourceManager.GetString("Log_ObjectUnavailable", resourceCulture);
            }
        }
        
        internal static string Log_OperationNotAllowed {
            get {
                return ResourceManager.GetString("Log_OperationNotAllowed", resourceCulture);
            }
        }
        
        internal static string Log_OperationPackageEmptyArray {
            get {
                return ResourceManager.GetString("Log_OperationPackageEmptyArray", resourceCulture);
            }
        }
        
        internal static string Log_PasswordInvalid {
            get {
                return ResourceManager.GetString("Log_PasswordInvalid", resourceCulture);
            }
        }
        
        internal static string Log_ProfileConfigCountError {
            get {
                return ResourceManager.GetString("Log_ProfileConfigCountError", resourceCulture);
            }
        }
        
        internal static string Log_ProfileConfigCountLimit {
            get {
                return ResourceManager.GetString("Log_ProfileConfigCountLimit", resourceCulture);
            }
        }
        
        internal static string Log_ProtocolIncorrectFrameCounterLn {
            get {
                return ResourceManager.GetString("Log_ProtocolIncorrectFrameCounterLn", resourceCulture);
            }
        }
        
        internal static string Log_ReadedValueProcessError {
            get {
                return ResourceManager.GetString("Log_ReadedValueProcessError", resourceCulture);
            }
        }
        
        internal static string Log_ReadError {
            get {
                return ResourceManager.GetString("Log_ReadError", resourceCulture);
            }
        }
        
        internal static string Log_ReadRecordsError {
            get {
                return ResourceManager.GetString("Log_ReadRecordsError", resourceCulture);
            }
        }
        
        internal static string Log_RecordsAbsent {
            get {
                return ResourceManager.GetString("Log_RecordsAbsent", resourceCulture);
            }
        }
        
        internal static string Log_RelayOperationInModeProhibeted {
            get {
                return ResourceManager.GetString("Log_RelayOperationInModeProhibeted", resourceCulture);
            }
        }
        
        internal static string Log_RelayPositionSwith {
            get {
                return ResourceManager.GetString("Log_RelayPositionSwith", resourceCulture);
            }
        }
        
        internal static string log_RelaySignalMode {
            get {
                return ResourceManager.GetString("log_RelaySignalMode", resourceCulture);
            }
        }
        
        internal static string Log_RelaysUnavailable {
            get {
                return ResourceManager.GetString("Log_RelaysUnavailable", resourceCulture);
            }
        }
        
        internal static string Log_RelayTypeUndefined {
            get {
                return ResourceManager.GetString("Log_RelayTypeUndefined", resourceCulture);
            }
        }
        
        internal static string Log_RelayUnavailableForOperation {
            get {
                return ResourceManager.GetString("Log_RelayUnavailableForOperation", resourceCulture);
            }
        }
        
        internal static string Log_SessionClosed {
            get {
                return ResourceManager.GetString("Log_SessionClosed", resourceCulture);
            }
        }
        
        internal static string Log_SessionCloseError {
            get {
                return ResourceManager.GetString("Log_SessionCloseError", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpened {
            get {
                return ResourceManager.GetString("Log_SessionOpened", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenError {
            get {
                return ResourceManager.GetString("Log_SessionOpenError", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenErrorAuthSettingsIncorrect {
            get {
                return ResourceManager.GetString("Log_SessionOpenErrorAuthSettingsIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenErrorInvocationCounter {
            get {
                return ResourceManager.GetString("Log_SessionOpenErrorInvocationCounter", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenErrorLoginIncorrect {
            get {
                return ResourceManager.GetString("Log_SessionOpenErrorLoginIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenErrorSettingsIncorrect {
            get {
                return ResourceManager.GetString("Log_SessionOpenErrorSettingsIncorrect", resourceCulture);
            }
        }
        
        internal static string Log_SessionOpenProcess {
            get {
                return ResourceManager.GetString("Log_SessionOpenProcess", resourceCulture);
            }
        }
        
        internal static string Log_SessionPreOpenError {
            get {
                return ResourceManager.GetString("Log_SessionPreOpenError", resourceCulture);
            }
        }
        
        internal static string Log_SpodesVersionNotSupport {
            get {
                return ResourceManager.GetString("Log_SpodesVersionNotSupport", resourceCulture);
            }
        }
        
        internal static string Log_SpodesVersionReadError {
            get {
                return ResourceManager.GetString("Log_SpodesVersionReadError", resourceCulture);
            }
        }
        
        internal static string Log_StateReadError {
            get {
                return ResourceManager.GetString("Log_StateReadError", resourceCulture);
            }
        }
        
        internal static string Log_TimeSynchronizationMaxRealError {
            get {
                return ResourceManager.GetString("Log_TimeSynchronizationMaxRealError", resourceCulture);
            }
        }
        
        internal static string Log_UnknownValueReceived {
            get {
                return ResourceManager.GetString("Log_UnknownValueReceived", resourceCulture);
            }
        }
        
        internal static string Log_UnsupportedObject {
            get {
                return ResourceManager.GetString("Log_UnsupportedObject", resourceCulture);
            }
        }
        
        internal static string Log_UnsupportedValue {
            get {
                return ResourceManager.GetString("Log_UnsupportedValue", resourceCulture);
            }
        }
        
        internal static string Log_WriteError {
            get {
                return ResourceManager.GetString("Log_WriteError", resourceCulture);
            }
        }
        
        internal static string Log_WriteValueInvalid {
            get {
                return ResourceManager.GetString("Log_WriteValueInvalid", resourceCulture);
            }
        }
        
        internal static string MM_Err_No {
            get {
                return ResourceManager.GetString("MM_Err_No", resourceCulture);
            }
        }
        
        internal static string MM_Err_Ok {
            get {
                return ResourceManager.GetString("MM_Err_Ok", resourceCulture);
            }
        }
        
        internal static string MM_Fail_No {
            get {
                return ResourceManager.GetString("MM_Fail_No", resourceCulture);
            }
        }
        
        internal static string MM_Fail_Ok {
            get {
                return ResourceManager.GetString("MM_Fail_Ok", resourceCulture);
            }
        }
        
        internal static string MM_On_No {
            get {
                return ResourceManager.GetString("MM_On_No", resourceCulture);
            }
        }
        
        internal static string MM_On_Ok {
            get {
                return ResourceManager.GetString("MM_On_Ok", resourceCulture);
            }
        }
        
        internal static string MM_Reg_No {
            get {
                return ResourceManager.GetString("MM_Reg_No", resourceCulture);
            }
        }
        
        internal static string MM_Reg_Ok {
            get {
                return ResourceManager.GetString("MM_Reg_Ok", resourceCulture);
            }
        }
        
        internal static string mod_10k_10_200 {
            get {
                return ResourceManager.GetString("mod_10k_10_200", resourceCulture);
            }
        }
        
        internal static string mod_10k_20_200 {
            get {
                return ResourceManager.GetString("mod_10k_20_200", resourceCulture);
            }
        }
        
        internal static string mod_10k_30_400 {
            get {
                return ResourceManager.GetString("mod_10k_30_400", resourceCulture);
            }
        }
        
        internal static string mod_10k_5_100 {
            get {
                return ResourceManager.GetString("mod_10k_5_100", resourceCulture);
            }
        }
        
        internal static string mod_230_5_10 {
            get {
                return ResourceManager.GetString("mod_230_5_10", resourceCulture);
            }
        }
        
        internal static string mod_230_5_100_10 {
            get {
                return ResourceManager.GetString("mod_230_5_100_10", resourceCulture);
            }
        }
        
        internal static string mod_230_5_100_16 {
            get {
                return ResourceManager.GetString("mod_230_5_100_16", resourceCulture);
            }
        }
        
        internal static string mod_230_5_60_35 {
            get {
                return ResourceManager.GetString("mod_230_5_60_35", resourceCulture);
            }
        }
        
        internal static string mod_230_5_80_16 {
            get {
                return ResourceManager.GetString("mod_230_5_80_16", resourceCulture);
            }
        }
        
        internal static string mod_57_5_10 {
            get {
                return ResourceManager.GetString("mod_57_5_10", resourceCulture);
            }
        }
        
        internal static string mod_57_5_10_2 {
            get {
                return ResourceManager.GetString("mod_57_5_10_2", resourceCulture);
            }
        }
        
        internal static string mod_6k_10_200 {
            get {
                return ResourceManager.GetString("mod_6k_10_200", resourceCulture);
            }
        }
        
        internal static string mod_6k_20_200 {
            get {
                return ResourceManager.GetString("mod_6k_20_200", resourceCulture);
            }
        }
        
        internal static string mod_6k_30_400 {
            get {
                return ResourceManager.GetString("mod_6k_30_400", resourceCulture);
            }
        }
        
        internal static string mod_6k_5_100 {
            get {
                return ResourceManager.GetString("mod_6k_5_100", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyDecreaseMore02Hz {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyDecreaseMore02Hz", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyDecreaseMore04Hz {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyDecreaseMore04Hz", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyDecreaseMoreSetThresold {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyDecreaseMoreSetThresold", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyIncreaseMore02Hz {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyIncreaseMore02Hz", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyIncreaseMore04Hz {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyIncreaseMore04Hz", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_FrequencyIncreaseMoreSetThresold {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_FrequencyIncreaseMoreSetThresold", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_VoltageDecreaseMore10Persent {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_VoltageDecreaseMore10Persent", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatus_VoltageIncreaseMore10Persent {
            get {
                return ResourceManager.GetString("NetworkQualityStatus_VoltageIncreaseMore10Persent", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatusForDay_VoltageDeviationMore10PersentFromNominal {
            get {
                return ResourceManager.GetString("NetworkQualityStatusForDay_VoltageDeviationMore10PersentFromNominal", resourceCulture);
            }
        }
        
        internal static string NetworkQualityStatusForDay_VoltageFrequencyMore04HzFromNominal {
            get {
                return ResourceManager.GetString("NetworkQualityStatusForDay_VoltageFrequencyMore04HzFromNominal", resourceCulture);
            }
        }
        
        internal static string OPERATION_FUNC_REGISTER_MONITOR_EVENTS_RESET {
            get {
                return ResourceManager.GetString("OPERATION_FUNC_REGISTER_MONITOR_EVENTS_RESET", resourceCulture);
            }
        }
        
        internal static string Opto {
            get {
                return ResourceManager.GetString("Opto", resourceCulture);
            }
        }
        
        internal static string SIGNALRELAY1 {
            get {
                return ResourceManager.GetString("SIGNALRELAY1", resourceCulture);
            }
        }
        
        internal static string SIGNALRELAY2 {
            get {
                return ResourceManager.GetString("SIGNALRELAY2", resourceCulture);
            }
        }
        
        internal static string SIGNALRELAY3 {
            get {
                return ResourceManager.GetString("SIGNALRELAY3", resourceCulture);
            }
        }
        
        internal static string SIGNALRELAY4 {
            get {
                return ResourceManager.GetString("SIGNALRELAY4", resourceCulture);
            }
        }
        
        internal static string ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND {
            get {
                return ResourceManager.GetString("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND", resourceCulture);
            }
        }
        
        internal static string ST_HF_OPENING_SENSOR_CURRENT_STATE {
            get {
                return ResourceManager.GetString("ST_HF_OPENING_SENSOR_CURRENT_STATE", resourceCulture);
            }
        }
        
        internal static string ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_CAPTION {
            get {
                return ResourceManager.GetString("ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_CAPTION", resourceCulture);
            }
        }
        
        internal static string ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_CAPTION {
            get {
                return ResourceManager.GetString("ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_CAPTION", resourceCulture);
            }
        }
        
        internal static string ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL {
            get {
                return ResourceManager.GetString("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL", resourceCulture);
            }
        }
        
        internal static string ST_TILT_SENSOR_ANGEL_MAX_CAPTION {
            get {
                return ResourceManager.GetString("ST_TILT_SENSOR_ANGEL_MAX_CAPTION", resourceCulture);
            }
        }
        
        internal static string ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_CAPTION {
            get {
                return ResourceManager.GetString("ST_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_CAPTION", resourceCulture);
            }
        }
        
        internal static string SwitchPositionRelay_AlwaysOff {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_AlwaysOff", resourceCulture);
            }
        }
        
        internal static string SwitchPositionRelay_AlwaysOn {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_AlwaysOn", resourceCulture);
            }
        }
        
        internal static string SwitchPositionRelay_Auto {
            get {
                return ResourceManager.GetString("SwitchPositionRelay_Auto", resourceCulture);
            }
        }
        
        internal static string Telemetry {
            get {
                return ResourceManager.GetString("Telemetry", resourceCulture);
            }
        }
    }
}
