/*
 * Builds the Other configuration page from a fixed set of parameter groups, choosing which groups
 * appear from the text of the device version's symbol, and exchanges those groups with the device.
 * The constructor picks a base list and then appends the optional groups. Only after that does it
 * link every parameter back to its group. Exchange then walks the groups in list order and awaits
 * each extended group's action in turn.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.ActivePowerBalanceControl;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Algorithms;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.DevicePoint;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.FreezeFrameSchedule;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Profile;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.SelfDiagnosticLog;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TemperatureControl;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TiltSensorFunctionality;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other;

[AtLibraryKey("AT_OTHER_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_OTHER", TreeNodesType.Parameters)]
public class OtherPage : Page
{
    private Runtime _runtime;

    public OtherPage(Runtime runtime,
        DeviceVersion version,
        AlgorithmsParametersGroup algorithmsParametersGroup,
        DevicePointParametersGroup devicePointParametersGroup,
        TransformationRatioParametersGroup transformationRatioParametersGroup,
        ProfileParametersGroup profileParametersGroup,
        SelfDiagnosticParametersGroup selfDiagnosticParametersGroup,
        AccountingParametersGroup accountingParametersGroup,
        ActivePowerBalanceControlGroup activePowerBalanceControlGroup,
        FreezeFrameScheduleParameterGroup freezeFrameScheduleParameterGroup,
        TemperatureControlParametersGroup temperatureControlParametersGroup,
        TiltSensorFunctionalityParametersGroup tiltSensorFunctionalityParametersGroup)
    {
        Editable = true;

        // String.Contains is an ordinal, case-sensitive substring test, so "SMPM v1" anywhere in
        // the symbol selects the short two-group list; a symbol such as "SMPM v12" matches too.
        if (version.Symbol.Contains("SMPM v1"))
        {
            Groups = new ObservableCollection<Group>
            {
                transformationRatioParametersGroup,
                devicePointParametersGroup
            };
        }
        else
        {
            // The full list is used for every symbol that does not contain "SMPM v1", and its
            // order is the order in which Exchange later processes the groups.
            Groups = new ObservableCollection<Group>
            {
                profileParametersGroup,
                freezeFrameScheduleParameterGroup,
                transformationRatioParametersGroup,
                selfDiagnosticParametersGroup,
                devicePointParametersGroup,
                accountingParametersGroup,
                algorithmsParametersGroup,
                temperatureControlParametersGroup
            };
        }

        // This is applied after either base list, so an SMPM v1 symbol that lacks CE401 also gets
        // the balance-control group, as its third group.
        if(!(version.Symbol.Contains("CE401")))
        {
            Groups.Add(activePowerBalanceControlGroup);
        }

        // A symbol containing either CE210 or CE310 appends the tilt-sensor group at the end of
        // the list.
        if (version.Symbol.Contains("CE210") || version.Symbol.Contains("CE310"))
            Groups.Add(tiltSensorFunctionalityParametersGroup);

        _runtime = runtime;

        // This runs after all the conditional adds so that appended groups also get their
        // parameters' GroupObj set; placed earlier, those parameters would keep no link to their
        // group.
        foreach (var group in Groups)
        {
            foreach (var parameter in group.Parameters)
            {
                parameter.GroupObj = group;
            }
        }
    }
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Groups that are not GroupEx are skipped. Each action is awaited before the next starts,
        // so groups are handled one at a time in list order, and an exception stops the remaining
        // groups.
        foreach (var group in Groups.OfType<GroupEx>())
        {
            await group.HandleAction(context, cancellationToken);
        }
    }
}
