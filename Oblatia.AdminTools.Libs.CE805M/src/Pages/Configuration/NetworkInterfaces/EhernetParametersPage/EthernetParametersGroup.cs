/*
 * Reads and writes a device's Ethernet settings as one group of six cells: an IP-mode combo box
 * and five IPv4 text fields (address, subnet mask, gateway and two DNS servers). On read, a single
 * ReadNetworkSettings call fills all six cells. The combo shows a localized enum name, and unset
 * addresses show as empty text. On write, every cell is converted first, and then six separate
 * write calls go out in a fixed order, each checked by CheckOnErrorsAfterWrite. Every device call
 * goes through ExecuteAsync, which sets the execution state of all six parameters at once.
 */
using System;
using System.Net;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Helpers;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.EhernetParametersPage;

public class EthernetParametersGroup : GroupWrapperBase
{
    /// <summary>
    /// These fields point at the same Parameter objects placed in the group, so Exchange can reach
    /// each cell through Values[0] without searching by symbol.
    /// </summary>
    private Parameter _ipParamsParameter { get; set; }
    private Parameter _ipAddressParameter { get; set; }
    private Parameter _subnetMaskParameter { get; set; }
    private Parameter _gatewayParameter { get; set; }
    private Parameter _dnsServ1Parameter { get; set; }
    private Parameter _dnsServ2Parameter { get; set; }
    
    /// <summary>
    /// The order of this array is the contract between the combo and the enum. Combo item i is the
    /// localized text of IpParametersValue[i], and Exchange stores and reads i as the cell value.
    /// </summary>
    private static readonly string[] IpParametersValue = Enum.GetNames<IpParameters>();

