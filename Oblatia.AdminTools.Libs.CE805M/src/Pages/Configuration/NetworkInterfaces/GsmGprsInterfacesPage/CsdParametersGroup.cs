/*
 * Shows the device's CSD settings as an editable group of five parameters and moves their values
 * between the editor and the meter through a session. The constructor builds the group with
 * editors whose limits match the width of each value. Exchange walks the parameters, picks a
 * per-parameter method by symbol, and stores that method's result back into the parameter. Each
 * per-parameter method chooses a driver read or write method name from the page action, then calls
 * ExecuteAsync, which invokes the driver by name and records success or failure on the parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ICE805M = Oblatia.Hes.Exchanger.Driver.CE805M.BiSyncCe805M;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.GsmGprsInterfacesPage;

/// <summary>
/// Wraps the CSD group for the configuration page. The `group` and `_runtime` members it assigns
/// come from GroupWrapperBase, because this class does not declare them.
/// </summary>
public class CsdParametersGroup : Abstractions.GroupWrapperBase
{
    /// <summary>
    /// Builds the group once, when the object is created. The symbols given to the parameters are
    /// the same strings that Exchange switches on, so renaming one means renaming both.
    /// </summary>
    public CsdParametersGroup(Runtime runtime)
    {
        _runtime = runtime;

        // The editor limits match the device types the values are converted to: 0–65535 for ushort
        // values and 0–255 for byte values. Combo boxes list localized enum names in Enum.GetNames
        // order, so the selected index is also the enum position.
        var group = new Group
        {
            Caption = Main.GetString("CsdParametersGroup"),
            Symbol = "GsmGprsInterfacePage_CsdParametersGroup",

            Parameters = new ObservableCollection<Parameter>
            {
                new ReadWriteParameter("RestartPeriod",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 65535)),

                new ReadWriteParameter("RestartOnDisconnect",
                    Editor.CreateCheckbox()),

                new ReadWriteParameter("InactivityRestartTimeout",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 255)),

                new ReadWriteParameter("ExchangeSpeed",
                    Editor.CreateCommonComboBox(LocalizeStrings(ExchangeSpeedValue))),

                new ReadWriteParameter("CsdCommunicationProtocol",
                    Editor.CreateCommonComboBox(LocalizeStrings(CommunicationProtocolValue)))
            }
        };

        this.group = group;
    }

    /// <inheritdoc />
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Only parameters in the Writing state are exchanged, on both read and write actions.
        // Other parameters keep their current values.
        foreach (var item in group.Parameters)
        {
            if (item.State == ParameterState.Writing)
            {
                object? result = null;

                // A symbol with no case leaves the result null, and that null is still stored in
                // the parameter below.
                switch (item.Symbol)
                {
                    case "SimSlot":
                        result = await SimSlotExchange(item, context, ct);
                        break;
                    case "RestartPeriod":
                        result = await RestartPeriodExchange(item, context, ct);
                        break;
                    case "RestartOnDisconnect":
                        result = await RestartOnDisconnectExchange(item, context, ct);
                        break;
                    case "InactivityRestartTimeout":
                        result = await InactivityRestartTimeoutExchange(item, context, ct);
                        break;
                    case "ExchangeSpeed":
                        result = await ExchangeSpeedExchange(item, context, ct);
                        break;
                    case "CsdCommunicationProtocol":
                        result = await CommunicationProtocolExchange(item, context, ct);
                        break;
                }

                // Whether the action is a read or a write, the value the driver returns replaces
                // the first value of the parameter. An exception from any exchange method ends the
                // loop, so later parameters are not processed.
                item.Values[0].Value = result;
            }
        }
    }

    #region CSD_PARS
    /// <summary>
    /// Enum names in declaration order. Read results are mapped back to an index in this array.
    /// </summary>
    private readonly static string[] SimSlotValue = Enum.GetNames<SimSlot>();

    /// <summary>
    /// Converts between a combo index and a SimSlot value. It returns the index of the name the
    /// device reports.
    /// </summary>
    private async Task<int> SimSlotExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // The cast runs before ExecuteAsync. If the value is null or not an int, the cast
            // throws and the parameter's ExecState is not updated.
            var value = UserDataHelper.ParseEnumByIndex<SimSlot>((int)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteCsdSimnumCfg);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadCsdSimnumCfg);
            args = [ct];
        }

        var result = await ExecuteAsync<SimSlot>(tableParameter, context, method, args);
        // This matches the enum's name text, not its number. If the names were [A, B], a result of
        // B would give index 1. A value that ToString does not render as a declared name gives -1.
        return Array.IndexOf(SimSlotValue, result.ToString());
    }
    
    /// <summary>
    /// Reads or writes the restart period as a ushort. On return the ushort is widened to int.
    /// </summary>
    private async Task<int> RestartPeriodExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToUInt16 throws OverflowException for values outside 0–65535, which is the
            // same range the editor enforces.
            var value = Convert.ToUInt16(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteCsdParsRestartPeriod);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadCsdParsRestartPeriod);
            args = [ct];
        }

        return await ExecuteAsync<ushort>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// The checkbox value is passed to the driver as a bool.
    /// </summary>
    private async Task<bool> RestartOnDisconnectExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = (bool)tableParameter.Values[0].Value!;
            method = nameof(ICE805M.WriteCsdParsRestartOnDisconnect);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadCsdParsRestartOnDisconnect);
            args = [ct];
        }

        return await ExecuteAsync<bool>(tableParameter, context, method, args);
    }
    
    private async Task<int> InactivityRestartTimeoutExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToByte accepts 0–255, which matches the editor's limit for this parameter.
            var value = Convert.ToByte(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteCsdParsInactivityRestartTimeout);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadCsdParsInactivityRestartTimeout);
            args = [ct];
        }

        return await ExecuteAsync<byte>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Names used both for the protocol combo box and for mapping read results back to an index.
    /// </summary>
    private readonly static string[] CommunicationProtocolValue = Enum.GetNames<CommunicationProtocol>();

    /// <summary>
    /// The speed is stored through the GSM/GPRS parameter methods, unlike the other CSD values.
    /// Apart from that, index handling is the same as for the other enum parameters.
    /// </summary>
    private async Task<int> ExchangeSpeedExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = UserDataHelper.ParseEnumByIndex<CsdExchangeSpeed>((int)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteGsmGprsParametersCsdExchangeSpeed);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGsmGprsParametersCsdExchangeSpeed);
            args = [ct];
        }

        var result = await ExecuteAsync<CsdExchangeSpeed>(tableParameter, context, method, args);
        // This is the reverse of the index mapping used on write. The index is taken from the same
        // name array that fills the combo box.
        return Array.IndexOf(ExchangeSpeedValue, result.ToString());
    }
    
    /// <summary>
    /// Static fields are initialized before the constructor runs, so the constructor can use this
    /// array even though it is declared further down.
    /// </summary>
    private readonly static string[] ExchangeSpeedValue = Enum.GetNames<CsdExchangeSpeed>();

    private async Task<int> CommunicationProtocolExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = UserDataHelper.ParseEnumByIndex<CommunicationProtocol>((int)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteCsdParsCommunicationProtocol);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadCsdParsCommunicationProtocol);
            args = [ct];
        }

        var result = await ExecuteAsync<CommunicationProtocol>(tableParameter, context, method, args);
        return Array.IndexOf(CommunicationProtocolValue, result.ToString());
    }
    #endregion

    #region Helpers methods
    /// <summary>
    /// Keeps the key order, so item i of the result is the localized text for enum name i.
    /// </summary>
    private string[] LocalizeStrings(string[] keys)
    {
        return keys.Select(key => Main.GetString(key)).ToArray();
    }

    /// <summary>
    /// Invokes the driver method by name and awaits the Task&lt;T&gt; it returns. On success it
    /// marks the parameter Success and passes the value on.
    /// </summary>
    private static async Task<T> ExecuteAsync<T>(Parameter parameter, PageExchangeContext context, string method, object?[] args)
    {
        try
        {
            var result = await context.Session.Invoke<Task<T>>(method, args);
            parameter.ExecState = ParameterExecutionState.Success;
            return result;
        }
        catch (Exception ex)
        {
            parameter.ExecState = ParameterExecutionState.Failure;
            // Marks the parameter Failure, then rethrows the inner exception when there is one, so
            // callers see the underlying error rather than the invocation wrapper.
            throw ex.InnerException ?? ex;
        }
    }
    #endregion
}
