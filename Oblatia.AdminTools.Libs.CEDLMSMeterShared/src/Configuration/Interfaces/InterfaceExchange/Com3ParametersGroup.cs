/*
 * Builds the COM3 tab of the DLMS exchange settings. It hands eight COM3-specific parameter
 * objects, a port name and a page localization key to the shared group base. Typing each argument
 * with its COM3 subclass keeps parameters of another channel from being passed in by mistake.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Группа параметров для интерфейса обмена DLMS COM3.
    /// Вкладка COM3 в ConfigurationDlmsMeter
    /// </summary>
    public class Com3ParametersGroup : InterfaceExchangeParametersGroup
    {
        /// <summary>
        /// Unlike the COM1, COM2 and optical port groups, this one does not inspect version.Symbol,
        /// so the page key is AT_INTERFACES_PAGE_COM3 for every device. The port name is the string
        /// form of Port.Com3.
        /// </summary>
        public Com3ParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            Com3ProtocolParameter protocolParameter, Com3ActiveComPortParameter activeComPortParameter,
            Com3DlmsAddressParameter dlmsAddressParameter, Com3SpeedParameter speedParameter,
            Com3HdlcTimeoutParameter hdlcTimeoutParameter,
            Com3HdlcIntercharacterTimeoutParameter hdlcIntercharacterTimeoutParameter,
            Com3TcpUdpTimeoutParameter tcpUdpTimeoutParameter,
            Com3WriteWithoutButtonLockParameter writeWithoutButtonLockParameter) : base(runtime, localizer, version,
            protocolParameter, activeComPortParameter, dlmsAddressParameter,
            speedParameter, hdlcTimeoutParameter, hdlcIntercharacterTimeoutParameter, tcpUdpTimeoutParameter,
            writeWithoutButtonLockParameter, Port.Com3.ToString(),
            @"AT_INTERFACES_PAGE_COM3")
        {
        }
    }
}
