/*
 * Binds the DLMS address parameter to COM2; because COM2 is not OPTO, the base leaves it editable
 * with an integer editor created with 16 and 16381.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM2_DLMS_ADDRESS")]
    public class Com2DlmsAddressParameter: DlmsAddressParameter
    {
        public Com2DlmsAddressParameter() : base("COM2") { }
    }

}
