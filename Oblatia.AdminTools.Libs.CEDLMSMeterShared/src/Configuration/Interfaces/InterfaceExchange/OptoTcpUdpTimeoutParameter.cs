/*
 * Specialises the shared TCP/UDP timeout parameter for the optical port under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT")]
    public class OptoTcpUdpTimeoutParameter : TcpUdpTimeoutParameter
    {
        /// <summary>
        /// Needs no localizer, so only the OPTO channel literal reaches the base.
        /// </summary>
        public OptoTcpUdpTimeoutParameter() : base(@"OPTO")
        {
        }
    }
}
