/*
 * Shows the device's GPRS connection settings as an editable group and exchanges each setting with
 * the meter through a session. The constructor builds twelve parameters: text editors for
 * addresses, the domain name, the key and the test server, number editors sized to byte or ushort
 * values, and a combo box for the authentication type. Exchange visits each parameter in the
 * Writing state, sends it by symbol to a matching method, and stores the returned value back. Each
 * method picks a driver read or write method name from the page action and converts between the
 * editor's representation and the driver's type: dotted text for IPAddress, int for ushort or
 * byte, and a combo index for the enum. All of them call ExecuteAsync, which records the outcome
 * on the parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ICE805M = Oblatia.Hes.Exchanger.Driver.CE805M.BiSyncCe805M;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.GsmGprsInterfacesPage;

/// <summary>
/// Wraps the GPRS group for the configuration page. The `group` and `_runtime` members it assigns
/// come from GroupWrapperBase, because this class does not declare them.
/// </summary>
public class GprsParametersGroup: Abstractions.GroupWrapperBase
{
    /// <summary>
    /// The parameter symbols created here must match the case labels in Exchange. A parameter whose
    /// symbol has no case ends up with a null value after an exchange.
    /// </summary>
    public GprsParametersGroup(Runtime runtime)
    {
        _runtime = runtime;

        // The number editor limits follow the driver types. Port, command timeout and ping time
        // are converted to ushort (0–65535); re-request count, SIM change tries and the interval
        // between attempts are converted to byte (0–255).
        var group = new Group
        {
            Caption = Main.GetString("GprsParametersGroup"),
            Symbol = "GsmGprsInterfacePage_GprsParametersGroup",

            Parameters = new ObservableCollection<Parameter>
            {
                new ReadWriteParameter("GprsSystemAddr",
                    Editor.CreateCommonTextEditor()),

                new ReadWriteParameter("GprsServerIp",
                    Editor.CreateCommonTextEditor()),

                new ReadWriteParameter("DomainName",
                    Editor.CreateCommonTextEditor()),

                new ReadWriteParameter("GprsServerPort",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 65535)),

                new ReadWriteParameter("GprsServCmdTimeout",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 65535)),

                new ReadWriteParameter("GprsServCmdRerequest",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 255)),

                new ReadWriteParameter("GprsChanelPingTime",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 65535)),

                new ReadWriteParameter("GprsSimChgMaxTries",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 255)),

                new ReadWriteParameter("InterBetwConnAtt",
                    Editor.CreateCommonNumberEditorIntValue(min: 0, max: 255)),

                new ReadWriteParameter("EncriptionKey",
                    Editor.CreateCommonTextEditor()),

                new ReadWriteParameter("ConnTestingServer",
                    Editor.CreateCommonTextEditor()),

                new ReadWriteParameter("GPRSAuthType",
                    Editor.CreateCommonComboBox(LocalizeStrings(GPRSAuthTypeValue)))
            }
        };

        this.group = group;
    }

    /// <inheritdoc />
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Only parameters in the Writing state take part, whether the page is reading or writing.
        // The loop runs in collection order, one awaited device call at a time.
        foreach (var item in group.Parameters)
        {
            if (item.State == ParameterState.Writing)
            {
                object? result = null;

                // If no case matches, the result stays null and that null is still assigned below.
                switch (item.Symbol)
                {
                    case "GprsSystemAddr":
                        result = await GprsSystemAddrExchange(item, context, ct);
                        break;

                    case "GprsServerIp":
                        result = await GprsServerIpExchange(item, context, ct);
                        break;

                    case "DomainName":
                        result = await GprsDomainNameExchange(item, context, ct);
                        break;

                    case "GprsServerPort":
                        result = await GprsServerPortExchange(item, context, ct);
                        break;

                    case "GprsServCmdTimeout":
                        result = await GprsServCmdTimeoutExchange(item, context, ct);
                        break;

                    case "GprsServCmdRerequest":
                        result = await GprsServCmdRerequestExchange(item, context, ct);
                        break;

                    case "GprsChanelPingTime":
                        result = await GprsChanelPingTimeExchange(item, context, ct);
                        break;

                    case "GprsSimChgMaxTries":
                        result = await GprsSimChgMaxTriesExchange(item, context, ct);
                        break;

                    case "InterBetwConnAtt":
                        result = await InterBetwConnAttExchange(item, context, ct);
                        break;

                    case "EncriptionKey":
                        result = await EncriptionKeyExchange(item, context, ct);
                        break;

                    case "ConnTestingServer":
                        result = await ConnTestingServerExchange(item, context, ct);
                        break;

                    case "GPRSAuthType":
                        result = await GPRSAuthTypeExchange(item, context, ct);
                        break;
                }

                // The driver's return value overwrites the editor value for both reads and writes.
                // Any exception thrown by a handler propagates out of Exchange and skips the
                // remaining parameters.
                item.Values[0].Value = result;
            }
        }
    }

    #region CEAR_GSM_GPRS_PARAMETERS
    /// <summary>
    /// Passes the system address to the driver as an IPAddress built from the editor text. The
    /// driver's IPAddress is returned as text.
    /// </summary>
    private async Task<string> GprsSystemAddrExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Parsing happens outside ExecuteAsync, so a parse failure does not set the
            // parameter's ExecState.
            var value = UserDataHelper.ParseIPv4((string)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteGprsSystemAddr);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsSystemAddr);
            args = [ct];
        }

        var result = await ExecuteAsync<IPAddress>(tableParameter, context, method, args);
        return result.ToString();
    }

    /// <summary>
    /// Follows the same IPv4 round trip as the system address, but against the server IP methods of
    /// the driver.
    /// </summary>
    private async Task<string> GprsServerIpExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = UserDataHelper.ParseIPv4((string)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteGprsServerIp);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsServerIp);
            args = [ct];
        }

        var result = await ExecuteAsync<IPAddress>(tableParameter, context, method, args);
        return result.ToString();
    }
    
    /// <summary>
    /// The domain name is passed to and from the driver as a plain string, with no parsing or
    /// trimming here.
    /// </summary>
    private async Task<string> GprsDomainNameExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var str = (string)tableParameter.Values[0].Value!;
            method = nameof(ICE805M.WriteDomainName);
            args = [str, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadDomainName);
            args = [ct];
        }

        return await ExecuteAsync<string>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Reads or writes the server port as a ushort. The result is widened to int for the number
    /// editor.
    /// </summary>
    private async Task<int> GprsServerPortExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToUInt16 throws OverflowException outside 0–65535. That matches the editor's
            // range, so in-range input converts directly, for example 8080 becomes (ushort)8080.
            var value = Convert.ToUInt16(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteGprsServerPort);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsServerPort);
            args = [ct];
        }

        return await ExecuteAsync<ushort>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Handles the command timeout in the same way as the port: a ushort in both directions,
    /// returned as int.
    /// </summary>
    private async Task<int> GprsServCmdTimeoutExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = Convert.ToUInt16(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteGprsServCmdTimeout);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsServCmdTimeout);
            args = [ct];
        }

        return await ExecuteAsync<ushort>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Handles the re-request count as a byte. It is limited to 0–255 by both the editor and
    /// Convert.ToByte.
    /// </summary>
    private async Task<int> GprsServCmdRerequestExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToByte throws OverflowException for anything above 255 or below 0.
            var value = Convert.ToByte(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteGprsServCmdRerequest);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsServCmdRerequest);
            args = [ct];
        }

        return await ExecuteAsync<byte>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Handles the ping time as a ushort. The editor range is 0–65535, matching Convert.ToUInt16.
    /// </summary>
    private async Task<int> GprsChanelPingTimeExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = Convert.ToUInt16(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteGprsChanelPingTime);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsChanelPingTime);
            args = [ct];
        }

        return await ExecuteAsync<ushort>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Handles the maximum number of SIM change tries as a byte, returned as int.
    /// </summary>
    private async Task<int> GprsSimChgMaxTriesExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = Convert.ToByte(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteGprsSimChgMaxTries);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGprsSimChgMaxTries);
            args = [ct];
        }

        return await ExecuteAsync<byte>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Handles the interval between connection attempts as a byte, using the same conversion and
    /// range as the other byte parameters.
    /// </summary>
    private async Task<int> InterBetwConnAttExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var value = Convert.ToByte(tableParameter.Values[0].Value);
            method = nameof(ICE805M.WriteInterBetwConnAtt);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadInterBetwConnAtt);
            args = [ct];
        }

        return await ExecuteAsync<byte>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// The key text is handed to the driver unchanged. The string the driver returns then replaces
    /// the editor value.
    /// </summary>
    private async Task<string> EncriptionKeyExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var str = (string)tableParameter.Values[0].Value!;
            method = nameof(ICE805M.WriteEncriptionKey);
            args = [str, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadEncriptionKey);
            args = [ct];
        }

        return await ExecuteAsync<string>(tableParameter, context, method, args);
    }

    /// <summary>
    /// The test server is exchanged as a plain string, the same way as the domain name.
    /// </summary>
    private async Task<string> ConnTestingServerExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var str = (string)tableParameter.Values[0].Value!;
            method = nameof(ICE805M.WriteConnTestingServer);
            args = [str, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadConnTestingServer);
            args = [ct];
        }

        return await ExecuteAsync<string>(tableParameter, context, method, args);
    }
    
    /// <summary>
    /// Enum names in declaration order. This one array fills the authentication combo box and maps
    /// read results back to an index.
    /// </summary>
    private readonly static string[] GPRSAuthTypeValue = Enum.GetNames<GPRSAuthType>();

    /// <summary>
    /// Converts between the combo index and a GPRSAuthType value in both directions.
    /// </summary>
    private async Task<int> GPRSAuthTypeExchange(Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string method;
        object?[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // The (int) cast runs before ExecuteAsync. If the editor value is null or not an int,
            // it throws without updating ExecState.
            var value = UserDataHelper.ParseEnumByIndex<GPRSAuthType>((int)tableParameter.Values[0].Value!);
            method = nameof(ICE805M.WriteGsmGprsParametersGPRSAuthType);
            args = [value, ct];
        }
        else
        {
            method = nameof(ICE805M.ReadGsmGprsParametersGPRSAuthType);
            args = [ct];
        }

        var result = await ExecuteAsync<GPRSAuthType>(tableParameter, context, method, args);
        // The device value is looked up by its name text. If the names were [X, Y, Z] and the
        // device returned Z, the index would be 2. A value that ToString does not render as a
        // declared name gives -1.
        return Array.IndexOf(GPRSAuthTypeValue, result.ToString());
    }
    #endregion

    #region Helpers methods
    /// <summary>
    /// Localizes each key in order, so combo item i corresponds to enum name i.
    /// </summary>
    private string[] LocalizeStrings(string[] keys)
    {
        return keys.Select(key => Main.GetString(key)).ToArray();
    }

    /// <summary>
    /// Calls the named driver method through the session, awaits its Task&lt;T&gt;, and marks the
    /// parameter Success before returning the value.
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
            // Marks the parameter Failure and rethrows the inner exception when present, otherwise
            // the caught one, so the caller sees the driver's own error.
            throw ex.InnerException ?? ex;
        }
    }
    #endregion
}
