/*
 * Builds the page for the other indication settings from injected parameter groups, choosing which
 * groups appear from the device version symbol. The first branch picks the base groups by meter
 * family. The second appends a battery-mode group for x07 meters, or for x08 meters and meters in
 * Constants.MetersCEx10. The time-without-power group always comes last. Exchange hands the
 * context to each group in list order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

[AtLibraryKey("AT_INDICATION_CONDITIONS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INDICATION_ORDER/AT_LIB_NODE_INDICATION_OTHER", TreeNodesType.Page)]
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
public class OtherPage : Page
{
    private readonly Runtime _runtime;

    public OtherPage(
        Runtime runtime,
        DeviceVersion version,
        DisplayConditionAutoModeParametersGroup displayConditionParametersGroup,
        DisplayConditionButtonModeParametersGroup displayConditionButtonModeParametersGroup,
        IndicatorBacklightParametersGroup indicatorBacklightParametersGroup,
        AdditionalyParametersGroup additionalyParametersGroup,
        IndicationDisplayInBatteryModeParameterGroupCEx07 indicationDisplayInBatteryModeParameterGroupCEx07,
        IndicationDisplayInBatteryModeParameterGroupCEx08 indicationDisplayInBatteryModeParameterGroupCEx08,
        IndicationTimeWithoutPowerModeParametersGroup indicationTimeWithoutPowerModeParametersGroup)
    {
        // Сохраняем экземпляр рантайма для последующего использования
        _runtime = runtime;
        Editable = true;
        // Checks are substring matches on version.Symbol, evaluated in order: CE401 first, then
        // any entry of Constants.MetersCEx10, and otherwise the full four-group set that includes
        // the button-mode group.
        if (version.Symbol.Contains("CE401"))
        {
            Groups = [displayConditionParametersGroup];
        }
        else if (Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
        {
            // These meters get no button-mode condition group.
            Groups = [
                displayConditionParametersGroup,
                indicatorBacklightParametersGroup,
                additionalyParametersGroup
            ];
        }
        else
        {
            // Добавляем группы параметров индикации на страницу
            Groups =
            [
                displayConditionParametersGroup,
                displayConditionButtonModeParametersGroup,
                indicatorBacklightParametersGroup,
                additionalyParametersGroup
            ];
        }

        // Example: a symbol containing CE207 appends the CEx07 battery group, and one containing
        // CE308 appends the CEx08 group; a symbol matching none of these adds no battery group.
        if (version.Symbol.Contains("CE207") || version.Symbol.Contains("CE307"))
        {
            // Добавляем группу параметров индикации при отключенном питании
            Groups.Add(indicationDisplayInBatteryModeParameterGroupCEx07);
        }
        else if (version.Symbol.Contains("CE208") || version.Symbol.Contains("CE308") || Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
        {
            // Добавляем группу параметров индикации при отсутствия питания
            Groups.Add(indicationDisplayInBatteryModeParameterGroupCEx08);
        }

        // Appended unconditionally, so it is the last group whatever the version.
        Groups.Add(indicationTimeWithoutPowerModeParametersGroup);
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Groups run one at a time in list order, each awaited before the next; groups that are
        // not Extensions.GroupEx are skipped, and the cancellation token is left to each
        // HandleAction.
        foreach (var c in Groups.OfType<Extensions.GroupEx>())
        {
            await c.HandleAction(context, cancellationToken);
        }
    }
}
