/*
 * Registers the savings-block reset command under its library key. CommandsOtherParameter supplies
 * the caption and, through its editor switch, no editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_RESET_SAVINGS_BLOCK")]
public class CommandResetSavingsBlockParameter : CommandsOtherParameter
{
    public CommandResetSavingsBlockParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_RESET_SAVINGS_BLOCK")
    {
    }
}
