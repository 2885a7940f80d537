/*
 * Specialises the shared TCP/UDP timeout parameter for COM2 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM2_TCP_UDP_TIMEOUT")]
    public class Com2TcpUdpTimeoutParameter : TcpUdpTimeoutParameter
    {
        /// <summary>
        /// Needs no localizer, so only the COM2 channel literal reaches the base.
        /// </summary>
        public Com2TcpUdpTimeoutParameter() : base(@"COM2")
        {
        }
    }
}
