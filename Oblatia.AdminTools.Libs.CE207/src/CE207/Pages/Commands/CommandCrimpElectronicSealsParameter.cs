/*
 * Passes the crimp-seals key to the base, whose switch gives it no editor, so only the caption row
 * is filled.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")]
public class CommandCrimpElectronicSealsParameter : CommandsOtherParameter
{
    public CommandCrimpElectronicSealsParameter() : base("COMMAND_CRIMP_ELECTRONIC_SEALS") { }
}
