/*
 * Declares the reset of register monitor events. Its key, COMMAND_REGISTER_MONITOR_EVENTS_RESET,
 * has no arm in CommandsOtherParameter's editor switch, so the default arm leaves it without an
 * editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_REGISTER_MONITOR_EVENTS_RESET")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_REGISTER_MONITOR_EVENTS_RESET")]
    public class CommandRegisterMonitorEventsResetParameter : CommandsOtherParameter
    {
        public CommandRegisterMonitorEventsResetParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_REGISTER_MONITOR_EVENTS_RESET")
        {
        }
    }
}
