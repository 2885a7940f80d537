/*
 * Builds an editable configuration page from a general group and a limits group, links every
 * parameter back to the group that holds it, and on each exchange lets the general group act
 * before the limits group.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;

[AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_LOAD_GENERAL_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL", TreeNodesType.Sub)]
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
public class GeneralPage : Page
{
    private readonly GeneralGroup _generalGroup;
    private readonly LimitsGroup _limitGroup;
    private Runtime _runtime;

    public GeneralPage(Runtime runtime, ICEStringLocalizer localizer, GeneralGroup generalGroup, LimitsGroup limitGroup)
    {
        Editable = true;
        // The order in this collection is the order in which the two groups appear on the page:
        // general first, then limits.
        Groups = new ObservableCollection<Group>() { generalGroup, limitGroup };
        _runtime = runtime;

        // Each parameter gets a reference to its owning group here; a parameter that sits in both
        // groups ends up pointing at the limits group, because that group is visited last.
        foreach (var group in Groups)
        {
            foreach (var parameter in group.Parameters)
            {
                parameter.GroupObj = group;
            }
        }

        _generalGroup = generalGroup;
        _limitGroup = limitGroup;
    }

    /// <summary>
    /// The two awaits run one after the other, so the limits group starts only after the general
    /// group has finished; if the general group throws, the limits group does not run at all.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        await _generalGroup.HandleAction(context, cancellationToken);
        await _limitGroup.HandleAction(context, cancellationToken);
    }
}
