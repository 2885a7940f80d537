/*
 * Reads or writes three GSM module settings: the operating mode, the link-quality request period
 * and the preferred network mode. Each setting goes through its own device call. Exchange walks
 * the enabled parameters in order and sends each one, by its symbol, to a method that picks the
 * Read* or Write* session method. Each of these methods returns the device's reply, which Exchange
 * stores back in the cell. After a write, the cell therefore shows what the write call returned.
 * ExecuteAsync marks only the parameter being exchanged, so one failure stops the loop and leaves
 * later parameters untouched.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using REG_GSMMODULE_WORKMODE = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;
using CEAR_GSM_GPRS_PARAMETERS = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.GsmGprsInterfacesPage;

public class GsmGprsInterfacesGroup : GroupWrapperBase
{
    /// <summary>
    /// The combo boxes store positions in these arrays. The names are listed in the order
    /// Enum.GetNames returns them, and the localized combo items follow the same order.
    /// </summary>
    private static readonly string[] OperatingModeValue = Enum.GetNames<REG_GSMMODULE_WORKMODE.OperatingMode>();
    private static readonly string[] PreferredModeValue = Enum.GetNames<CEAR_GSM_GPRS_PARAMETERS.PreferredMode>();

    public GsmGprsInterfacesGroup(Runtime runtime)
    {
        _runtime = runtime;

        Group group = new()
        {
            Caption = Main.GetString("GsmGprsInterfacesGroup"),
            Symbol = "GsmGprsInterfacePage_GsmGprsInterfacesGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                new ReadWriteParameter("OperatingMode", Editor.CreateCommonComboBox(LocalizeStrings(OperatingModeValue))),
                new ReadWriteParameter("LinkQualityRequestPeriod", Editor.CreateCommonNumberEditorIntValue(min: 0, max: 65_535)),
                new ReadWriteParameter("PreferredMode", Editor.CreateCommonComboBox(LocalizeStrings(PreferredModeValue))),
            }
        };

        this.group = group;
    }

    #region Exchange

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Parameters are exchanged one at a time, in collection order. An exception ends the whole
        // loop.
        foreach (Parameter parameter in group.Parameters)
        {
            if (parameter.State == ParameterState.IsEnabled)
            {
                // A symbol that matches no case leaves value null, and that null is still written
                // into the cell.
                object? value = null;

                switch (parameter.Symbol)
                {
                    case "OperatingMode":
                        value = await OperatingModeExchange(parameter, context, ct);
                        break;
                    case "LinkQualityRequestPeriod":
                        value = await LinkQualityRequestPeriodExchange(parameter, context, ct);
                        break;
                    case "PreferredMode":
                        value = await PreferredModeExchange(parameter, context, ct);
                        break;
                }

                // This runs for both read and write, replacing the user's input with the value the
                // device call returned.
                parameter.Values[0].Value = value;
            }
        }
    }

    private async Task<int> OperatingModeExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string methodName;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // The cell must hold a boxed int combo index. A null or non-int value throws here.
            REG_GSMMODULE_WORKMODE.OperatingMode value = UserDataHelper.ParseEnumByIndex<REG_GSMMODULE_WORKMODE.OperatingMode>((int)tableParameter.Values[0].Value);
            
            methodName = "WriteGsmModuleWorkMode";
            args = [value, ct];
        }
        else
        {
            methodName = "ReadGsmModuleWorkMode";
            args = [ct];
        }

        // On write, the Write method's task must also produce an OperatingMode, because the same
        // generic type is used for both directions.
        REG_GSMMODULE_WORKMODE.OperatingMode result = await ExecuteAsync<REG_GSMMODULE_WORKMODE.OperatingMode>(tableParameter, context, methodName, args);

        // Maps the returned mode back to a combo position. A name not in OperatingModeValue gives
        // -1.
        return Array.IndexOf(OperatingModeValue, result.ToString());
    }

    private async Task<int> LinkQualityRequestPeriodExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string methodName;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToUInt16 throws OverflowException outside 0 to 65535. For example, 70000
            // fails before any device call.
            ushort value = Convert.ToUInt16(tableParameter.Values[0].Value);
            
            methodName = "WriteGsmGprsParametersSignalQualityRequestPeriod";
            args = [value, ct];
        }
        else
        {
            methodName = "ReadGsmGprsParametersSignalQualityRequestPeriod";
            args = [ct];
        }

        // The ushort reply widens to int unchanged. For example, 300 stays 300.
        return await ExecuteAsync<ushort>(tableParameter, context, methodName, args);
    }

    private async Task<int> PreferredModeExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string methodName;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            CEAR_GSM_GPRS_PARAMETERS.PreferredMode value = UserDataHelper.ParseEnumByIndex<CEAR_GSM_GPRS_PARAMETERS.PreferredMode>((int)tableParameter.Values[0].Value);

            methodName = "WriteGsmGprsParametersPreferredMode";
            args = [value, ct];
        }
        else
        {
            methodName = "ReadGsmGprsParametersPreferredMode";
            args = [ct];
        }

        CEAR_GSM_GPRS_PARAMETERS.PreferredMode result = await ExecuteAsync<CEAR_GSM_GPRS_PARAMETERS.PreferredMode>(tableParameter, context, methodName, args);

        // Same mapping as for the operating mode: returned name to position, or -1 if the name is
        // absent.
        return Array.IndexOf(PreferredModeValue, result.ToString());
    }

    /// <summary>
    /// Unlike the Ethernet group's version, this one updates only the parameter passed in.
    /// </summary>
    private static async Task<T> ExecuteAsync<T>(Parameter parameter, PageExchangeContext context, string method, object[] args)
    {
        try
        {
            T result = await context.Session.Invoke<Task<T>>(method, args);
            parameter.ExecState = ParameterExecutionState.AfterExecutionNoError;
            return result;
        }
        catch (Exception ex)
        {
            parameter.ExecState = ParameterExecutionState.FailExecution;
            // The inner exception is preferred so that the caller sees the device-level error.
            throw ex.InnerException ?? ex;
        }
    }
    #endregion

    private string[] LocalizeStrings(string[] keys)
        => keys.Select(key => Main.GetString(key)).ToArray();
}
