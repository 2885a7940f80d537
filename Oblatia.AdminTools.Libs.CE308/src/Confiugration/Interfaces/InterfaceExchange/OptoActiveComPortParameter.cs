/*
 * Binds the active communication profile parameter to OPTO; this base does not treat OPTO
 * specially, so the profile stays editable here.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_OPTO_ACTIVE_COM_PORT")]
    public class OptoActiveComPortParameter : ActiveComPortParameter
    {
        public OptoActiveComPortParameter() : base("OPTO") { }
    }
}
