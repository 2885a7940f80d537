/*
 * Command parameter for resetting register monitor events; its command key reaches the default arm
 * of the base switch, so it gets no value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_REGISTER_MONITOR_EVENTS_RESET")]
public class CommandRegisterMonitorEventsResetParameter : CommandsOtherParameter
{
    public CommandRegisterMonitorEventsResetParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_REGISTER_MONITOR_EVENTS_RESET")
    {
    }
}
