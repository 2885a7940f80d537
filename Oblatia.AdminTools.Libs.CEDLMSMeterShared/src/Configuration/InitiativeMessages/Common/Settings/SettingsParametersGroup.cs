/*
 * Groups the push-delivery settings of one push channel and exchanges them with the device. Handle
 * dispatches on the page action to Read or Write. Each walks the parameters in list order,
 * resolves each applied parameter's state key through GetKey and reads or writes it through the
 * session. Port values are checked against the ports the device reports before they are written. A
 * failure marks the parameter being processed as failed and is rethrown.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

public class SettingsParametersGroup : GroupEx
{
    private readonly string _pushNumber;

    private readonly Runtime _runtime;

    private readonly DeviceVersion _version;

    private readonly ICEStringLocalizer _localizer;

    public SettingsParametersGroup(
        Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        string pushNumber,
        InitiativeMessagesSettingParameter initiativeMessagesSettingParameter,
        OutPutMessageReasonParameter outPutMessageReasonParameter,
        PushClientNameParameter pushClientNameParameter,
        DeliveryMethodParameter deliveryMethodParameter)
    {
        _pushNumber = pushNumber;

        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_INITIATIVE_DELIVERY_PUSH_SETTING"];
        Visible = true;
        CheckBoxShow = true;
        Editable = true;

        Parameters =
        [
            initiativeMessagesSettingParameter,
            outPutMessageReasonParameter,
            pushClientNameParameter
        ];

        // The delivery-method parameter is added only for versions whose symbol contains one of
        // the Constants.MetersCEx10 entries, so other versions neither show nor exchange it.
        if (Constants.MetersCEx10.Any(x => version.Symbol.Contains(x)))
        {
            Parameters.Add(deliveryMethodParameter);
        }

        // The back-reference is set after the list is final, so the conditional parameter also
        // gets it.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (!Parameters.Where(w => w.State == ParameterState.Applied).Any())
        {
            return;
        }

        // Actions other than Read and Write fall through the switch and do nothing.
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                await Read(context, cancellationToken);
                break;

            case DeviceActionType.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Holds the parameter in progress so the catch block marks exactly that one failed;
        // parameters finished earlier keep their states.
        CommonOperationParameter? parameter = null;

        try
        {
            foreach (var para in Parameters.OfType<CommonOperationParameter>())
            {
                if (para is not null && para.State == ParameterState.Applied)
                {
                    parameter = para;

                    var key = para.GetStateKey();

                    if (key is not null)
                    {
                        key = GetKey(key);

                        // The session must implement IDeviceDataReader. The raw string result is
                        // handed to the parameter's own SetValue, so each parameter type parses it
                        // its own way.
                        var result = await ((IDeviceDataReader)context.Session).ReadState(key, cancellationToken);

                        if (para is CommonReadParameter)
                        {
                            ((CommonReadParameter)(object)para).SetValue(result);
                        }
                        else if (para is CommonReadWriteParameter)
                        {
                            ((CommonReadWriteParameter)(object)para).SetValue(result);
                        }
                    }
                }
            }
            return;
        }
        catch (OperationCanceledException) { throw; }
        catch
        {
            // Cancellation is rethrown above without touching states; any other failure marks the
            // current parameter failed before rethrowing.
            parameter?.SetState(false);
            throw;
        }
    }

    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        CommonReadWriteParameter? parameter = null;

        try
        {
            foreach (var para in Parameters.OfType<CommonReadWriteParameter>())
            {
                // Read-only parameters are skipped even when applied.
                if (para is not null && para.State == ParameterState.Applied && para.ParameterAccessLevel != ParameterAccessLevel.Read)
                {
                    parameter = para;

                    var key = para.GetStateKey();

                    if (key is not null)
                    {
                        key = GetKey(key);

                        var val = para.GetValue();
                        // A null value ends the whole write, so applied parameters later in the
                        // list are not written either.
                        if (val is null)
                        {
                            return;
                        }

                        // For port settings, the value must first be one of the strings the device
                        // reports as available, such as a Port name from
                        // InitiativeMessagesSettingParameter.GetValue.
                        if (key.Contains("PORT"))
                        {
                            var availablePorts = await GetAvailablePorts(context, cancellationToken);
                            
                            if (availablePorts is null)
                            {
                                para.SetState(false);
                                return;
                            }

                            if (val is null || !availablePorts.Contains(val.ToString()))
                            {
                                // The warning names the rejected port. The parameter is then
                                // marked failed and the write stops, sending nothing for it or for
                                // later parameters.
                                _runtime.LogWarning(string.Format(_localizer["Log_InterfaceAbsent"], val));
                                para.SetState(false);
                                return;
                            }
                        }
                        var result = await ((IDeviceDataWriter)context.Session).WriteState(key, val, cancellationToken);
                        // The parameter's state follows the boolean the session returns for the
                        // write.
                        para.SetState(result);
                    }
                }
            }
            return;
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception)
        {
            parameter?.SetState(false);
            // Failures on delivery-method or event-source symbols get an extra warning before the
            // exception is rethrown.
            if (parameter is not null
                && (parameter.Symbol.Contains("_DELIVERY_METHOD") || parameter.Symbol.Contains("_EVENT_SOURCE")))
            {
                _runtime.LogWarning(_localizer["Log_CheckDeliveryMethodAndEventSourceForPush"]);
            }
            throw;
        }
    }

    private async Task<string[]> GetAvailablePorts(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var ports = new string[] { };

        try
        {
            // A null task from the command invoker leaves the empty array, which makes every port
            // value fail the availability check.
            var portsTask = ((IDeviceCommandInvoker)context.Session).Invoke<Task<string[]>>("FUNC_GET_AVAILABLE_PORTS", default(CancellationToken));
            if (portsTask is not null)
            {
                ports = await portsTask;
            }
        }
        catch
        {
            throw;
        }

        return ports;
    }

    /// <summary>
    /// Resolves a state key against the "PUSH" prefix and this group's push number; both Read and
    /// Write go through it.
    /// </summary>
    private string GetKey(string meta) => CommonMethods.GetHesSymbolByPrefix(meta, "PUSH", _pushNumber);
}
