/*
 * Binds the shared HDLC intercharacter timeout parameter to the optical port through its library
 * key and the channel string given to the base.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_HDLC_INTERCHARACTER_TIMEOUT")]
    public class OptoHdlcIntercharacterTimeoutParameter : HdlcIntercharacterTimeoutParameter
    {
        /// <summary>
        /// Parameterless, so it can be created without a localizer. It passes the same OPTO literal
        /// as every optical port parameter class here.
        /// </summary>
        public OptoHdlcIntercharacterTimeoutParameter() : base(@"OPTO")
        {
        }
    }
}
