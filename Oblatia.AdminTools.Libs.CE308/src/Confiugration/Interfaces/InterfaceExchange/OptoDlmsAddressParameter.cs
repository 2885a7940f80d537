/*
 * Binds the DLMS address parameter to OPTO, which makes the base choose a read-only type and a
 * non-editable value instead of a user-editable address.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_OPTO_DLMS_ADDRESS")]
    public class OptoDlmsAddressParameter : DlmsAddressParameter
    {
        public OptoDlmsAddressParameter() : base("OPTO") { }
    }
}
