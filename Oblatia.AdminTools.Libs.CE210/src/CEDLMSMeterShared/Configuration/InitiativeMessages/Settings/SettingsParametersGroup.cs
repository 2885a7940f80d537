/*
 * Builds the settings group for initiative (push) message delivery and moves its values between
 * the UI and a device session. The constructor picks the member parameters by device version and
 * points each one back at the group. HandleAction then routes Read or Write, but only when at
 * least one member is selected. Reading fills each selected parameter from Session.ReadState by
 * its state key. Writing sends each selected editable value through Session.WriteState, and checks
 * the output port against the ports the session reports before sending it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Extensions;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Settings;

public class SettingsParametersGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    public SettingsParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
        InitiativeMessagesSettingParameter initiativeMessagesSettingParameter,
        OutPutMessageReasonParameter outPutMessageReasonParameter, PushClientNameParameter pushClientNameParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_INITIATIVE_DELIVERY_PUSH_SETTING"];
        Visible = true;
        CheckBoxShow = true;
        Editable = true;

        // Versions whose symbol contains "SPODES v2" (an ordinal, case-sensitive match) get only
        // the port parameter; all other versions also get the message-reason and push-client-name
        // parameters.
        if (!version.Symbol.Contains("SPODES v2"))
        {
            Parameters = new ObservableCollection<Parameter>
            {
                initiativeMessagesSettingParameter,
                outPutMessageReasonParameter,
                pushClientNameParameter
            };
        }
        else
        {
            Parameters = new ObservableCollection<Parameter>
            {
                initiativeMessagesSettingParameter
            };
        }

        // Sets GroupObj on each member to this group so the parameter can reach the group it
        // belongs to.
        foreach (var p in Parameters)
            p.GroupObj = this;
    }

    public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // With no member selected the action is ignored; actions other than Read and Write fall
        // through the switch and do nothing.
        var check = Parameters.Where(w => w.State == ParStates.Selected);

        if (!check.Any())
            return;

        switch (context.Action)
        {
            case Actions.Read:
                await Read(context, cancellationToken);
                break;

            case Actions.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Tracks the parameter currently being read so the catch block can mark exactly that one
        // failed before rethrowing; parameters read earlier keep their new values.
        CommonOperationParameter? parameter = null;

        try
        {
            // Only CommonOperationParameter members take part; unselected ones and ones with no
            // state key are skipped without any state change.
            foreach (var para in Parameters.OfType<CommonOperationParameter>())
            {
                if (para == null)
                    continue;

                if (para.State != ParStates.Selected)
                    continue;

                parameter = para;

                var meta = para.GetStateKey();

                if (meta == null)
                    continue;

                var result = await context.Session.ReadState(meta, cancellationToken);

                // SetValue is reached through the concrete type, so a parameter that is neither
                // CommonReadParameter nor CommonReadWriteParameter has its state read but the
                // result is not stored.
                if (para is CommonReadParameter commonReadParameter)
                    commonReadParameter.SetValue(result);
                else if (para is CommonReadWriteParameter commonReadWriteParameter)
                    commonReadWriteParameter.SetValue(result);
            }
        }
        catch
        {
            parameter?.SetState(false);
            throw;
        }
    }

    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Tracks the parameter being written so an exception marks that one failed before it is
        // rethrown.
        CommonReadWriteParameter? parameter = null;

        var mes = string.Empty;

        try
        {
            foreach (var para in Parameters.OfType<CommonReadWriteParameter>())
            {
                if (para == null)
                    continue;

                if (para.State != ParStates.Selected)
                    continue;

                // Info-type parameters are display-only and are never written.
                if (para.ParType == ParTypes.Info)
                    continue;

                parameter = para;

                var meta = para.GetStateKey();

                if (meta == null)
                    continue;

                var val = para.GetValue();

                // A null value ends the whole write, so later selected parameters are not sent;
                // InitiativeMessagesSettingParameter.GetValue has already marked itself failed in
                // that case.
                if (val == null)
                    return;

                // The output port must be one the session reports. If no list comes back, or the
                // chosen name is not in it, the parameter fails and the write stops; the second
                // case also logs the localized interface-absent message with the value.
                if (meta == "ST_PUSH_MESSAGE_OUTPUT_PORT")
                {
                    var availablePorts = await GetAvailablePorts(context, cancellationToken);

                    if (availablePorts == null)
                    {
                        para.SetState(false);
                        return;
                    }

                    if (val == null || !availablePorts.Contains(val.ToString()))
                    {
                        _runtime.LogError(string.Format(_localizer["Log_InterfaceAbsent"], val));
                        para.SetState(false);
                        return;
                    }
                }

                // The boolean result of WriteState becomes the parameter's success state.
                var result = await context.Session.WriteState(meta, val, cancellationToken);
                para.SetState(result);
            }
        }
        catch
        {
            parameter?.SetState(false);
            throw;
        }
    }

    private async Task<string[]> GetAvailablePorts(PageExchangeContext? context, CancellationToken cancellationToken)
    {
        // Starts empty, so when Invoke yields no task the port check in Write fails its Contains
        // test and logs the value as absent.
        var availablePorts = new string[0];

        try
        {
            // Asks the session to run the named function, which yields a task producing the
            // available port names.
            var task = context.Session.Invoke<Task<string[]>>("FUNC_GET_AVAILABLE_PORTS", default(CancellationToken));

            if (task != null)
            {
                availablePorts = await task;
            }
        }
        catch { throw; }

        return availablePorts;
    }
}

[AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_PORT")]
[AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION")]
public class InitiativeMessagesSettingParameter : CommonReadWriteParameter
{
    public InitiativeMessagesSettingParameter(ICEStringLocalizer localizer)
    {
        Visible = true;
        ParType = ParTypes.Editable;
        State = ParStates.Visible;
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(localizer["PORT_OPTO"], localizer["PORT_COM1"], localizer["PORT_COM2"], localizer["PORT_COM3"]),
                Value = null
            }
        };
    }

    /// <summary>
    /// The combo box stores the selected index as an int, and parsing it as Port turns it into the
    /// enum name passed to WriteState. Enum.TryParse also accepts a number with no matching member,
    /// and ToString then returns the number itself. A value that is not an int marks the parameter
    /// failed and gives null.
    /// </summary>
    public override string? GetValue()
    {
        var val = Values[0].Value;

        if (
            val != null &&
            int.TryParse(val.ToString(), out var valInt) &&
            Enum.TryParse(valInt.ToString(), out Port port)
            )
        {
            return port.ToString();
        }
        else
        {
            SetState(false);
            return null;
        }
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Only an exact Port member name is accepted, because IsDefined on a string matches names
        // case-sensitively, so a numeric string is rejected. The member's int value then becomes
        // the combo-box selection.
        if (val != null && Enum.IsDefined(typeof(Port), val) && Enum.TryParse(val, out Port result))
        {
            Values[0].Value = (int)result;
            ExecState = ParExecStates.Completed;
        }
        else
        {
            ExecState = ParExecStates.Error;
        }
    }
}

[AtLibraryKey("AT_PUSH_DELIVERY_METHOD")]
[AtCaptionLocalizationKey("AT_PUSH_DELIVERY_METHOD_CAPTION")]
public class DeliveryMethodParameter : CommonReadWriteParameter
{
    public DeliveryMethodParameter(ICEStringLocalizer localizer)
    {
        Visible = true;
        ParType = ParTypes.Editable;
        State = ParStates.Visible;
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(localizer["DELIVERY_METHOD_Tcp"], localizer["DELIVERY_METHOD_Udp"], localizer["DELIVERY_METHOD_Hdlc"]),
                Value = null
            }
        };
    }

    /// <summary>
    /// Same index-to-name conversion as the port parameter but for TransportServiceType; any
    /// exception also yields null with the parameter marked failed.
    /// </summary>
    public override string? GetValue()
    {
        try
        {
            var val = Values[0].Value;

            if (
                val != null &&
                int.TryParse(val.ToString(), out var valInt) &&
                Enum.TryParse(valInt.ToString(), out TransportServiceType port)
                )
            {
                return port.ToString();
            }
            else
            {
                SetState(false);
                return null;
            }
        }
        catch { SetState(false); return null; }
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Unlike the port parameter there is no IsDefined check, so Enum.TryParse also accepts
        // numeric strings, including numbers with no matching member.
        if (val != null && Enum.TryParse<TransportServiceType>(val, out TransportServiceType result))
        {
            Values[0].Value = (int)result;
            ExecState = ParExecStates.Completed;
        }
        else
        {
            ExecState = ParExecStates.Error;
        }
    }
}
