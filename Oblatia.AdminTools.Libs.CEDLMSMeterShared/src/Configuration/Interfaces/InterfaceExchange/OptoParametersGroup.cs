/*
 * Builds the optical port tab of the DLMS exchange settings. It hands eight OPTO-specific
 * parameter objects, a port name and a page localization key to the shared group base. Typing each
 * argument with its OPTO subclass keeps parameters of another channel from being passed in by
 * mistake.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Группа параметров для интерфейса обмена DLMS OPTO.
    /// Вкладка Оптопорт в ConfigurationDlmsMeter
    /// </summary>
    public class OptoParametersGroup : InterfaceExchangeParametersGroup
    {
        /// <summary>
        /// The page key depends on the device. If version.Symbol contains the exact, case-sensitive
        /// text CE401, the tab uses AT_INTERFACES_PAGE_USB; otherwise it uses
        /// AT_INTERFACES_PAGE_OPTO. A null Symbol would throw here. The port name is the string
        /// form of Port.Opto.
        /// </summary>
        public OptoParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            OptoProtocolParameter protocolParameter, OptoActiveComPortParameter activeComPortParameter,
            OptoDlmsAddressParameter dlmsAddressParameter, OptoSpeedParameter speedParameter,
            OptoHdlcTimeoutParameter hdlcTimeoutParameter,
            OptoHdlcIntercharacterTimeoutParameter hdlcIntercharacterTimeoutParameter,
            OptoTcpUdpTimeoutParameter tcpUdpTimeoutParameter,
            OptoWriteWithoutButtonLockParameter writeWithoutButtonLockParameter) : base(runtime, localizer, version,
            protocolParameter, activeComPortParameter, dlmsAddressParameter,
            speedParameter, hdlcTimeoutParameter, hdlcIntercharacterTimeoutParameter, tcpUdpTimeoutParameter,
            writeWithoutButtonLockParameter, Port.Opto.ToString(),
            version.Symbol.Contains("CE401") ? @"AT_INTERFACES_PAGE_USB" : @"AT_INTERFACES_PAGE_OPTO")
        {
        }
    }
}
