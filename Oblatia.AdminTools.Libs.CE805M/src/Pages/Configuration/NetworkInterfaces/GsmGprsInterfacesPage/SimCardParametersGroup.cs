/*
 * Shows one table row per SIM slot, with five columns: use flag, access point name, username,
 * password and PIN code. The rows and their cells are built from the SimSlot enum and the _fields
 * list, and each cell's symbol is the row symbol plus the field name. On exchange, each enabled
 * row finds its cells by those symbols and parses its slot from the row caption. It then calls
 * WriteGprsApn with the cell values, or ReadGprsApn with the slot. Both calls return a
 * SimCardParameters, whose values are copied back into the cells.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using REG_CSD_SIMNUM_CFG = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using REG_GPRS_APN = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.GsmGprsInterfacesPage;

public class SimCardParametersGroup : GroupWrapperBase
{
    /// <summary>
    /// Sets both the column order and the cell-symbol suffixes. The Editor instances are created
    /// once and shared by every row.
    /// </summary>
    private static readonly (string, Editor)[] _fields =
    [
        ("UseSimCard", Editor.CreateCheckbox()),
        ("AccessPointName", Editor.CreateCommonTextEditor()),
        ("Username", Editor.CreateCommonTextEditor()),
        ("Password", Editor.CreateCommonTextEditor()),
        ("PinCode", Editor.CreateCommonTextEditor()),
    ];

    public SimCardParametersGroup(Runtime runtime)
    {
        _runtime = runtime;

        // Creates one row for every SimSlot enum value, in the order Enum.GetValues returns them.
        ObservableCollection<Parameter> parameters = [
            .. Enum.GetValues<REG_CSD_SIMNUM_CFG.SimSlot>()
                   .Select(CreateParameter)
        ];

        // Column captions follow the _fields order, so column i matches the i-th cell of every
        // row.
        List<string> captionColumns = [.. _fields.Select(fields => Main.GetString(fields.Item1))];

        Group group = new()
        {
            Caption = Main.GetString("SimCardParametersGroup"),
            Symbol = "NetworkInterfacesPage_SimCardParametersGroup",
            ParValueCaptions = captionColumns,
            Parameters = parameters
        };

        this.group = group;
    }

    #region Exchange

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        foreach (Parameter tableParameter in group.Parameters)
        {
            if (tableParameter.State == ParameterState.IsEnabled)
            {
                // Cell symbols are built in CreateParameter as "Parameters{slot}{field}", which
                // equals the row symbol plus the field name. A missing cell gives null and fails
                // when first used below.
                ParameterValue UseSimCardParameter = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "UseSimCard");
                ParameterValue AccessPointNameParameter = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "AccessPointName");
                ParameterValue UsernameParameter = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "Username");
                ParameterValue PasswordParameter = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "Password");
                ParameterValue PinCodeParameter = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "PinCode");

                // Reads the slot back from the row caption. Enum.Parse succeeds only if the
                // caption text is exactly a SimSlot member name, and throws ArgumentException
                // otherwise.
                REG_CSD_SIMNUM_CFG.SimSlot simSlot = Enum.Parse<REG_CSD_SIMNUM_CFG.SimSlot>(tableParameter.Caption);
                REG_GPRS_APN.SimCardParameters parameters; 
                string methodName;
                object[] args;

                if (context.DeviceActionType == DeviceActionType.Write)
                {
                    parameters = new REG_GPRS_APN.SimCardParameters
                    {
                        SimSlot = simSlot,
                        UseSimCard = (bool)UseSimCardParameter.Value,
                        AccessPointName = (string)AccessPointNameParameter.Value,
                        Username = (string)UsernameParameter.Value,
                        Password = (string)PasswordParameter.Value,
                        PinCode = (string)PinCodeParameter.Value,
                    };

                    methodName = "WriteGprsApn";
                    args = [parameters, ct];
                } 
                else
                {
                    methodName = "ReadGprsApn";
                    // Reads always pass firmware version V4_7 along with the slot.
                    args = [simSlot, REG_GPRS_APN.UspdFirmwareVersion.V4_7, ct];
                }

                try
                {
                    // On write, the object the call returns replaces the one built from the cells,
                    // so the cells then show the device's answer.
                    parameters = await context.Session.Invoke<Task<REG_GPRS_APN.SimCardParameters>>(methodName, args);
                    tableParameter.ExecState = ParameterExecutionState.AfterExecutionNoError;
                }
                catch (Exception ex)
                {
                    tableParameter.ExecState = ParameterExecutionState.FailExecution;
                    // Rethrowing stops the loop, and later slots are not exchanged.
                    throw ex.InnerException ?? ex;
                }
                
                // The null-forgiving operators change nothing at run time, so null values from the
                // device are stored as null.
                UseSimCardParameter.Value = parameters.UseSimCard!;
                AccessPointNameParameter.Value = parameters.AccessPointName!;
                UsernameParameter.Value = parameters.Username!;
                PasswordParameter.Value = parameters.Password!;
                PinCodeParameter.Value = parameters.PinCode!;
            }
        }
    }
    #endregion

    /// <summary>
    /// Builds one row whose symbol "Parameters{slot}" prefixes all five cell symbols. This pairing
    /// is what Exchange searches for. The caption is the slot name passed through Main.GetString.
    /// </summary>
    private Parameter CreateParameter(REG_CSD_SIMNUM_CFG.SimSlot simSlot)
    {
        string baseSymbol = $"Parameters{simSlot}";

        ObservableCollection<ParameterValue> values = [.. _fields.Select(fields => CreateParValue(baseSymbol + fields.Item1, fields.Item2))];

        return new Parameter
        {
            Caption = Main.GetString(simSlot.ToString()),
            Symbol = baseSymbol,
            ParameterAccessLevel = ParameterAccessLevel.ReadAndWrite,
            Visible = true,
            Values = values
        };
    }

    /// <summary>
    /// Each cell gets the editor taken from _fields, which is the same Editor object across all
    /// rows.
    /// </summary>
    private ParameterValue CreateParValue(string symbol, Editor editor) => new ParameterValue
    {
        Symbol = symbol,
        Visible = true,
        Editor = editor
    };
}
