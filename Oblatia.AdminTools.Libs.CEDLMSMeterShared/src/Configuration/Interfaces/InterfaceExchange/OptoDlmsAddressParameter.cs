/*
 * Specialises the shared DLMS address parameter for the optical port. It differs from its siblings
 * only in its library key and channel literal.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_DLMS_ADDRESS")]
    public class OptoDlmsAddressParameter : DlmsAddressParameter
    {
        /// <summary>
        /// Needs no localizer, so the base receives only the channel name.
        /// </summary>
        public OptoDlmsAddressParameter() : base(@"OPTO")
        {
        }
    }
}
