/*
 * Declares the violation-counter reset command. COMMAND_VIOLATION_COUNER_RESET makes
 * CommandsOtherParameter attach a list box offering duration and count, each tagged with the OBIS
 * tag for this version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_VIOLATION_COUNTERS_RESET")]
    public class CommandViolationCounterResetParameter : CommandsOtherParameter
    {
        public CommandViolationCounterResetParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_VIOLATION_COUNER_RESET")
        {
        }
    }
}
