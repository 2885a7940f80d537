/*
 * Reads the current day's tariff schedule from the device session as a single JSON state and
 * spreads it over the T1 to T4 parameters. The whole group is fetched once per read rather than
 * per parameter. Tariffs absent from the payload show a dash, and a null payload or a failed read
 * marks the group's parameters failed.
 */
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

[AtMeta<string>("HES_STATE_KEY", "ST_ACTIVE_SHEDULE_STATE")]
public class TariffScheduleParametersGroup(Runtime runtime,
                                           DeviceVersion version,
                                           ICEStringLocalizer localizer,
                                           CurrentTariffT1Parameter currentTariffT1Parameter,
                                           CurrentTariffT2Parameter currentTariffT2Parameter,
                                           CurrentTariffT3Parameter currentTariffT3Parameter,
                                           CurrentTariffT4Parameter currentTariffT4Parameter
    ) : StateGroupCommon(runtime,
                         version,
                         localizer,
                         localizer["TariffScheduleCurrentDay"],
                         [currentTariffT1Parameter,
                          currentTariffT2Parameter,
                          currentTariffT3Parameter,
                          currentTariffT4Parameter])
{
    /// <summary>
    /// Typed handles to the same instances given to the base list, so values can be set per tariff
    /// without searching Parameters.
    /// </summary>
    private CurrentTariffT1Parameter _currentTariffT1Parameter = currentTariffT1Parameter;
    private CurrentTariffT2Parameter _currentTariffT2Parameter = currentTariffT2Parameter;
    private CurrentTariffT3Parameter _currentTariffT3Parameter = currentTariffT3Parameter;
    private CurrentTariffT4Parameter _currentTariffT4Parameter = currentTariffT4Parameter;

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Only tag reads do anything; other action types return without touching parameter state.
        if (context.DeviceActionType != DeviceActionType.ReadTags)
        {
            return;
        }

        // If nothing is selected, the session is never queried.
        if (Parameters.Any(x => x.State == ParameterState.Selected) is false)
        {
            return;
        }

        // A missing key returns quietly, without marking the parameters failed.
        var groupKey = CommonMethods.GetGroupKey(this);
        if (groupKey is null)
        {
            return;
        }

        try
        {
            string? json = await context.Session.ReadState(groupKey, cancellationToken);
            if (json is not null)
            {
                var data = JsonSerializer.Deserialize<TariffsScheduleCurrentDTO>(json);
                if (data != null)
                {
                    // Absent tariffs become null and then "-" via ConvertString, so a payload
                    // holding only T1 and T2 leaves T3 and T4 showing "-".
                    _currentTariffT1Parameter.SetValue(ConvertString(data.TariffsScheduleCurrent.ContainsKey(Tariff.T1)
                                                       ? data.TariffsScheduleCurrent[Tariff.T1] : null));
                    _currentTariffT2Parameter.SetValue(ConvertString(data.TariffsScheduleCurrent.ContainsKey(Tariff.T2)
                                                       ? data.TariffsScheduleCurrent[Tariff.T2] : null));
                    _currentTariffT3Parameter.SetValue(ConvertString(data.TariffsScheduleCurrent.ContainsKey(Tariff.T3)
                                                       ? data.TariffsScheduleCurrent[Tariff.T3] : null));
                    _currentTariffT4Parameter.SetValue(ConvertString(data.TariffsScheduleCurrent.ContainsKey(Tariff.T4)
                                                       ? data.TariffsScheduleCurrent[Tariff.T4] : null));
                    // Returning here skips the failure marking below.
                    return;
                }
            }

            // Reached when the session returns null or the JSON deserializes to null.
            Parameters.SetExecutionResultState(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation propagates without marking the parameters failed.
            throw;
        }
        catch (Exception)
        {
            // Any other error, malformed JSON included, marks the parameters failed and is then
            // rethrown.
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    /// <summary>
    /// Only null becomes the dash; an empty string passes through as it is.
    /// </summary>
    private string ConvertString(string? val) => val ?? "-";
}
