/*
 * Builds the COM1 tab of the DLMS exchange settings. It hands eight COM1-specific parameter
 * objects, a port name and a page localization key to the shared group base. Typing each argument
 * with its COM1 subclass keeps parameters of another channel from being passed in by mistake.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Группа параметров для интерфейса обмена DLMS COM1.
    /// Вкладка COM1 в ConfigurationDlmsMeter
    /// </summary>
    public class Com1ParametersGroup : InterfaceExchangeParametersGroup
    {
        /// <summary>
        /// The page key depends on the device. If version.Symbol contains the exact, case-sensitive
        /// text CE401, the tab uses AT_INTERFACES_PAGE_GSM; otherwise it uses
        /// AT_INTERFACES_PAGE_COM1. A null Symbol would throw here. The port name is the string
        /// form of Port.Com1.
        /// </summary>
        public Com1ParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            Com1ProtocolParameter protocolParameter, Com1ActiveComPortParameter activeComPortParameter,
            Com1DlmsAddressParameter dlmsAddressParameter, Com1SpeedParameter speedParameter,
            Com1HdlcTimeoutParameter hdlcTimeoutParameter,
            Com1HdlcIntercharacterTimeoutParameter hdlcIntercharacterTimeoutParameter,
            Com1TcpUdpTimeoutParameter tcpUdpTimeoutParameter,
            Com1WriteWithoutButtonLockParameter writeWithoutButtonLockParameter) : base(runtime, localizer, version,
            protocolParameter, activeComPortParameter, dlmsAddressParameter,
            speedParameter, hdlcTimeoutParameter, hdlcIntercharacterTimeoutParameter, tcpUdpTimeoutParameter,
            writeWithoutButtonLockParameter, Port.Com1.ToString(),
            version.Symbol.Contains("CE401") ? @"AT_INTERFACES_PAGE_GSM" : @"AT_INTERFACES_PAGE_COM1")
        {
        }
    }
}
