/*
 * Specialises the shared HDLC timeout parameter for COM2, keyed by its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM2_HDLC_TIMEOUT")]
    public class Com2HdlcTimeoutParameter : HdlcTimeoutParameter
    {
        /// <summary>
        /// The base takes only the channel literal; nothing else is configured here.
        /// </summary>
        public Com2HdlcTimeoutParameter() : base(@"COM2")
        {
        }
    }
}
