/*
 * Specialises the shared DLMS address parameter for COM3. It differs from its sibling classes only
 * in its library key and channel literal.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM3_DLMS_ADDRESS")]
    public class Com3DlmsAddressParameter : DlmsAddressParameter
    {
        /// <summary>
        /// Needs no localizer, so the base receives only the channel name.
        /// </summary>
        public Com3DlmsAddressParameter() : base(@"COM3")
        {
        }
    }
}
