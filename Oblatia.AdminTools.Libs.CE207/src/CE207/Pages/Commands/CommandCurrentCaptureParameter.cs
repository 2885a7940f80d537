/*
 * Current-capture command row; the base switch returns a null editor for this key, so its second
 * value has no editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_CURRENT_CAPTURE")]
public class CommandCurrentCaptureParameter : CommandsOtherParameter
{
    public CommandCurrentCaptureParameter() : base("COMMAND_CURRENT_CAPTURE") { }
}
