/*
 * Binds the DLMS address parameter to COM1; because COM1 is not OPTO, the base leaves it editable
 * with an integer editor created with 16 and 16381.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM1_DLMS_ADDRESS")]
    public class Com1DlmsAddressParameter: DlmsAddressParameter
    {
        public Com1DlmsAddressParameter() : base("COM1") { }
    }
}