    public EthernetParametersGroup(Runtime runtime)
    {
        _runtime = runtime;

        // Each parameter is assigned to its field inside the collection initializer, so the field
        // and the group entry are the same object.
        Group group = new()
        {
            Caption = Main.GetString("AT_LIB_NODE_ETHERNET_PARAMETERS_PAGE"),
            ShowTitle = false,
            Symbol = "EthernetParametersPage_EthernetParametersGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                _ipParamsParameter = new ReadWriteRelationParameter(
                    symbol: "CEAR_ETHERNET_PARAMETERS_IP_PARAMETERS",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonComboBox(LocalizeStrings(IpParametersValue))
                ),
                _ipAddressParameter = new ReadWriteRelationParameterWithIP(
                    symbol: "CEAR_ETHERNET_PARAMETERS_IP_ADDRESS",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonTextEditor(),
                    extraValidation: Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                ),
                _subnetMaskParameter = new ReadWriteRelationParameterWithIP(
                    symbol: "CEAR_ETHERNET_PARAMETERS_SUBNET_MASK",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonTextEditor(),
                    extraValidation: Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                ),
                _gatewayParameter = new ReadWriteRelationParameterWithIP(
                    symbol: "CEAR_ETHERNET_PARAMETERS_GATEWAY",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonTextEditor(),
                    extraValidation: Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                ),
                _dnsServ1Parameter = new ReadWriteRelationParameterWithIP(
                    symbol: "CEAR_ETHERNET_PARAMETERS_DNS_SERVER_1",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonTextEditor(),
                    extraValidation: Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                ),
                _dnsServ2Parameter = new ReadWriteRelationParameterWithIP(
                    symbol: "CEAR_ETHERNET_PARAMETERS_DNS_SERVER_2",
                    parentParameterSymbol: nameof(EthernetParametersGroup),
                    editor: Editor.CreateCommonTextEditor(),
                    extraValidation: Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                ),
            }
        };

        // The base class reads the inherited group field for the page layout and for the loops in
        // ExecuteAsync. This assignment must therefore happen before any exchange.
        this.group = group;
    }

    #region Exchange

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Чтение
        if (context.DeviceActionType == DeviceActionType.Read)
        {
            // One call returns the whole settings block. ExecuteAsync then marks all six
            // parameters as having succeeded or failed together.
            NetworkSettings value = await ExecuteAsync<NetworkSettings>(context, "ReadNetworkSettings", args: [ct]);

            // The cell holds the combo index, found by name; a device value not in the list gives -1.
            _ipParamsParameter.Values[0].Value = Array.IndexOf(IpParametersValue, value.IpParameters.ToString());
            _ipAddressParameter.Values[0].Value = GetIPOrEmpty(value.IpAddress);
            _subnetMaskParameter.Values[0].Value = GetIPOrEmpty(value.SubnetMask);
            _gatewayParameter.Values[0].Value = GetIPOrEmpty(value.Gateway);
            _dnsServ1Parameter.Values[0].Value = GetIPOrEmpty(value.DnsServ1);
            _dnsServ2Parameter.Values[0].Value = GetIPOrEmpty(value.DnsServ2);
        }
        // Запись
        else
        {
            // Трансформации
            IpParameters parameters = UserDataHelper.ParseEnumByIndex<IpParameters>((int)_ipParamsParameter!.Values[0].Value!);
            // All five addresses are parsed before the first write. A malformed field therefore
            // throws here, and nothing is sent to the device. An empty field becomes null and is
            // passed to its write call as null.
            IPAddress? ipAddress = GetIPAddress(_ipAddressParameter);
            IPAddress? subnetMask = GetIPAddress(_subnetMaskParameter);
            IPAddress? gateway = GetIPAddress(_gatewayParameter);
            IPAddress? dnsServ1 = GetIPAddress(_dnsServ1Parameter);
            IPAddress? dnsServ2 = GetIPAddress(_dnsServ2Parameter);

            (bool wasUpdated, bool requiredReboot, string? errorCode, string? groupException) result;

            // The writes run one after another in this order, and the result tuple is reused each
            // time. An exception from any call stops the rest, while the settings already written
            // stay on the device. Each ExecuteAsync call sets the state of every parameter again,
            // so a later success overwrites an earlier state.
            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteIpParameters", args: [parameters, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _ipParamsParameter);

            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteIpAddress", args: [ipAddress!, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _ipAddressParameter);

            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteSubnetMask", args: [subnetMask!, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _subnetMaskParameter);

            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteGateway", args: [gateway!, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _gatewayParameter);

            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteDNSServ1", args: [dnsServ1!, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _dnsServ1Parameter);

            result = await ExecuteAsync<(bool, bool, string?, string?)>(context, "WriteDNSServ2", args: [dnsServ2!, ct]);
            CheckOnErrorsAfterWrite(result.errorCode, result.groupException, result.requiredReboot, _dnsServ2Parameter);
        }
    }

    /// <summary>
    /// Turns a cell's text into an address. Empty or whitespace text gives null. Unparsable text
    /// marks only this parameter as failed and throws a message that names its caption.
    /// </summary>
    private static IPAddress? GetIPAddress(Parameter parameter)
    {
        // Convert.ToString on a null object returns an empty string. A null cell value, or a null
        // parameter through ?., therefore falls into the null-address case below.
        string value = Convert.ToString(parameter?.Values[0].Value)!;

        if (string.IsNullOrWhiteSpace(value)) return null;

        // IPAddress.TryParse also accepts IPv6 text and shortened IPv4 forms. For example, "10.1"
        // parses as 10.0.0.1.
        if (!IPAddress.TryParse(value, out IPAddress ipAddress))
        {
            if (parameter is not null) parameter.ExecState = ParameterExecutionState.FailExecution;
            throw new Exception($"{Main.GetString("ErrorInvalidParameterValue")} {parameter?.Caption}");
        }

        return ipAddress;
    }

    public static string GetIPOrEmpty(IPAddress? ipAddress)
    {
        if (ipAddress is null || ipAddress.Equals(IPAddress.Any)) return string.Empty;
        return ipAddress.ToString();
    }

    #endregion

    /// <summary>
    /// Keeps the key order, so each localized string sits at the same index as its enum name.
    /// </summary>
    private static string[] LocalizeStrings(string[] keys)
        => keys.Select(key => Main.GetString(key)).ToArray();

    /// <summary>
    /// Calls a session method by name with the given arguments and awaits the returned task.
    /// Success marks every group parameter as AfterExecutionNoError, and failure marks them all as
    /// FailExecution.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, string method, object[] args)
    {
        try
        {
            T result = await context.Session.Invoke<Task<T>>(method, args);
            foreach (Parameter parameter in group.Parameters) parameter.ExecState = ParameterExecutionState.AfterExecutionNoError;
            return result;
        }
        catch (Exception ex)
        {
            foreach (Parameter parameter in group.Parameters) parameter.ExecState = ParameterExecutionState.FailExecution;
            // Rethrows the inner exception when there is one, so the caller sees the device error
            // rather than a wrapping exception. Throwing a caught exception object this way resets
            // its stack trace.
            throw ex.InnerException ?? ex;
        }
    }
}
