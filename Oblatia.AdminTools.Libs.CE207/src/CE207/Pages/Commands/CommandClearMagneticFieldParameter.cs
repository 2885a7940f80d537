/*
 * Command row whose key the base switch maps to a null editor, so only the caption is filled.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
public class CommandClearMagneticFieldParameter : CommandsOtherParameter
{
    public CommandClearMagneticFieldParameter() : base("COMMAND_CLEARING_MAGNETIC_FIELD") { }
}
