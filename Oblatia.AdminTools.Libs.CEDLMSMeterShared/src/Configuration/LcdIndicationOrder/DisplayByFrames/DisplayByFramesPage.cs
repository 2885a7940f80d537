/*
 * Builds the page that places indication parameters on display frames, picking its groups from the
 * device version, and runs an exchange by passing the context to each group in turn. The manual
 * group always comes first. Versions whose symbol contains CE210 or CE310 add three more manual
 * groups. Any version whose symbol lacks CE401 ends with the automatic group. Exchange awaits the
 * groups one after another in list order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByFrames;

/// <summary>
/// Страница размещения параметров по кадрам.
/// </summary>
[AtLibraryKey("AT_INDICATION_DIPLAY_BY_FRAMES_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INDICATION_ORDER/AT_LIB_NODE_DISPLAY_BY_FRAMES", TreeNodesType.Parameters)]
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

    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayByFramesPage(
        Runtime runtime,
        DeviceVersion version,
        ParametersAutoGroup parametersAutoGroup,
        ParametersButtonGroup parametersManualGroup,
        ParametersButtonGroup_2 parametersManualGroup_2,
        ParametersButtonGroup_3 parametersManualGroup_3,
        ParametersButtonGroup_4 parametersManualGroup_4)
    {
        _runtime = runtime;
        Editable = true;
        Groups =
        [
            parametersManualGroup,
        ];

        // Version matching is a case-sensitive substring test on the symbol. So "CE210 (SPODES
        // v4)" gets five groups (manual, 2, 3, 4, auto), while "CE401 (SPODES v4)" gets only the
        // manual one.
        if (version.Symbol.Contains("CE210") || version.Symbol.Contains("CE310"))
        {
            Groups.Add(parametersManualGroup_2);
            Groups.Add(parametersManualGroup_3);
            Groups.Add(parametersManualGroup_4);
        }

        if (version.Symbol.Contains("CE401") is false)
        {
            Groups.Add(parametersAutoGroup);
        }
    }

    /// <inheritdoc cref="Page.Exchange(PageExchangeContext, CancellationToken)"/>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Only groups that are GroupEx take part. Each HandleAction finishes before the next
        // starts, so groups exchange in the order the constructor added them, and an exception
        // from one stops the rest.
        foreach (var group in Groups.OfType<GroupEx>())
        {
            await group.HandleAction(context, cancellationToken);
        }
    }
}
