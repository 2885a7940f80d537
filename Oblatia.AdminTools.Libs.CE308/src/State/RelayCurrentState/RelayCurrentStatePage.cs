/*
 * Shows a read-only page with two table groups, one for load relay 1 and one for signal relay 1,
 * and fills their parameters from the device when the page is read. Exchange runs the load pass
 * and then the signal pass. Each pass finds its parameters by reflecting over this class's private
 * Parameter fields whose names contain a relay tag. For each parameter in the Read state, the pass
 * looks up a HES_STATE_KEY meta attribute on the parameter's class, reads that key from the
 * session, turns the reply into an integer value and sets ExecState. Any exception marks every
 * parameter of that pass as Error and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState;

[AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_CURRENT_RELAY_STATE", NodesTypes.Page)]
[AtLibraryKey(AtLibPageConsts.AT_STATE_PAGE)]
public class RelayCurrentStatePage : Page
{
    /// <summary>
    /// These are kept in private fields because the exchange passes find parameters by reflecting
    /// over the field names. Renaming a field changes both its LOADRELAY1 or SIGNALRELAY1 filter
    /// match and its nameof case label.
    /// </summary>
    private readonly Parameter _LOADRELAY1_STATE;
    private readonly Parameter _LOADRELAY1_CONTROLSTATE;
    private readonly Parameter _LOADRELAY1_SWITCH_POSITION;
    private readonly Parameter _SIGNALRELAY1_TELEMETRY_MODE;
    private readonly Parameter _SIGNALRELAY1_CONTACTSTATE;
    private readonly Parameter _SIGNALRELAY1_CONTROLSTATE;
    /// <summary>
    /// Each argument's library key matches the AtLibraryKey on one DIO_* parameter class. The
    /// constructor groups the arguments into two read-only tables and stores them in fields for the
    /// exchange passes.
    /// </summary>
    public RelayCurrentStatePage(
        // RELAY LOAD CURRENT STATE
        [AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_STATE_PARAMETER)] Parameter LOADRELAY1_STATE,
        [AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER)] Parameter LOADRELAY1_CONTROLSTATE,
        [AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER)] Parameter LOADRELAY1_SWITCH_POSITION,

        // RELAY SIGNAL CURRENT STATE
        [AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_PARAMETER)] Parameter SIGNALRELAY1_TELEMETRY_MODE,
        [AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER)] Parameter SIGNALRELAY1_CONTROLSTATE,
        [AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER)] Parameter SIGNALRELAY1_CONTACTSTATE)
    {
        Editable = false;
        var relayLoadState = new Group()
        {
            Caption = Main.GetString(LocalizationKeys.RELAY_LOAD_CURRENT_STATE),
            ShowTable = true,
            Visible = true,
            Editable = false,
            Parameters = [LOADRELAY1_STATE, LOADRELAY1_CONTROLSTATE, LOADRELAY1_SWITCH_POSITION],
        };

        var relaySignalState = new Group()
        {
            Caption = Main.GetString(LocalizationKeys.RELAY_SIGNAL1_CURRENT_STATE),
            ShowTable = true,
            Visible = true,
            Editable = false,
            Parameters = [SIGNALRELAY1_TELEMETRY_MODE, SIGNALRELAY1_CONTROLSTATE, SIGNALRELAY1_CONTACTSTATE],
        };

        Groups = [relayLoadState, relaySignalState];

        _LOADRELAY1_STATE = LOADRELAY1_STATE;
        _LOADRELAY1_CONTROLSTATE = LOADRELAY1_CONTROLSTATE;
        _LOADRELAY1_SWITCH_POSITION = LOADRELAY1_SWITCH_POSITION;
        _SIGNALRELAY1_TELEMETRY_MODE = SIGNALRELAY1_TELEMETRY_MODE;
        _SIGNALRELAY1_CONTACTSTATE = SIGNALRELAY1_CONTACTSTATE;
        _SIGNALRELAY1_CONTROLSTATE = SIGNALRELAY1_CONTROLSTATE;
    }

    /// <summary>
    /// The signal pass starts only after the load pass finishes. An exception from the load pass
    /// propagates, so the signal pass is not attempted.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        await RelayLoadExchange(context, cancellationToken);
        await RelaySignalExchange(context, cancellationToken);
    }

    /// <summary>
    /// Only Actions.Read does any work; other actions return without touching the parameters. The
    /// three locals are reused as TryParse out targets, which resets them to default on failure.
    /// </summary>
    private async Task RelayLoadExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var state = false;
        var controlState = SwitchControlState.SWITCHOFF;
        var position = SwitchPositionRelay.AUTO;
        // Matches _LOADRELAY1_STATE, _LOADRELAY1_CONTROLSTATE and _LOADRELAY1_SWITCH_POSITION. No
        // SIGNALRELAY1 name contains LOADRELAY1, so the two passes never share a field.
        var fields = GetFields().Where(x => x.Name.Contains("LOADRELAY1"));

        // If none of the matched parameters is in the Read state, the pass ends before any device
        // call.
        if (!FieldsChecked(fields).Any()) return;
        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    foreach (var fi in fields)
                    {
                        var para = fi.GetValue(this) as Parameter;
                        // A null field value throws here and lands in the catch, which marks the
                        // whole pass as Error.
                        ArgumentNullException.ThrowIfNull(para, nameof(para));

                        // Parameters not selected for reading keep their previous value and
                        // ExecState.
                        if (para.State != ParStates.Read) continue;
                        // The state key comes from an AtMetaAttribute<string> on the parameter's
                        // runtime class. A parameter without one, or with a null value, is skipped
                        // and gets no device read.
                        var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                        if (meta == null) continue;
                        if (meta.Value == null) continue;

                        // The cast throws InvalidCastException when the session is not an
                        // IDeviceDataReader. The reply is an object whose ToString text is parsed
                        // below.
                        var value = await ((IDeviceDataReader)context.Session).ReadState(meta.Value, cancellationToken);

                        if (para.Values is null) continue;
                        switch (fi.Name)
                        {
                            case nameof(_LOADRELAY1_STATE):
                                // bool.TryParse ignores case, so a reply of True stores 1 and
                                // False stores 0. Any other text, or a null reply, sets Error.
                                if (value != null && bool.TryParse(value.ToString(), out state))
                                {
                                    para.Values[0].Value = state ? 1 : 0;
                                    para.ExecState = ParExecStates.Success;
                                }
                                else para.ExecState = ParExecStates.Error;
                                break;
                            case nameof(_LOADRELAY1_CONTROLSTATE):
                                // This Enum.TryParse overload is case-sensitive and also accepts
                                // numeric text, so a reply of 2 parses even if no member has that
                                // value. The enum's integer is stored.
                                if (value != null && Enum.TryParse(value.ToString(), out controlState))
                                {
                                    para.Values[0].Value = (int)controlState;
                                    para.ExecState = ParExecStates.Success;
                                }
                                else para.ExecState = ParExecStates.Error;
                                break;
                            case nameof(_LOADRELAY1_SWITCH_POSITION):
                                // The position reply is parsed by the same rule as the control
                                // state, using SwitchPositionRelay.
                                if (value != null && Enum.TryParse(value.ToString(), out position))
                                {
                                    para.Values[0].Value = (int)position;
                                    para.ExecState = ParExecStates.Success;
                                }
                                else para.ExecState = ParExecStates.Error;
                                break;
                            // Reached only by a LOADRELAY1 field without its own case. Its value
                            // is cleared and its ExecState is left as it was.
                            default:
                                para.Values[0].Value = null;
                                break;
                        }
                    }
                }
                catch
                {
                    // Marks every LOADRELAY1 parameter as Error before rethrowing, including ones
                    // already read successfully in this pass.
                    SetState(fields, false);
                    throw;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Follows the same flow as the load pass for the SIGNALRELAY1 fields. The difference is that
    /// contact state and telemetry mode replies are JSON text deserialized into DTOs.
    /// </summary>
    private async Task RelaySignalExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var controlState = SwitchControlState.SWITCHOFF;
        var fields = GetFields().Where(x => x.Name.Contains("SIGNALRELAY1"));

        if (!FieldsChecked(fields).Any()) return;
        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    foreach (var fi in fields)
                    {
                        var para = fi.GetValue(this) as Parameter;
                        ArgumentNullException.ThrowIfNull(para, nameof(para));

                        if (para.State != ParStates.Read) continue;
                        var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                        if (meta == null) continue;
                        if (meta.Value == null) continue;

                        var value = await ((IDeviceDataReader)context.Session).ReadState(meta.Value, cancellationToken);

                        if (para.Values is null) continue;
                        switch (fi.Name)
                        {
                            case nameof(_SIGNALRELAY1_CONTACTSTATE):
                                // The reply text is deserialized as a RelaySignalContactStateDTO,
                                // and RelaySignal1 true stores 1 while false stores 0. Malformed
                                // JSON throws into the catch; a JSON null returns null and falls
                                // through to Error.
                                string? json = value?.ToString();
                                if (json != null)
                                {
                                    var contactState = JsonSerializer.Deserialize<RelaySignalContactStateDTO>(json);
                                    if (contactState != null)
                                    {
                                        para.Values[0].Value = contactState.RelaySignal1 ? 1 : 0;
                                        para.ExecState = ParExecStates.Success;
                                        // This break leaves the switch, which skips the Error
                                        // assignment below.
                                        break;
                                    }
                                }
                                para.ExecState = ParExecStates.Error;
                                break;
                            case nameof(_SIGNALRELAY1_CONTROLSTATE):
                                // Uses the same case-sensitive, numeric-accepting enum parse as
                                // the load relay control state.
                                if (value != null && Enum.TryParse(value.ToString(), out controlState))
                                {
                                    para.Values[0].Value = (int)controlState;
                                    para.ExecState = ParExecStates.Success;
                                    break;
                                }
                                para.ExecState = ParExecStates.Error;
                                break;
                            case nameof(_SIGNALRELAY1_TELEMETRY_MODE):
                                // The reply text is deserialized as RelaySignalOperationDTO, and
                                // its Mode is stored as an integer.
                                string? str = value?.ToString();
                                if (str != null)
                                {
                                    var res = JsonSerializer.Deserialize<RelaySignalOperationDTO>(str);
                                    if (res != null)
                                    {
                                        para.Values[0].Value = (int)res.Mode;
                                        para.ExecState = ParExecStates.Success;
                                        break;
                                    }
                                }
                                break;
                            default:
                                para.Values[0].Value = null;
                                break;
                        }
                    }
                }
                catch
                {
                    SetState(fields, false);
                    throw;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reflects over the runtime type's non-public instance fields whose type is Parameter or
    /// derives from it. For this class, that yields the six readonly fields above.
    /// </summary>
    private IEnumerable<FieldInfo> GetFields() => GetType().GetFields(BindingFlags.NonPublic
        | BindingFlags.Instance).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));

    /// <summary>
    /// Keeps fields whose current value is a non-null Parameter with State Read. The passes use it
    /// only to test whether any such field exists.
    /// </summary>
    private IEnumerable<FieldInfo> FieldsChecked(IEnumerable<FieldInfo> fields) => fields
            .Where(x => x.GetValue(this) is Parameter para && para != null && para.State == ParStates.Read);

    /// <summary>
    /// Sets ExecState to Success when res is true and to Error otherwise, on each non-null
    /// parameter in fields. Both passes call it with false.
    /// </summary>
    private void SetState(IEnumerable<FieldInfo> fields, bool res)
    {
        foreach (var fi in fields)
        {
            var para = fi.GetValue(this) as Parameter;
            if (para is null) continue;
            para.ExecState = res ? ParExecStates.Success : ParExecStates.Error;
        }
    }
}
