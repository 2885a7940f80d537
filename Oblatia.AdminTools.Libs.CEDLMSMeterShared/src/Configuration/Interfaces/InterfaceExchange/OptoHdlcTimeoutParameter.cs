/*
 * Specialises the shared HDLC timeout parameter for the optical port, keyed by its own library
 * key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_HDLC_TIMEOUT")]
    public class OptoHdlcTimeoutParameter : HdlcTimeoutParameter
    {
        /// <summary>
        /// The base takes only the channel literal; nothing else is configured here.
        /// </summary>
        public OptoHdlcTimeoutParameter() : base(@"OPTO")
        {
        }
    }
}
