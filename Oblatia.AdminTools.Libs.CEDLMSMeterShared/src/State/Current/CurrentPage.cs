/*
 * Builds the read-only current-state page for the listed meter versions, and reads its groups one
 * after another when the page is exchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

[AtLibraryKey("AT_STATE_CURRENT_PAGE")]
[AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATE_CURRENT", TreeNodesType.Registers)]
[AtDeviceVersion("CE207 (SPODES v4)")]
[AtDeviceVersion("CE207 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v4)")]
[AtDeviceVersion("CE308 (SPODES v2)")]
[AtDeviceVersion("CE308 (SPODES v4)")]
[AtDeviceVersion("CE307 (SPODES v2)")]
[AtDeviceVersion("CE307 (SPODES v4)")]
[AtDeviceVersion("CE210 (SPODES v4)")]
[AtDeviceVersion("CE310 (SPODES v4)")]
[AtDeviceVersion("CE401 (SPODES v4)")]
public class CurrentPage : Page
{
    public CurrentPage(ICEStringLocalizer localizer,
                       DeviceVersion version,
                       CurrentStateParametersGroup currentStateParametersGroup,
                       TariffScheduleParametersGroup tariffScheduleParametersGroup,
                       MeasCurrentParametersGroup measCurrentStateParametersGroup,
                       LastInterruptVoltageParametersGroup lastInterruptVoltageParametersGroup)
    {
        Editable = false;
        // This order is the read order in Exchange; the last-interrupt-voltage group is appended
        // only for v4 versions.
        Groups =
        [
            currentStateParametersGroup,
            tariffScheduleParametersGroup,
            measCurrentStateParametersGroup
        ];
        // This is a case-sensitive substring test on the version symbol: "CE308 (SPODES v4)" gets
        // four groups, "CE308 (SPODES v2)" gets three.
        if (version.Symbol.Contains("SPODES v4"))
        {
            Groups.Add(lastInterruptVoltageParametersGroup);
        }
    }

    /// <summary>
    /// Awaits each GroupEx in turn with the same context and token. Groups of other types are
    /// skipped, and an exception from one group stops the remaining ones.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
    {
        foreach (var group in Groups.OfType<GroupEx>())
        {
            await group.HandleAction(context, cancellation);
        }
    }
}
