/*
 * Builds the power-quality configuration page from four injected parameter groups. It uses the
 * device version symbol to choose which groups appear in Groups, and it forwards load, save and
 * device exchange to the groups in a fixed order. The voltage quality group is always first, so
 * the SMPM v1 rule that hides its parameters can address it as Groups[0]. Load, Save and Exchange
 * go through the stored fields rather than Groups, so every group takes part whatever the version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using System.Collections.ObjectModel;
using System.Linq;
using Abstractions = Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

[AtLibraryKey("AT_POWER_QUALITY_CONTROL_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE", TreeNodesType.Fixed)]
public class PowerQualityControlPage : Page
{
    private Abstractions.Runtime _runtime;

    private readonly ICEStringLocalizer _localizer;

    /// <summary>
    /// Held apart from Groups so that Load, Save and Exchange can reach every group, including the
    /// ones the version checks left off the page.
    /// </summary>
    private readonly VoltageQualityParameterGroup _voltageQualityParameterGroup;
    private readonly NetworkFrequencyControlParameterGroup _networkFrequencyControlParameterGroup;
    private readonly VoltageAsymmetryCoefficientThresholdParameterGroup _voltageAsymmetryCoefficientThresholdParameterGroup;
    private readonly PQIMMonitoringIntervalParameterGroup _PQIMMonitoringIntervalParameterGroup;

    /// <summary>
    /// The version symbol is matched by ordinal, case-sensitive substring search against fixed
    /// tokens, so the same symbol can satisfy several of the checks below.
    /// </summary>
    public PowerQualityControlPage(

        Abstractions.Runtime runtime,
        ICEStringLocalizer localizer,

        DeviceVersion version,

        VoltageQualityParameterGroup voltageQualityParameterGroup,
        NetworkFrequencyControlParameterGroup networkFrequencyControlParameterGroup,
        VoltageAsymmetryCoefficientThresholdParameterGroup voltageAsymmetryCoefficientThresholdParameterGroup,
        PQIMMonitoringIntervalParameterGroup PQIMMonitoringIntervalParameterGroup)
    {
        _localizer = localizer;
        _runtime = runtime;

        this.Editable = true;

        var groups = new ObservableCollection<Group>() { voltageQualityParameterGroup };

        // Symbols containing SMPM v1 get no frequency group; every other symbol gets one.
        if (version.Symbol.Contains("SMPM v1") == false)
        {
            groups.Add(networkFrequencyControlParameterGroup);
        }

        // Asymmetry thresholds appear only for CE307, CE308 or CE310 symbols that do not also
        // contain SMPM v1; for example, a symbol containing CE310 but not SMPM v1 gets the
        // voltage, frequency and asymmetry groups, plus PQIM if it also matches MetersCEx10.
        if (version.Symbol.Contains("CE307") || version.Symbol.Contains("CE308") || version.Symbol.Contains("CE310"))
        {
            if (version.Symbol.Contains("SMPM v1") == false)
            {
                groups.Add(voltageAsymmetryCoefficientThresholdParameterGroup);
            }
        }

        // The condition holds when the symbol contains any entry of MetersCEx10 as a substring.
        if (Libs.CEDlmsMeterCommon.CommonUtils.Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
        {
            groups.Add(PQIMMonitoringIntervalParameterGroup);
        }

        this.Groups = groups;

        _runtime = runtime;
        _localizer = localizer;

        _voltageQualityParameterGroup = voltageQualityParameterGroup;
        _networkFrequencyControlParameterGroup = networkFrequencyControlParameterGroup;
        _voltageAsymmetryCoefficientThresholdParameterGroup = voltageAsymmetryCoefficientThresholdParameterGroup;
        _PQIMMonitoringIntervalParameterGroup = PQIMMonitoringIntervalParameterGroup;

        // For SMPM v1 only the first parameter of the voltage quality group stays visible; the
        // loop starts at 1 to keep index 0 shown, and with one parameter or none it does nothing.
        if (version.Symbol.Contains("SMPM v1"))
        {
            for (int i = 1; i < this.Groups[0].Parameters.Count; i++)
            {
                this.Groups[0].Parameters[i].Visible = false;
            }
        }
    }

    /// <summary>
    /// Loads all four groups from the same store in a fixed order, even groups that are not shown
    /// for this version.
    /// </summary>
    public override void Load(IKeyValueStore store)
    {
        _voltageQualityParameterGroup.Load(store);
        _networkFrequencyControlParameterGroup.Load(store);
        _voltageAsymmetryCoefficientThresholdParameterGroup.Load(store);
        _PQIMMonitoringIntervalParameterGroup.Load(store);
    }

    /// <summary>
    /// Saves all four groups in the same order as Load, so a store holds entries for hidden groups
    /// too.
    /// </summary>
    public override void Save(IKeyValueStore store)
    {
        _voltageQualityParameterGroup.Save(store);
        _networkFrequencyControlParameterGroup.Save(store);
        _voltageAsymmetryCoefficientThresholdParameterGroup.Save(store);
        _PQIMMonitoringIntervalParameterGroup.Save(store);
    }

    /// <summary>
    /// Read and Write run the groups one after another on the same context, so an exception from
    /// one group skips every group after it. The PQIM group goes through Handle, which acts only on
    /// its checked parameters. Any other action type throws.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var deviceActionType = context.DeviceActionType;

        if (deviceActionType == DeviceActionType.Read || deviceActionType == DeviceActionType.Write)
        {
            await _voltageQualityParameterGroup.HandleAction(context, cancellationToken);
            await _networkFrequencyControlParameterGroup.HandleAction(context, cancellationToken);
            await _voltageAsymmetryCoefficientThresholdParameterGroup.HandleAction(context, cancellationToken);
            await this._PQIMMonitoringIntervalParameterGroup.Handle(context, cancellationToken);
        }
        else
        {
            throw new Exception("Unsupported");
        }

    }

}
