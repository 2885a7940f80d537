/*
 * Binds the protocol parameter to OPTO by passing that port name to the base constructor, and
 * registers it under its own OPTO library key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_OPTO_PROTOCOL")]
    public class OptoProtocolParameter:ProtocolParameter
    {
        public OptoProtocolParameter() : base("OPTO") { }
    }
}
