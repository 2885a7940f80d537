/*
 * Binds the shared HDLC intercharacter timeout parameter to COM1 through its library key and the
 * channel string given to the base.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM1_HDLC_INTERCHARACTER_TIMEOUT")]
    public class Com1HdlcIntercharacterTimeoutParameter : HdlcIntercharacterTimeoutParameter
    {
        /// <summary>
        /// Parameterless, so it can be created without a localizer. It passes the same COM1 literal
        /// as every COM1 parameter class here.
        /// </summary>
        public Com1HdlcIntercharacterTimeoutParameter() : base(@"COM1")
        {
        }
    }
}
