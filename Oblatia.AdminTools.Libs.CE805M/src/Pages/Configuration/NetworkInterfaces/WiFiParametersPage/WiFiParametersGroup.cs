/*
 * Presents the device's Wi-Fi settings as fourteen editable parameters and moves them to or from
 * the device as a single WifiSettings record. The constructor builds the group and keeps a
 * reference to each parameter. Exchange then acts on the whole group according to group.State. For
 * Request it packs the current bound values into one WifiSettings and sends it with
 * WriteWifiSettings. For Appeal it reads one record with ReadWifiSettings and unpacks it into the
 * parameters by position. Both paths go through ExecuteAsync, which marks every parameter Ok or
 * Error together.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.WiFiParametersPage;

public class WiFiParametersGroup : GroupWrapperBase
{
    /// <summary>
    /// WifiMode names in the order Enum.GetNames returns them. The combo box lists these names
    /// localized in the same order, so a selected index maps straight back to a name; an index of
    /// 1, for example, sends the second name.
    /// </summary>
    private static readonly string[] WiFiWorkModeValue = Enum.GetNames<WifiMode>();

    /// <summary>
    /// These references are kept from the constructor so the write path can read each parameter's
    /// Binding.Head by name rather than by position; the read path uses positions in
    /// group.Parameters instead.
    /// </summary>
    private Parameter _workModeParameter { get; set; }
    private Parameter _hideSsidParameter { get; set; }
    private Parameter _supportTkipParameter { get; set; }
    private Parameter _dynamicFrequencySelectionParameter { get; set; }
    private Parameter _advancedSpectrumManagementParameter { get; set; }
    private Parameter _channelParameter { get; set; }
    private Parameter _countryCodeParameter { get; set; }
    private Parameter _beaconTestParameter { get; set; }
    private Parameter _ipAddressParameter { get; set; }
    private Parameter _subnetMaskParameter { get; set; }
    private Parameter _dhcpPangeStartParameter { get; set; }
    private Parameter _dhcpPangeEndParameter { get; set; }
    private Parameter _ssidParameter { get; set; }
    private Parameter _encriptionKeyParameter { get; set; }

    /// <summary>
    /// Each parameter is assigned to its property inside the collection initializer, so the
    /// property and the list entry are the same object. The four address parameters use
    /// ReadWriteRelationParameterWithIP with a ValidateNullableIpv4Address validator reporting
    /// ErrorIpAddressWrongFormat; the other ten have no validator.
    /// </summary>
    public WiFiParametersGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = Main.GetString("AT_LIB_NODE_WIFI_PARAMETERS_PAGE"),
            Symbol = "WiFiParametersPage_WiFiParametersGroup",
            ShowTitle = false,
            Parameters = new ObservableCollection<Parameter>()
            {
                (_workModeParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_WORK_MODE",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonComboBox(
                            Common.Localize.LocalizeStrings(WiFiWorkModeValue)),
                    null
                )),
                (_hideSsidParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_HIDE_SSID",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCheckbox(),
                    null
                )),
                (_supportTkipParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_SUPPORT_TKIP",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCheckbox(),
                    null
                )),
                (_dynamicFrequencySelectionParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_DYNAMIC_FREQUENCY_SELECTION",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCheckbox(),
                    null
                )),
                (_advancedSpectrumManagementParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_ADVANCED_SPECTRUM_MANAGEMENT",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCheckbox(),
                    null
                )),
                (_channelParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_CHANNEL",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonNumberEditorIntValue(0, 13),
                    null
                )),
                (_countryCodeParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_COUNTRY_CODE",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 20),
                    null
                )),
                (_beaconTestParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_BEACON_TEST",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonNumberEditorIntValue(0, 255),
                    null
                )),
                (_ipAddressParameter = new ReadWriteRelationParameterWithIP(
                    "CEAR_WIFI_PARAMETERS_IP_ADDRESS",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 20),
                    Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                )),
                (_subnetMaskParameter = new ReadWriteRelationParameterWithIP(
                    "CEAR_WIFI_PARAMETERS_SUBNET_MASK",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 20),
                    Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                )),
                (_dhcpPangeStartParameter = new ReadWriteRelationParameterWithIP(
                    "CEAR_WIFI_PARAMETERS_DHCP_RANGE_START",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 20),
                    Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                )),
                (_dhcpPangeEndParameter = new ReadWriteRelationParameterWithIP(
                    "CEAR_WIFI_PARAMETERS_DHCP_RANGE_END",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 20),
                    Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat"))
                )),
                (_ssidParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_SSID",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 50),
                    null
                )),
                (_encriptionKeyParameter = new ReadWriteRelationParameter(
                    "CEAR_WIFI_PARAMETERS_ENCRYPTION_KEY",
                    $"{nameof(WiFiParametersGroup)}",
                    Editor.CreateCommonTextEditor(0, 64),
                    null
                ))
            }
        };
    }

    /// <summary>
    /// Switches on the group's own state, not on each parameter's, so the whole record is written
    /// or read in one device call; any other group state does nothing.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        switch (group.State)
        {
            case ParameterState.Request:
                // Every parameter is put into the group's state before the device call, so each
                // one reflects the pending write.
                foreach (var p in group.Parameters) p.State = ParameterState.Request;

                // Values are converted to the device encoding. The mode index becomes an enum
                // name, the channel and beacon test go through ToHex8, and the four addresses go
                // through ToHex32. The country code, SSID and key go through Util.EncodeString,
                // and the four flags pass as bound. A mode index outside the name array throws
                // IndexOutOfRangeException here, before any device call.
                var wifiSettings = new WifiSettings(
                    _runtime.Logger,
                    WiFiWorkModeValue[(int)_workModeParameter.Binding.Head],
                    _hideSsidParameter.Binding.Head,
                    _supportTkipParameter.Binding.Head,
                    _dynamicFrequencySelectionParameter.Binding.Head,
                    _advancedSpectrumManagementParameter.Binding.Head,
                    _channelParameter.Binding.Head.ToHex8(),
                    Util.EncodeString((string)_countryCodeParameter.Binding.Head),
                    _beaconTestParameter.Binding.Head.ToHex8(),
                    _ipAddressParameter.Binding.Head.ToHex32(),
                    _subnetMaskParameter.Binding.Head.ToHex32(),
                    _dhcpPangeStartParameter.Binding.Head.ToHex32(),
                    _dhcpPangeEndParameter.Binding.Head.ToHex32(),
                    Util.EncodeString((string)_ssidParameter.Binding.Head),
                    Util.EncodeString((string)_encriptionKeyParameter.Binding.Head)
                );

                // The reply from the write is discarded; only the Ok/Error marking done by
                // ExecuteAsync records the outcome.
                await ExecuteAsync<WifiSettings>(context, "WriteWifiSettings", [wifiSettings]);

                break;
            case ParameterState.Appeal:
                foreach (var p in group.Parameters) p.State = ParameterState.Appeal;

                // The empty argument array means the read command is sent with no inputs.
                var settings = await ExecuteAsync<WifiSettings>(context, "ReadWifiSettings", []);

                // Indices 0 to 13 follow the order the parameters were added in the constructor,
                // so reordering that list without changing these lines puts values into the wrong
                // fields.
                group.Parameters[0].Values[0].Value = settings.Mode;
                // Device flags are numeric and only the value 1 reads as true, so 0 or any other
                // value shows as unchecked.
                group.Parameters[1].Values[0].Value = settings.SsidHidden == 1;
                group.Parameters[2].Values[0].Value = settings.TkipEnable == 1;
                group.Parameters[3].Values[0].Value = settings.DFSEnable == 1;
                group.Parameters[4].Values[0].Value = settings.ASMEnable == 1;
                group.Parameters[5].Values[0].Value = settings.Channel;
                group.Parameters[6].Values[0].Value = Util.DecodeString(settings.CountryCode);
                group.Parameters[7].Values[0].Value = settings.TestMode;
                // The four address fields are turned back into address form with ToIPAddress,
                // matching the ToHex32 encoding used on write.
                group.Parameters[8].Values[0].Value = settings.IpAddress.ToIPAddress();
                group.Parameters[9].Values[0].Value = settings.Submask.ToIPAddress();
                group.Parameters[10].Values[0].Value = settings.DhcpStart.ToIPAddress();
                group.Parameters[11].Values[0].Value = settings.DhcpEnd.ToIPAddress();
                group.Parameters[12].Values[0].Value = Util.DecodeString(settings.Ssid);
                group.Parameters[13].Values[0].Value = Util.DecodeString(settings.Key);

                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Runs one named device command and marks every parameter in the group by its outcome. The
    /// cast of the session to IDeviceCommandInvoker is inside the try, so a session that does not
    /// implement it also ends up marking the group as Error.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, string method, object[] args)
    {
        try
        {
            // Invoke is asked for a Task<T>, and that task is awaited here, so the device reply
            // arrives as T.
            var result = await ((IDeviceCommandInvoker)context.Session).Invoke<Task<T>>(method, args);

            foreach (var p in group.Parameters)
            {
                p.ExecState = ParameterExecutionState.Ok;
            }

            return result;
        }
        catch (Exception ex)
        {
            foreach (var p in group.Parameters)
            {
                p.ExecState = ParameterExecutionState.Error;
            }
            // If the caught exception wraps another, the inner one is rethrown, so callers see the
            // underlying cause rather than the wrapper.
            throw ex.InnerException ?? ex;
        }
    }
}
