/*
 * Groups the transformation-ratio switch with the current and voltage ratio parameters and
 * exchanges them with the meter on read and write actions. The constructor uses the device version
 * symbol to decide whether the two ratio parameters are included at all. Handle filters the action
 * type, and Action then walks the included parameters in order, reading each state key into its
 * parameter or writing its value back. Before a ratio value is written, the meter's
 * maximum-current state is read, and the write is refused unless that reading equals 10.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonUtils = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;

public class TransformationRatioParametersGroup : GroupEx
{
    /// <summary>
    /// Value that the ST_MAXIMUM_CURRENT reading must equal exactly, by float comparison, for a
    /// ratio write to go ahead.
    /// </summary>
    private const float MaximumCurrent = 10f;

    private readonly Hes.Exchanger.Core.Abstractions.Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    private CurrentTransformationRatioParameter _currentTransformationRatioParameter;
    private VoltageTransformationRatioParameter _voltageTransformationRatioParameter;
    private UseTransformationRatiosParameter _useTransformationRatiosParamete;

    public TransformationRatioParametersGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version, CurrentTransformationRatioParameter currentTransformationRatioParameter,
        VoltageTransformationRatioParameter
            voltageTransformationRatioParameter, UseTransformationRatiosParameter useTransformationRatiosParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_DEVICE_KTR"];
        ShowTable = true;
        Visible = true;
        Editable = true;

        // The switch parameter is always first, so on a write it is sent before any ratio value.
        Parameters = new ObservableCollection<Parameter>()
        {
            useTransformationRatiosParameter
        };

        // Ratio parameters are added only when the symbol contains an entry of MetersPhase3 and
        // does not contain "SMPM v1". Otherwise they are still kept in fields but are never
        // exchanged.
        if (CommonUtils.Constants.MetersPhase3.Any(a => version.Symbol.Contains(a)) &&
            !version.Symbol.Contains("SMPM v1"))
        {
            currentTransformationRatioParameter.ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            voltageTransformationRatioParameter.ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            Parameters.Add(currentTransformationRatioParameter);
            Parameters.Add(voltageTransformationRatioParameter);
        }

        _currentTransformationRatioParameter = currentTransformationRatioParameter;
        _voltageTransformationRatioParameter = voltageTransformationRatioParameter;
        _useTransformationRatiosParamete = useTransformationRatiosParameter;
    }


    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Any other action type leaves every parameter untouched.
        if (context.DeviceActionType is not (DeviceActionType.Read or DeviceActionType.Write))
        {
            return;
        }

        await Action(context, cancellationToken);
    }

    public async Task Action(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Parameters are handled one at a time in list order. An exception from one stops the
        // loop, so later parameters are not exchanged.
        foreach (var para in this.Parameters.OfType<CommonReadWriteParameter>())
        {
            if (para == null)
            {
                continue;
            }

            try
            {
                var meta = para.GetStateKey();
                if (meta == null)
                {
                    continue;
                }

                // Only parameters whose State is ReadWrite take part; any others are skipped
                // without a state change.
                if (para.State != ParameterState.ReadWrite)
                {
                    continue;
                }

                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        var value = await context.Session.ReadState(meta, cancellationToken);
                        para.SetValue(value);
                        break;
                    case DeviceActionType.Write:
                        var write = para.GetValue();
                        if (write == null)
                        {
                            para.SetState(false);
                            continue;
                        }

                        // The availability check runs once per ratio parameter, so writing both
                        // costs two reads of the maximum current.
                        if (para is TransformationRatioCommonParameter)
                        {
                            if (!await CheckAvailabilitiWriteKtr(context, cancellationToken))
                            {
                                _runtime.LogError(_localizer["Log_KtrChangeUnavailable"]);
                                para.SetState(false);
                                continue;
                            }
                        }

                        var rep = await context.Session.WriteState(meta, write, cancellationToken);
                        para.SetState(rep);
                        break;
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates without marking the parameter failed.
                throw;
            }
            catch (Exception)
            {
                // Any other failure marks this parameter failed before rethrowing, which also
                // abandons the rest of the list.
                para.SetState(false);
                throw;
            }
        }
    }

    private async Task<bool> CheckAvailabilitiWriteKtr(PageExchangeContext context, CancellationToken ct)
    {
        var maximumCurrentText = await context.Session.ReadState("ST_MAXIMUM_CURRENT", ct);

        // TryParse uses the current culture, so a null reply or text that does not parse counts as
        // unavailable; "10" passes and "5" does not.
        if (!float.TryParse(maximumCurrentText, out float maximumCurrent))
            return false;

        return maximumCurrent == MaximumCurrent;
    }
}
