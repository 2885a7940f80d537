/*
 * Binds the speed parameter to COM2 by passing that port name to the base constructor, and
 * registers it under its own COM2 library key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM2_SPEED")]
    public class Com2SpeedParameter : SpeedParameter
    {
        public Com2SpeedParameter() : base("COM2") { }
    }
}
