/*
 * Builds an editable configuration page from an automatic and a manual parameter group, and on
 * exchange passes the page context to those groups one after the other. The manual group is left
 * out when the version symbol contains the CE401 marker, and the page then holds only the
 * automatic group.
 */
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Configuration;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;

[AtLibraryKey("AT_INDICATION_ORDER_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INDICATION_ORDER/AT_LIB_NODE_DISPLAY_BY_FRAMES")]
[AtDeviceVersion("CE207 (SPODES v2)")]
[AtDeviceVersion("CE207 (SPODES v4)")]
[AtDeviceVersion("CE208 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v4)")]
[AtDeviceVersion("CE308 (SPODES v2)")]
[AtDeviceVersion("CE308 (SPODES v4)")]
[AtDeviceVersion("CE307 (SPODES v2)")]
[AtDeviceVersion("CE307 (SPODES v4)")]
[AtDeviceVersion("CE210 (SPODES v4)")]
[AtDeviceVersion("CE310 (SPODES v4)")]
[AtDeviceVersion("CE401 (SPODES v4)")]


public class DisplayByFramesPage : Page
{
    private readonly Runtime _runtime;
    private readonly ParametersAutoGroup _parametersAutoGroup;
    private readonly ParametersManualGroup _parametersManualGroup;

    public DisplayByFramesPage(Runtime runtime, DeviceVersion version, ParametersAutoGroup parametersAutoGroup, ParametersManualGroup parametersManualGroup)
    {
        _runtime = runtime;
        Editable = true;

        Groups = new ObservableCollection<Group>
        {
            parametersAutoGroup
        };

        // This is a substring test on the symbol. For example, "CE401 (SPODES v4)" matches, so the
        // manual group is neither shown nor stored and its field stays null.
        if (!version.Symbol.Contains("CE401"))
        {
            Groups.Add(parametersManualGroup);
            _parametersManualGroup = parametersManualGroup;
        }

        _parametersAutoGroup = parametersAutoGroup;
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The automatic group is awaited first, so if it throws, the manual group is not exchanged
        // at all.
        await _parametersAutoGroup.HandleAction(context, cancellationToken);

        if (_parametersManualGroup != null)
            await _parametersManualGroup.HandleAction(context, cancellationToken);
    }
}
