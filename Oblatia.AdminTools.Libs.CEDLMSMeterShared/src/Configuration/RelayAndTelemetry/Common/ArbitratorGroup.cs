/*
 * Presents the arbitrator settings of one device object as a table of eight rows, one manual and
 * seven local, each with five value columns, and reads or writes them as a single JSON state
 * addressed by the symbol. A row's Arbitr name, once its ARBITR_ prefix is removed, names a
 * DioControlEventType that selects the row's entries in the permission, weight and last-request
 * maps. Handle dispatches to ReadExchange or WriteExchange by action type. Both report success or
 * failure to every parameter through SetExecutionResultState.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using CommonUtils = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
public class ArbitratorGroup : GroupEx
{
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    private readonly string _symbol;
    private readonly ArbitratorParameter _ARBITR_MANUAL;
    private readonly ArbitratorParameter _ARBITR_LOCAL_1;
    private readonly ArbitratorParameter _ARBITR_LOCAL_2;
    private readonly ArbitratorParameter _ARBITR_LOCAL_3;
    private readonly ArbitratorParameter _ARBITR_LOCAL_4;
    private readonly ArbitratorParameter _ARBITR_LOCAL_5;
    private readonly ArbitratorParameter _ARBITR_LOCAL_6;
    private readonly ArbitratorParameter _ARBITR_LOCAL_7;
    public ArbitratorGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, string symbol, ArbitratorParameter ARBITR_MANUAL, ArbitratorParameter ARBITR_LOCAL_1, ArbitratorParameter ARBITR_LOCAL_2, ArbitratorParameter ARBITR_LOCAL_3, ArbitratorParameter ARBITR_LOCAL_4, ArbitratorParameter ARBITR_LOCAL_5, ArbitratorParameter ARBITR_LOCAL_6, ArbitratorParameter ARBITR_LOCAL_7)
    {
        Editable = true;
        Visible = true;
        ShowTable = true;
        Caption = localizer["AT_ARBITRATOR_CAPTION"];
        Tags = new ObservableCollection<Tag>
        {
            CommonUtils.CommonMethods.GetTagObis(symbol)
        };
        ParameterCaptionColumnName = localizer["ARBITRATOR_Number"];
        // Column order matters: ReadExchange and WriteExchange address each row's values by index
        // 0 to 4 in this same order.
        ParValueCaptions = new List<string>(5)
        {
            localizer["ARBITRATOR_DisconnectionPermission"],
            localizer["ARBITRATOR_ConnectionPermission"],
            localizer["ARBITRATOR_DisconnectionWeight"],
            localizer["ARBITRATOR_ConnectionWeight"],
            localizer["ARBITRATOR_LastRequest"]
        };
        Parameters = new ObservableCollection<Parameter>
        {
            ARBITR_MANUAL,
            ARBITR_LOCAL_1,
            ARBITR_LOCAL_2,
            ARBITR_LOCAL_3,
            ARBITR_LOCAL_4,
            ARBITR_LOCAL_5,
            ARBITR_LOCAL_6,
            ARBITR_LOCAL_7
        };
        _runtime = runtime;
        _localizer = localizer;
        _symbol = symbol;
        _ARBITR_MANUAL = ARBITR_MANUAL;
        _ARBITR_LOCAL_1 = ARBITR_LOCAL_1;
        _ARBITR_LOCAL_2 = ARBITR_LOCAL_2;
        _ARBITR_LOCAL_3 = ARBITR_LOCAL_3;
        _ARBITR_LOCAL_4 = ARBITR_LOCAL_4;
        _ARBITR_LOCAL_5 = ARBITR_LOCAL_5;
        _ARBITR_LOCAL_6 = ARBITR_LOCAL_6;
        _ARBITR_LOCAL_7 = ARBITR_LOCAL_7;
        // Gives each row a back-reference to this group.
        foreach (Parameter parameter in Parameters)
        {
            parameter.GroupObj = this;
        }
    }
    private async Task ReadExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            // This stays true when the session returns no state, so a null read is still reported
            // as success for all parameters.
            var readBool = true;
            var state = await context.Session.ReadState(_symbol, cancellationToken);
            if (state != null)
            {
                var data = JsonSerializer.Deserialize<ArbitratorDTO>(state);
                if (data != null)
                {
                    foreach (var parameter in Parameters.OfType<ArbitratorParameter>())
                    {
                        // For example, "ARBITR_LOCAL_1" is parsed as "LOCAL_1". The first name
                        // that fails to parse breaks the loop and marks the whole read failed,
                        // while rows already filled keep their new values.
                        if (Enum.TryParse<DioControlEventType>(parameter.Arbitr.Replace("ARBITR_", ""), out var type))
                        {
                            if (data.Permissions.ContainsKey(type))
                            {
                                parameter.Values[0].Value = data.Permissions[type][ActionType.Disconnect];
                                parameter.Values[1].Value = data.Permissions[type][ActionType.Сonnect];
                            }
                            if (data.Weights.ContainsKey(type))
                            {
                                // A weight is shown as its position in Enum.GetValues rather than
                                // its raw value; for example, the third listed ArbitratorWeigh
                                // value is stored as 2, which matches the index that WriteExchange
                                // maps back.
                                if (Enum.TryParse<ArbitratorWeigh>(data.Weights[type][ActionType.Disconnect].ToString(), out var disconnectWeight))
                                {
                                    var index = Array.IndexOf(Enum.GetValues(disconnectWeight.GetType()), disconnectWeight);
                                    parameter.Values[2].Value = index;
                                }
                                if (Enum.TryParse<ArbitratorWeigh>(data.Weights[type][ActionType.Сonnect].ToString(), out var connectWeight))
                                {
                                    var index = Array.IndexOf(Enum.GetValues(connectWeight.GetType()), connectWeight);
                                    parameter.Values[3].Value = index;
                                }
                            }
                            if (data.LastRequest.ContainsKey(type))
                            {
                                var dicconnect = data.LastRequest[type][ActionType.Disconnect];
                                var con = data.LastRequest[type][ActionType.Сonnect];
                                // Packs the last request into one column: 0 when a disconnect was
                                // requested, otherwise 1 when a connect was requested, and 2 when
                                // neither flag is set.
                                parameter.Values[4].Value = data.LastRequest[type][ActionType.Disconnect] ? 0 : (data.LastRequest[type][ActionType.Сonnect] ? 1 : 2);
                            }
                            continue;
                        }
                        readBool = false;
                        break;
                    }
                }
                else readBool = false;
            }
            Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(Parameters, readBool);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown as is and leaves the parameter states untouched.
            throw;
        }
        catch
        {
            // Any other error marks every parameter as failed before it is rethrown.
            Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(Parameters, false);
            throw;
        }
    }

    private async Task WriteExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            // Both maps are keyed by the row type's position in Enum.GetValues and cast back to
            // DioControlEventType when the DTO is built. Two rows with the same type make Add
            // throw, and the outer catch reports that as a failure.
            Dictionary<int, Dictionary<ActionType, bool>> permissionDic = [];
            Dictionary<int, Dictionary<ActionType, ArbitratorWeigh>> waitDic = [];
            var writeBool = true;
            foreach (var parameter in Parameters.OfType<ArbitratorParameter>())
            {
                if (Enum.TryParse<DioControlEventType>(parameter.Arbitr.Replace("ARBITR_", ""), out var type))
                {
                    var ind = Array.IndexOf(Enum.GetValues(type.GetType()), type);
                    var dval = parameter.Values[0].Value; // Введенное значение для поля "Запрет отключения нагрузки"
                    var cval = parameter.Values[1].Value; // Введенное значение для поля "Запрет подключения нагрузки"
                    if (dval == null || cval == null) //проверка на пустые значения
                    {
                        writeBool = false;
                        break;
                    }
                    // A column value of 1 sets the flag; any other number, such as 0 or 2, gives
                    // false.
                    permissionDic.Add(ind, new Dictionary<ActionType, bool>
                    {
                        { ActionType.Disconnect, Convert.ToInt32(dval) == 1 },
                        { ActionType.Сonnect, Convert.ToInt32(cval) == 1 }
                    });
                    var dweigh = parameter.Values[2].Value; //Введенное значение для поля "Вес запроса на отключения нагрузки"
                    var cweigh = parameter.Values[3].Value; //Введенное значение для поля "Вес запроса на подключения нагрузки"
                    if (dweigh == null || cweigh == null) //проверка на пустые значения
                    {
                        writeBool = false;
                        break;
                    }
                    //приведение к соответствующему типу
                    var dweighValue = (Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(cweigh)));
                    var cweightValue = (Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(dweigh)));
                    if ((dweighValue == null || cweightValue == null))
                    {
                        writeBool = false;
                        break;
                    }
                    // Reparses the boxed enum values to obtain typed ArbitratorWeigh values for
                    // the weight map.
                    if (Enum.IsDefined(typeof(ArbitratorWeigh), dweighValue) && Enum.IsDefined(typeof(ArbitratorWeigh), cweightValue)
                        && Enum.TryParse<ArbitratorWeigh>(dweighValue.ToString(), out var druType) && Enum.TryParse<ArbitratorWeigh>(cweightValue.ToString(), out var cType))
                    {
                        waitDic.Add(ind, new Dictionary<ActionType, ArbitratorWeigh>
                        {
                            { ActionType.Disconnect, cType},
                            { ActionType.Сonnect, druType}
                        });
                        continue;
                    }
                    else
                    {
                        writeBool = false;
                        break;
                    }
                }
                else
                {
                    // A row whose name does not parse aborts the whole write.
                    writeBool = false;
                    break;
                }

            }
            // Any validation failure above skips sending altogether, so rows that passed before
            // the failing one are not written either.
            if (writeBool)
            {
                var newPermission = permissionDic.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                var newWieght = waitDic.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                // With no ArbitratorParameter rows both maps stay empty, nothing is sent and no
                // result state is set.
                if (permissionDic.Any() || waitDic.Any())
                {
                    // An empty map is passed as null rather than as an empty dictionary.
                    var arbit = new ArbitratorWriteDTO(permissionDic.Any() ? newPermission : null, waitDic.Any() ? newWieght : null);
                    var res = await context.Session.WriteState(_symbol, JsonSerializer.Serialize(arbit), cancellationToken);
                    // The session's write result becomes the state shown on every parameter.
                    Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(Parameters, res);
                }
            }
            else
            {
                Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(Parameters, false);
            }
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch
        {
            Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(Parameters, false);
            throw;
        }
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Nothing is exchanged unless at least one parameter is checked; once one is, the read or
        // write covers all rows.
        if (!Parameters.Where(w => w.State == ParameterState.Checked).Any()) return;
        // Action types other than Read and Write match no case and do nothing.
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                {
                    await ReadExchange(context, cancellationToken);
                    break;
                }
            case DeviceActionType.Write:
                {
                    await WriteExchange(context, cancellationToken);
                    break;
                }
        }
    }
}
