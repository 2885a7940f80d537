/*
 * Drives the direct access command page. The constructor lays out two groups, one holding the
 * user's action parameter and one showing the device's status parameter, and Exchange dispatches
 * on the requested action. An ExecCommand builds a DirectAccessControl request from the action
 * parameter's values, serializes it to JSON and writes it to the device. A Read fetches the
 * current state as JSON, deserializes it into the nested DTO and fills the status parameter. Each
 * path runs only when its parameter is Writable and reports the outcome through that parameter's
 * ExecState.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Text.Json;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.DirectAccess.DirectAccessCommand;

[AtLibraryKey("AT_DIRECT_ACCESS_TO_INTERFACES_PAGE")]
[AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE", TreeNodesType.ButtonPage)]
public class DirectAccessCommandPage : DataModel.Page
{
    /// <summary>
    /// The injected parameters are kept so that Exchange can read the user's choices from one and
    /// write device results into the other.
    /// </summary>
    private readonly Parameter _DIRECT_ACCESS_ACTION;
    private readonly Parameter _DIRECT_ACCESS_STATUS;
    private readonly Runtime _runtime;

    /// <summary>
    /// The library keys on the arguments select which parameters are injected;
    /// AT_DIRECT_ACCESS_ACTION is the key that ActionParameter carries.
    /// </summary>
    public DirectAccessCommandPage(
        Runtime runtime,
        [AtLibraryKey("AT_DIRECT_ACCESS_ACTION")]
        Parameter DIRECT_ACCESS_ACTION,
        [AtLibraryKey("AT_DIRECT_ACCESS_STATUS")]
        Parameter DIRECT_ACCESS_STATUS)
    {
        Editable = false;

        Groups = new ObservableCollection<Group>
        {
            new()
            {
                // These captions follow the order of ActionParameter's values: action, slave
                // interface, inter-byte interval, inactivity time.
                Caption = Main.GetString("AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE"),
                Symbol = $"{nameof(DirectAccessCommandPage)}_DirectAccessActionGroup",
                Editable = false,
                ParValueCaptions = new List<string>
                {
                    Main.GetString("AT_DIRECT_ACCESS_ACTION_PARAMETER_CAPTION"),
                    Main.GetString("AT_DIRECT_ACCESS_SLAVE_INTERFACE_PARAMETER_CAPTION"),
                    Main.GetString("AT_DIRECT_ACCESS_INTER_BYTE_INTERVAL_PARAMETER_CAPTION"),
                    Main.GetString("AT_DIRECT_ACCESS_SET_TIME_OF_INACTIVITY_PARAMETER_CAPTION"),
                },
                CheckBoxShow = true,
                CheckAll = false,
                ShowTitle = false,
                Parameters = new ObservableCollection<Parameter>
                {
                    DIRECT_ACCESS_ACTION,
                }
            },
            new()
            {
                Caption = Main.GetString("AT_LIB_NODE_STATUS_OF_DIRECT_ACCESS"),
                Symbol = "DirectAccessStatusPage_DirectAccessStatusGroup",
                Editable = false,
                ShowTitle = false,
                ParValueCaptions = new List<string>
                {
                    Main.GetString("AT_DIRECT_ACCESS_STATUS_PARAMETER_CAPTION"),
                    Main.GetString("MASTER_INTERFACE"),
                    Main.GetString("SLAVE_INTERFACE"),
                    Main.GetString("SET_TIME_OF_INACTIVITY"),
                    Main.GetString("INTER_BYTE_INTERVAL"),
                },
                CheckBoxShow = true,
                CheckAll = true,
                Parameters = new ObservableCollection<Parameter>
                {
                    DIRECT_ACCESS_STATUS,
                }
            }
        };

        _DIRECT_ACCESS_ACTION = DIRECT_ACCESS_ACTION;
        _DIRECT_ACCESS_STATUS = DIRECT_ACCESS_STATUS;
        this._runtime = runtime;
    }

    /// <summary>
    /// Only the ExecCommand and Read action types do anything; any other type returns without
    /// contacting the device.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var command = context.DeviceActionType;

        // A fresh request object is made on every exchange, so no field values carry over from an
        // earlier command.
        var commandResponseDirectAccessStatus = new DirectAccessControl();

        if (command == DeviceActionType.ExecCommand)
        {
            await ExecCommand(session, commandResponseDirectAccessStatus, cancellationToken);
        }
        else if (command == DeviceActionType.Read)
        {
            await ReadStatus(session, cancellationToken);
        }
    }

    private async Task ExecCommand(IDeviceSession session, DirectAccessControl commandRequestDirectAccess, CancellationToken cancellationToken)
    {
        var pars = _DIRECT_ACCESS_ACTION;
        var action = _DIRECT_ACCESS_ACTION.Values[0].Value;
        // Unless the action parameter is Writable, the command is skipped and ExecState keeps its
        // previous value.
        if (pars.State != ParameterState.Writable)
        {
            return;
        }

        //Закрыть прямой доступ
        if (Convert.ToInt32(action) == 1)
        {
            // Closing sends only the action, leaving interface, timeout and interval at the
            // request's defaults, and the method returns before the open-path fields are filled.
            commandRequestDirectAccess.Action = InterfaceAction.Close;
            // The request is written as JSON under the CEAC_DIRECT_ACCESS_CONTROL state name.
            var xmlText = JsonSerializer.Serialize(commandRequestDirectAccess);
            try
            {
                await session.WriteState("CEAC_DIRECT_ACCESS_CONTROL", xmlText, cancellationToken);
                pars.ExecState = ParameterExecutionState.OK;
                return;
            }
            catch (Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.InnerUSPDErrorException ex)
            {
                // A device-reported error is swallowed: ExecState becomes String, and a warning is
                // logged only for the ER_VAL, ER_REG and ER_OVERFLOW codes.
                if (ex.ErrorCode is BscErr.ER_VAL or BscErr.ER_REG or BscErr.ER_OVERFLOW)
                    _runtime.LogWarning(ex.message);
                pars.ExecState = ParameterExecutionState.String;
                return;
            }

            catch (TimeoutException)
            {
                // The timeout is rethrown with a message chosen by channel state. An opened
                // channel means the device did not answer; otherwise the connection was never
                // established.
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Opened ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception ex) when (ex is not (OperationCanceledException))
            {
                // The filter lets cancellation propagate untouched, while any other failure is
                // logged, marked Error and rethrown.
                _runtime.LogError(string.Format(Main.GetString("Log_CommandError"), ex.Message));
                pars.ExecState = ParameterExecutionState.Error;
                throw;
            }
        }

        //Открыть прямой доступ
        if (action is 0)
        {
            commandRequestDirectAccess.Action = InterfaceAction.Open;
        }

        // The combo index picks the interface; for example, index 2 gives Communication_Module.
        // Any other value leaves SlaveInterface at its default.
        var slaveInterface = _DIRECT_ACCESS_ACTION.Values[1].Value;

        switch (slaveInterface)
        {
            case 0:
                commandRequestDirectAccess.SlaveInterface = SlaveInterfaceType.RS485_1;
                break;
            case 1:
                commandRequestDirectAccess.SlaveInterface = SlaveInterfaceType.RS485_2;
                break;
            case 2:
                commandRequestDirectAccess.SlaveInterface = SlaveInterfaceType.Communication_Module;
                break;
        }

        // Index 3 is the inactivity time and index 2 the inter-byte interval. With
        // ActionParameter's defaults, this sends Timeout 180 and ByteToByteInterval 0.
        var inactivityTime = _DIRECT_ACCESS_ACTION.Values[3].Value;
        var byteToByteInterval = _DIRECT_ACCESS_ACTION.Values[2].Value;

        // Both editors' ranges fit in UInt16, so values kept within them convert without overflow.
        commandRequestDirectAccess.Timeout = Convert.ToUInt16(inactivityTime);
        commandRequestDirectAccess.ByteToByteInterval = Convert.ToUInt16(byteToByteInterval);

        var xmlTextResponse = JsonSerializer.Serialize(commandRequestDirectAccess);

        try
        {
            await session.WriteState("CEAC_DIRECT_ACCESS_CONTROL", xmlTextResponse, cancellationToken);
            pars.ExecState = ParameterExecutionState.OK;
        }
        catch (Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.InnerUSPDErrorException ex)
        {
            // This matches the close path's handling, except that the general catch below sets
            // Error without logging.
            if (ex.ErrorCode is BscErr.ER_VAL or BscErr.ER_REG or BscErr.ER_OVERFLOW)
                _runtime.LogWarning(ex.message);
            pars.ExecState = ParameterExecutionState.String;
        }
        catch (TimeoutException)
        {
            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Opened ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex) when (ex is not (OperationCanceledException))
        {
            pars.ExecState = ParameterExecutionState.Error;
            throw;
        }
    }

    /// <summary>
    /// This is the target for deserializing the status JSON. Property names must match the JSON
    /// names, which System.Text.Json compares case-sensitively by default.
    /// </summary>
    public class DeviceDataDirectAccessStatusDto
    {
        public string MasterInterface { get; set; }
        public string State { get; set; }
        public string SlaveInterface { get; set; }
        public int Timeout { get; set; }
        public int ByteToByteInterval { get; set; }
    }

    /// <summary>
    /// Fills the status parameter's five values in the group's caption order: state, master
    /// interface, slave interface, inactivity time, inter-byte interval.
    /// </summary>
    private async Task ReadStatus(IDeviceSession session, CancellationToken cancellationToken)
    {
        var pars = _DIRECT_ACCESS_STATUS;
        // Reading happens only when the status parameter is Writable; otherwise nothing is read
        // and the values stay unchanged.
        if (pars.State == ParameterState.Writable)
        {
            try
            {
                var dataXml = await session.ReadState("CEAC_R_DIRECT_ACCESS_STATE", cancellationToken);

                var model = JsonSerializer.Deserialize<DeviceDataDirectAccessStatusDto>(dataXml);
                // Deserialize returns null for a JSON null literal. The exception thrown here is
                // caught below, which sets ExecState to Error and rethrows it.
                if (model == null)
                {
                    throw new Exception("Fail to read direct access status");
                }

                // A closed state has no interfaces or timings to show, so the text columns are
                // blanked and the numeric ones set to null, replacing values from an earlier read.
                if (model.State == "Closed")
                {
                    pars.Values[0].Value = Main.GetString("State_" + model.State);
                    pars.Values[1].Value = "";
                    pars.Values[2].Value = "";
                    pars.Values[3].Value = null;
                    pars.Values[4].Value = null;
                }
                else
                {
                    // Device strings become localization keys by prefix; for example, a State of
                    // Closed looks up State_Closed. Timeout goes to the inactivity column and
                    // ByteToByteInterval to the interval column.
                    pars.Values[0].Value = Main.GetString("State_" + model.State);
                    pars.Values[1].Value = Main.GetString("MasterInterface_" + model.MasterInterface);
                    pars.Values[2].Value = Main.GetString("SlaveInterface_" + model.SlaveInterface);
                    pars.Values[3].Value = model.Timeout;
                    pars.Values[4].Value = model.ByteToByteInterval;
                }

                pars.ExecState = ParameterExecutionState.OK;
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Opened ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception ex) when (ex is not (OperationCanceledException))
            {
                pars.ExecState = ParameterExecutionState.Error;
                throw;
            }
        }
    }
}
