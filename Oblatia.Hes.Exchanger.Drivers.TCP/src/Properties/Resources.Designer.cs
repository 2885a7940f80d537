namespace Oblatia.Hes.Exchanger.Drivers.TCP.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen,
    // передав /str=cs или создайте проект VS заново.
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
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.TCP.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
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
        
        internal static string Canceled {
            get {
                return ResourceManager.GetString("Canceled", resourceCulture);
            }
        }
        
        internal static string Error_CallOpenFirst {
            get {
                return ResourceManager.GetString("Error_CallOpenFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] Icon {
            get {
                object obj = ResourceManager.GetObject("Icon", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string InvalidIPAddressMessage {
            get {
                return ResourceManager.GetString("InvalidIPAddressMessage", resourceCulture);
            }
        }
        
        internal static string InvalidPortMessage {
            get {
                return ResourceManager.GetString("InvalidPortMessage", resourceCulture);
            }
        }
        
        internal static string LibDescrition {
            get {
                return ResourceManager.GetString("LibDescrition", resourceCulture);
            }
        }
        
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }
        
        internal static string LogMessage_ChannelIsCloseNow {
            get {
                return ResourceManager.GetString("LogMessage_ChannelIsCloseNow", resourceCulture);
            }
        }
        
        internal static string LogMessage_ChannelIsOpenNow {
            get {
                return ResourceManager.GetString("LogMessage_ChannelIsOpenNow", resourceCulture);
            }
        }
        
        internal static string LogMessage_ConnectError {
            get {
                return ResourceManager.GetString("LogMessage_ConnectError", resourceCulture);
            }
        }
        
        internal static string LogMessage_GracefulRemoteClose {
            get {
                return ResourceManager.GetString("LogMessage_GracefulRemoteClose", resourceCulture);
            }
        }
        
        internal static string LogMessage_ReceiveError {
            get {
                return ResourceManager.GetString("LogMessage_ReceiveError", resourceCulture);
            }
        }
        
        internal static string LogMessage_SendError {
            get {
                return ResourceManager.GetString("LogMessage_SendError", resourceCulture);
            }
        }
        
        internal static string LogMessage_TryCloseChannel {
            get {
                return ResourceManager.GetString("LogMessage_TryCloseChannel", resourceCulture);
            }
        }
        
        internal static string LogMessage_TryOpenChannel {
            get {
                return ResourceManager.GetString("LogMessage_TryOpenChannel", resourceCulture);
            }
        }
        
        internal static string SettingIPAddress {
            get {
                return ResourceManager.GetString("SettingIPAddress", resourceCulture);
            }
        }
        
        internal static string SettingPort {
            get {
                return ResourceManager.GetString("SettingPort", resourceCulture);
            }
        }
        
        internal static string Settings_Common {
            get {
                return ResourceManager.GetString("Settings_Common", resourceCulture);
            }
        }
        
        internal static string SettingUse7E1 {
            get {
                return ResourceManager.GetString("SettingUse7E1", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_AccessDenied {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.AccessDenied", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_AddressAlreadyInUse {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.AddressAlreadyInUse", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_AddressFamilyNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.AddressFamilyNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_AddressNotAvailable {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.AddressNotAvailable", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_AlreadyInProgress {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.AlreadyInProgress", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ConnectionAborted {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ConnectionAborted", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ConnectionRefused {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ConnectionRefused", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ConnectionReset {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ConnectionReset", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_DestinationAddressRequired {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.DestinationAddressRequired", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_Disconnecting {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.Disconnecting", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_Fault {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.Fault", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_HostDown {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.HostDown", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_HostNotFound {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.HostNotFound", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_HostUnreachable {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.HostUnreachable", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_InProgress {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.InProgress", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_Interrupted {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.Interrupted", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_InvalidArgument {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.InvalidArgument", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_IOPending {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.IOPending", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_IsConnected {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.IsConnected", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_MessageSize {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.MessageSize", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NetworkDown {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NetworkDown", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NetworkReset {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NetworkReset", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NetworkUnreachable {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NetworkUnreachable", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NoBufferSpaceAvailable {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NoBufferSpaceAvailable", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NoData {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NoData", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NoRecovery {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NoRecovery", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NotConnected {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NotConnected", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NotInitialized {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NotInitialized", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_NotSocket {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.NotSocket", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_OperationAborted {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.OperationAborted", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_OperationNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.OperationNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ProcessLimit {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ProcessLimit", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ProtocolFamilyNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ProtocolFamilyNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ProtocolNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ProtocolNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ProtocolOption {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ProtocolOption", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_ProtocolType {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.ProtocolType", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_Shutdown {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.Shutdown", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_SocketError {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.SocketError", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_SocketNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.SocketNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_Success {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.Success", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_SystemNotReady {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.SystemNotReady", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_TimedOut {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.TimedOut", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_TooManyOpenSockets {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.TooManyOpenSockets", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_TryAgain {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.TryAgain", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_TypeNotFound {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.TypeNotFound", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_VersionNotSupported {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.VersionNotSupported", resourceCulture);
            }
        }
        
        internal static string System_Net_Sockets_SocketError_WouldBlock {
            get {
                return ResourceManager.GetString("System.Net.Sockets.SocketError.WouldBlock", resourceCulture);
            }
        }
    }
}
