/*
 * Declares the savings-block reset command. COMMAND_RESET_SAVINGS_BLOCK is both its caption key
 * and a switch case that gives CommandsOtherParameter no value editor for this command.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_RESET_SAVINGS_BLOCK")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_RESET_SAVINGS_BLOCK")]
    public class CommandResetSavingsBlockParameter : CommandsOtherParameter
    {
        public CommandResetSavingsBlockParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_RESET_SAVINGS_BLOCK")
        {
        }
    }
}
