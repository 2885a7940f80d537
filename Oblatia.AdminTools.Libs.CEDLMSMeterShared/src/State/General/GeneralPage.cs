/*
 * Assembles a read-only state page for the listed meter versions from parameter groups supplied by
 * the caller, choosing which groups appear from the version symbol. The constructor fixes the
 * group order, and Exchange later walks that same order, awaiting each group's HandleAction one
 * after another so that reads never overlap on the session.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using System.Runtime.CompilerServices;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATE_GENERAL", TreeNodesType.State)]
    [AtLibraryKey("AT_STATE_GENERAL_PAGE")]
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
    public class GeneralPage : Page
    {
        public GeneralPage(ICEStringLocalizer localizer, DeviceVersion version,
            LastSettingsChangeDateTimesParametersGroup lastSettingsChageDateTimesParametersGroup,
            LocationControlParametersGroup locationControlParametersGroup,
            HighVoltageDeviceParametersGroup highVoltageDeviceParametersGroup)
        {
            Editable = false;

            // For CE401 symbols the high-voltage group goes first, so it is read before the
            // settings-change dates; other versions get only the dates group.
            if (version.Symbol.Contains("CE401"))
            {
                Groups.Add(highVoltageDeviceParametersGroup);
            }

            Groups.Add(lastSettingsChageDateTimesParametersGroup);

            // Location control is appended last, after the dates group.
            if (version.Symbol.Contains("CE401"))
            {
                Groups.Add(locationControlParametersGroup);
            }
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            // Groups that are not GroupEx are skipped silently.
            var groups = Groups.OfType<GroupEx>();

            foreach (var g in groups)
            {
                await g.HandleAction(context, cancellation);
            }
        }

    }
}
