/*
 * Builds the COM2 tab of the DLMS exchange settings. It hands eight COM2-specific parameter
 * objects, a port name and a page localization key to the shared group base. Typing each argument
 * with its COM2 subclass keeps parameters of another channel from being passed in by mistake.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Группа параметров для интерфейса обмена DLMS COM2.
    /// Вкладка COM2 в ConfigurationDlmsMeter
    /// </summary>
    public class Com2ParametersGroup : InterfaceExchangeParametersGroup
    {
        /// <summary>
        /// The page key depends on the device. If version.Symbol contains the exact, case-sensitive
        /// text CE401, the tab uses AT_INTERFACES_PAGE_Bluetooth; otherwise it uses
        /// AT_INTERFACES_PAGE_COM2. A null Symbol would throw here. The port name is the string
        /// form of Port.Com2.
        /// </summary>
        public Com2ParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            Com2ProtocolParameter protocolParameter, Com2ActiveComPortParameter activeComPortParameter,
            Com2DlmsAddressParameter dlmsAddressParameter, Com2SpeedParameter speedParameter,
            Com2HdlcTimeoutParameter hdlcTimeoutParameter,
            Com2HdlcIntercharacterTimeoutParameter hdlcIntercharacterTimeoutParameter,
            Com2TcpUdpTimeoutParameter tcpUdpTimeoutParameter,
            Com2WriteWithoutButtonLockParameter writeWithoutButtonLockParameter) : base(runtime, localizer, version,
            protocolParameter, activeComPortParameter, dlmsAddressParameter,
            speedParameter, hdlcTimeoutParameter, hdlcIntercharacterTimeoutParameter, tcpUdpTimeoutParameter,
            writeWithoutButtonLockParameter, Port.Com2.ToString(),
            version.Symbol.Contains("CE401") ? @"AT_INTERFACES_PAGE_Bluetooth" : @"AT_INTERFACES_PAGE_COM2")
        {
        }
    }
}
