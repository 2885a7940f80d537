/*
 * Edits the ceGSMCtrl module's settings as a view model. The constructor builds one control per
 * device parameter, creates five reserve APN controls from the module model found by ModulType,
 * and loads every value through UpdateFieldsFromModel. UpdateGSMModel writes all controls back
 * into Settings.CurrentModuleModel and then flags one of three nested send sets, chosen by
 * IsExpertMode and the selected tab, each set built on the smaller one. Send flags are switched in
 * bulk by ToggleGeneralSelection, StatusesSend and ReserveApnCtrlSend. When the store is used,
 * PropertyChanged from the view model and its controls passes through a throttle to a handler that
 * serializes the module model to JSON and saves it, and SetSaveEvents and Unsubscribe must list
 * the same controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;
using Oblatia.AdminTools.Shared;
using Newtonsoft.Json;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class Nx02_ceGsmCtrl_SettingsViewModel : ModulSettingsViewModel
    {
        #region Просмотр Statuses

        /// <summary>
        /// Settings view model for the ceGSMCtrl module. [ObservableProperty] generates a public
        /// property from each field and drops a leading underscore, so simNumber becomes SimNumber
        /// and _apnSettingsGroup becomes ApnSettingsGroup. The rest of the class uses those
        /// generated names.
        /// </summary>
        [ObservableProperty] private SimNumberCtrl simNumber;
        /// <summary>
        /// SIM number and SMS CRC are selection controls. UpdateGSMModel writes the Value of their
        /// selected item at position 1 of their header, and their send flags belong to the common
        /// set, which is used on every send path.
        /// </summary>
        [ObservableProperty] private CrcSmsCtrl crcSms;
        /// <summary>
        /// Single status values, each built in the constructor with a fixed header and Index 1.
        /// They are written back through UpdateModelCtrl and are flagged for sending only on the
        /// all-parameters path.
        /// </summary>
        [ObservableProperty] private ModulParameter imei;
        [ObservableProperty] private ModulParameter rssi;
        [ObservableProperty] private ModulParameter iccid;
        [ObservableProperty] private ModulParameter imsi;
        [ObservableProperty] private ModulParameter netType;
        [ObservableProperty] private ModulParameter stSim;
        [ObservableProperty] private ModulParameter stNet;
        #endregion

        #region WorkingMode

        /// <summary>
        /// The APN settings group writes three values to its header, at positions 1 to 3, and is
        /// flagged through CurrentValue.IsToSend as part of the common set.
        /// </summary>
        [ObservableProperty] private ApnSettingsCtrl _apnSettingsGroup;
        /// <summary>
        /// Working mode writes its selected Value at position 1. Apart from the reserve APNs, it is
        /// the only control whose own Validate the Validate method calls.
        /// </summary>
        [ObservableProperty] private WorkingMode_ceGsmCtrl _workingMode;
        #endregion

        #region General Settings

        /// <summary>
        /// Read-out groups: UpdateGSMModel writes 4 values for module status, 7 for network
        /// information and 11 for diagnostics, each starting at position 1. All three are flagged
        /// only on the all-parameters path, together with the other status values.
        /// </summary>
        [ObservableProperty] private ModuleStatusCtrl moduleStatus;
        [ObservableProperty] private NetInformationCtrl netInformation;
        [ObservableProperty] private GsmDiagonsticCtrl gsmDiagnostic;
        /// <summary>
        /// The IPv4 and IPv6 groups each write four values at positions 1 to 4 of their own header
        /// and are flagged through CurrentValue.IsToSend in the expert set.
        /// </summary>
        [ObservableProperty] private GroupIpv4 _ipv4SettingsGroup;
        [ObservableProperty] private GroupIpv6 _ipv6SettingsGroup;
        [ObservableProperty] private AuthTypeCeGsmCtrl _authType;
        [ObservableProperty] private IpTransportCeGsmCtrl _ipTransport;
        /// <summary>
        /// SIM switching writes two values: the selected mode at position 1 and the selected switch
        /// value at position 2. Its send flag is taken from a third member, SelectedSimSwitch.
        /// </summary>
        [ObservableProperty] private SimSwitchCeGsmCtrl _simSwitchMode;
        [ObservableProperty] private NetMode _netModeCtrl;
        /// <summary>
        /// The reserve client group writes three values, at positions 1 to 3, and is flagged in the
        /// expert set through CurrentValue.IsToSend.
        /// </summary>
        [ObservableProperty] private GroupResClient _groupResClientCtrl;
        /// <summary>
        /// Each parameter declared here must also appear in the constructor, UpdateGSMModel,
        /// SetSendHeaderExpertModeParams, UpdateFieldsFromModel, ToggleGeneralSelection,
        /// SetSaveEvents and Unsubscribe. Otherwise it is left out of that step.
        /// </summary>
        [ObservableProperty] private ModulParameter ipAddressRemoteServer1;
        [ObservableProperty] private ModulParameter portRemoteServer1;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer1;
        [ObservableProperty] private ModulParameter dnsAddress1;
        [ObservableProperty] private ModulParameter ipAddressRemoteServer2;
        [ObservableProperty] private ModulParameter portRemoteServer2;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer2;
        [ObservableProperty] private ModulParameter dnsAddress2;
        [ObservableProperty] private ModulParameter ipAddressRemoteServer3;
        [ObservableProperty] private ModulParameter portRemoteServer3;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer3;
        [ObservableProperty] private ModulParameter dnsAddress3;
        [ObservableProperty] private ModulParameter ipAddressRemoteServer4;
        [ObservableProperty] private ModulParameter portRemoteServer4;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer4;
        [ObservableProperty] private ModulParameter dnsAddress4;
        [ObservableProperty] private ModulParameter ipAddressRemoteServer5;
        [ObservableProperty] private ModulParameter portRemoteServer5;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer5;
        [ObservableProperty] private ModulParameter dnsAddress5;
        [ObservableProperty] private ModulParameter ipAddressRemoteServer6;
        [ObservableProperty] private ModulParameter portRemoteServer6;
        [ObservableProperty] private ModulParameter keepAliveRemoteServer6;
        [ObservableProperty] private ModulParameter dnsAddress6;
        [ObservableProperty] private ModulParameter portMax;
        [ObservableProperty] private ModulParameter apnNameCtrl;
        [ObservableProperty] private ModulParameter apnUserCtrl;
        [ObservableProperty] private ModulParameter apnPassCtrl;
        [ObservableProperty] private ModulParameter permittedPhoneNumber1;
        [ObservableProperty] private ModulParameter permittedPhoneNumber2;
        [ObservableProperty] private ModulParameter permittedPhoneNumber3;
        [ObservableProperty] private ModulParameter forceTest;
        [ObservableProperty] private ModulParameter resetTime;
        [ObservableProperty] private ModulParameter internalPort;
        [ObservableProperty] private ConfirmCommandsSms confirmCommandsSmsCtrl;
        /// <summary>
        /// Empty until the constructor adds five controls for APN2 to APN6. Its items are written,
        /// loaded, validated and flagged one by one in loops, so each of those steps follows
        /// whatever the collection holds at the time rather than a fixed list.
        /// </summary>
        [ObservableProperty] private ObservableCollection<ReserveApnCtrl> reserveAPNsCtrl;
        [ObservableProperty] private CrcToSms crcToSmsCtrl;
        [ObservableProperty] private ModulParameter passForWCommands;
        [ObservableProperty] private ModulParameter passForRCommands;
        [ObservableProperty] private ClearWhiteNumbers clearWhiteNumbersCtrl;
        /// <summary>
        /// HTTP update server settings write two values, at positions 1 and 2, and are flagged in
        /// the expert set through CurrentValue.IsToSend.
        /// </summary>
        [ObservableProperty] private FotaHttp _updateServerHttpSettings;
        /// <summary>
        /// Update server settings write five values, at positions 1 to 5, each read through its own
        /// Value. The one send flag for that header comes from SelectedFotaSrv.
        /// </summary>
        [ObservableProperty] private FotaSrv _updateServerSettings;
        /// <summary>
        /// Starts false without touching the items, so until the property is first set it need not
        /// match the SelectedForSend of each reserve APN.
        /// </summary>
        private bool reserveApnCtrlSend = false;
        /// <summary>
        /// Bulk switch for the reserve APN send flags. Those flags are read only inside
        /// SetSendHeaderExpertModeParams, which the all-parameters path also runs, so they take
        /// effect on every path except the non-expert write tab.
        /// </summary>
        public bool ReserveApnCtrlSend
        {
            get => reserveApnCtrlSend;
            set
            {
                // The toggle runs even when SetProperty reports no change. Assigning the current
                // value again still re-applies it to every reserve APN, overriding choices made
                // per item.
                SetProperty(ref reserveApnCtrlSend, value);
                ToggleReserveApnCtrlSelection(value);
            }
        }

        /// <summary>
        /// As with reserveApnCtrlSend, starting false leaves the status controls' own flags as they
        /// are.
        /// </summary>
        private bool statusesSend = false;
        /// <summary>
        /// Bulk switch for the status send flags. Only SetSendHeaderAllParams reads them, which
        /// runs in expert mode on tab 2 and, outside expert mode, on any tab other than 0.
        /// </summary>
        public bool StatusesSend
        {
            get => statusesSend;
            set
            {
                // As with ReserveApnCtrlSend, assigning the current value again still re-applies
                // it to every status header.
                SetProperty(ref statusesSend, value);
                ToggleStatusesSelection(value);
            }
        }

        #endregion

        /// <summary>
        /// Values are compared with Settings.SelectedTabIndex. There is no member for 1, so tab 1
        /// falls to the non-matching case of each branch in UpdateGSMModel.
        /// </summary>
        private enum TabIndex
        {
            WriteMode = 0,
            ReadMode = 2
        }

        /// <summary>
        /// Writes every control's value into the current module model on every call, whatever the
        /// mode. Mode and tab only decide which headers are flagged for sending.
        /// </summary>
        public override void UpdateGSMModel()
        {
            // Runs before any send flag is set below, so the mode-specific method starts from the
            // reset selection.
            Settings.ResetModelSelection();
            // Captured once. Every value write below goes to this same object, and the chosen send
            // method receives it as its parameter.
            var model = Settings.CurrentModuleModel;
            // The second argument is the value position within the header. Grouped controls fill
            // consecutive positions from 1, so the IPv4 group below fills 1 to 4 and the
            // diagnostics group fills 1 to 11.
            model.SetValueCtrl(WorkingMode.CtrlHeader, 1, WorkingMode.SelectedWorkingMode.Value);
            model.SetValueCtrl(ApnSettingsGroup.CtrlHeader, 1, ApnSettingsGroup.AccessPoint);
            model.SetValueCtrl(ApnSettingsGroup.CtrlHeader, 2, ApnSettingsGroup.Login);
            model.SetValueCtrl(ApnSettingsGroup.CtrlHeader, 3, ApnSettingsGroup.Password);
            model.SetValueCtrl(Ipv4SettingsGroup.CtrlHeader, 1, Ipv4SettingsGroup.IpAdress);
            model.SetValueCtrl(Ipv4SettingsGroup.CtrlHeader, 2, Ipv4SettingsGroup.TcpPort);
            model.SetValueCtrl(Ipv4SettingsGroup.CtrlHeader, 3, Ipv4SettingsGroup.DnsAddress);
            // Position 4 takes the whole TimePeriodGroup value, and the IPv6 group that follows
            // uses the same four-position layout.
            model.SetValueCtrl(Ipv4SettingsGroup.CtrlHeader, 4, Ipv4SettingsGroup.TimePeriodGroup);
            model.SetValueCtrl(Ipv6SettingsGroup.CtrlHeader, 1, Ipv6SettingsGroup.IpAdress);
            model.SetValueCtrl(Ipv6SettingsGroup.CtrlHeader, 2, Ipv6SettingsGroup.TcpPort);
            model.SetValueCtrl(Ipv6SettingsGroup.CtrlHeader, 3, Ipv6SettingsGroup.DnsAddress);
            model.SetValueCtrl(Ipv6SettingsGroup.CtrlHeader, 4, Ipv6SettingsGroup.TimePeriodGroup);
            model.SetValueCtrl(GroupResClientCtrl.CtrlHeader, 1, GroupResClientCtrl.IpAdress);
            model.SetValueCtrl(GroupResClientCtrl.CtrlHeader, 2, GroupResClientCtrl.TcpPort);
            model.SetValueCtrl(GroupResClientCtrl.CtrlHeader, 3, GroupResClientCtrl.TimePeriodGroup);
            model.SetValueCtrl(UpdateServerHttpSettings.CtrlHeader, 1, UpdateServerHttpSettings.IpAdress);
            model.SetValueCtrl(UpdateServerHttpSettings.CtrlHeader, 2, UpdateServerHttpSettings.TcpPort);
            // Selection controls write the Value of their selected item, while the grouped
            // controls above pass their values directly.
            model.SetValueCtrl(AuthType.CtrlHeader, 1, AuthType.SelectedAuthType.Value);
            model.SetValueCtrl(ConfirmCommandsSmsCtrl.CtrlHeader, 1, ConfirmCommandsSmsCtrl.SelectedConfirmCommandsSms.Value);
            model.SetValueCtrl(CrcToSmsCtrl.CtrlHeader, 1, CrcToSmsCtrl.SelectedCrcToSms.Value);
            model.SetValueCtrl(ClearWhiteNumbersCtrl.CtrlHeader, 1, ClearWhiteNumbersCtrl.SelectedClearWhiteNumbers.Value);
            model.SetValueCtrl(IpTransport.CtrlHeader, 1, IpTransport.SelectedIpTransportType.Value);
            model.SetValueCtrl(SimSwitchMode.CtrlHeader, 1, SimSwitchMode.SelectedSimSwitchMode.Value);
            model.SetValueCtrl(SimSwitchMode.CtrlHeader, 2, SimSwitchMode.SelectedSimSwitchValue.Value);
            model.SetValueCtrl(NetModeCtrl.CtrlHeader, 1, NetModeCtrl.SelectedNetMode.Value);
            model.SetValueCtrl(SimNumber.CtrlHeader, 1, SimNumber.SelectedSimNumber.Value);
            model.SetValueCtrl(CrcSms.CtrlHeader, 1, CrcSms.SelectedCrcSms.Value);

            // Single parameters are passed whole. UpdateModelCtrl receives the parameter itself
            // rather than a header and position, and each ModulParameter here was built with its
            // own header and Index 1.
            model.UpdateModelCtrl(Imei);
            model.UpdateModelCtrl(Rssi);
            model.UpdateModelCtrl(Iccid);
            model.UpdateModelCtrl(Imsi);
            model.UpdateModelCtrl(NetType);
            model.UpdateModelCtrl(StSim);
            model.UpdateModelCtrl(StNet);
            // Read-out groups are written back on every call too, even though they are flagged for
            // sending only on the all-parameters path.
            model.SetValueCtrl(ModuleStatus.CtrlHeader, 1, ModuleStatus.FirmwareVersion);
            model.SetValueCtrl(ModuleStatus.CtrlHeader, 2, ModuleStatus.ModuleHardwareType);
            model.SetValueCtrl(ModuleStatus.CtrlHeader, 3, ModuleStatus.LastSelfTestResult);
            model.SetValueCtrl(ModuleStatus.CtrlHeader, 4, ModuleStatus.ReleaseDate);
            model.SetValueCtrl(NetInformation.CtrlHeader, 1, NetInformation.CellId);
            model.SetValueCtrl(NetInformation.CtrlHeader, 2, NetInformation.LocationId);
            model.SetValueCtrl(NetInformation.CtrlHeader, 3, NetInformation.SignalQuality);
            model.SetValueCtrl(NetInformation.CtrlHeader, 4, NetInformation.Ber);
            model.SetValueCtrl(NetInformation.CtrlHeader, 5, NetInformation.Mcc);
            model.SetValueCtrl(NetInformation.CtrlHeader, 6, NetInformation.Mnc);
            model.SetValueCtrl(NetInformation.CtrlHeader, 7, NetInformation.ChannelNumber);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 1, GsmDiagnostic.ModemRegistrationStatus);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 2, GsmDiagnostic.NetworkOperatorName);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 3, GsmDiagnostic.CurrentCurcuitStatus);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 4, GsmDiagnostic.PacketStatus);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 5, GsmDiagnostic.CellId);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 6, GsmDiagnostic.LocationId);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 7, GsmDiagnostic.SignalQuality);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 8, GsmDiagnostic.Ber);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 9, GsmDiagnostic.Mcc);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 10, GsmDiagnostic.Mnc);
            model.SetValueCtrl(GsmDiagnostic.CtrlHeader, 11, GsmDiagnostic.ChannelNumber);
            // Remote servers 1 to 6, four parameters each. This is the same order used in every
            // other list of this class.
            model.UpdateModelCtrl(IpAddressRemoteServer1);
            model.UpdateModelCtrl(PortRemoteServer1);
            model.UpdateModelCtrl(KeepAliveRemoteServer1);
            model.UpdateModelCtrl(DnsAddress1);
            model.UpdateModelCtrl(IpAddressRemoteServer2);
            model.UpdateModelCtrl(PortRemoteServer2);
            model.UpdateModelCtrl(KeepAliveRemoteServer2);
            model.UpdateModelCtrl(DnsAddress2);
            model.UpdateModelCtrl(IpAddressRemoteServer3);
            model.UpdateModelCtrl(PortRemoteServer3);
            model.UpdateModelCtrl(KeepAliveRemoteServer3);
            model.UpdateModelCtrl(DnsAddress3);
            model.UpdateModelCtrl(IpAddressRemoteServer4);
            model.UpdateModelCtrl(PortRemoteServer4);
            model.UpdateModelCtrl(KeepAliveRemoteServer4);
            model.UpdateModelCtrl(DnsAddress4);
            model.UpdateModelCtrl(IpAddressRemoteServer5);
            model.UpdateModelCtrl(PortRemoteServer5);
            model.UpdateModelCtrl(KeepAliveRemoteServer5);
            model.UpdateModelCtrl(DnsAddress5);
            model.UpdateModelCtrl(IpAddressRemoteServer6);
            model.UpdateModelCtrl(PortRemoteServer6);
            model.UpdateModelCtrl(KeepAliveRemoteServer6);
            model.UpdateModelCtrl(DnsAddress6);
            // PORTMAX through PswR each carry one value at Index 1 of their own header.
            model.UpdateModelCtrl(PortMax);
            model.UpdateModelCtrl(ApnNameCtrl);
            model.UpdateModelCtrl(ApnUserCtrl);
            model.UpdateModelCtrl(ApnPassCtrl);
            model.UpdateModelCtrl(PermittedPhoneNumber1);
            model.UpdateModelCtrl(PermittedPhoneNumber2);
            model.UpdateModelCtrl(PermittedPhoneNumber3);
            model.UpdateModelCtrl(ForceTest);
            model.UpdateModelCtrl(ResetTime);
            model.UpdateModelCtrl(InternalPort);
            model.UpdateModelCtrl(PassForWCommands);
            model.UpdateModelCtrl(PassForRCommands);
            // Unlike the groups above, each update server value is read through its own Value
            // property.
            model.SetValueCtrl(UpdateServerSettings.CtrlHeader, 1, UpdateServerSettings.IpAddressUpdateServer.Value);
            model.SetValueCtrl(UpdateServerSettings.CtrlHeader, 2, UpdateServerSettings.PortUpdateServer.Value);
            model.SetValueCtrl(UpdateServerSettings.CtrlHeader, 3, UpdateServerSettings.UpdateFileName.Value);
            model.SetValueCtrl(UpdateServerSettings.CtrlHeader, 4, UpdateServerSettings.UserNameUpdateServer.Value);
            model.SetValueCtrl(UpdateServerSettings.CtrlHeader, 5, UpdateServerSettings.PasswordUpdateServer.Value);
            // Each reserve APN writes its own header, one of APN2 to APN6.
            foreach (var currentReserveApnCtrl in ReserveAPNsCtrl)
            {
                currentReserveApnCtrl.SetGsmModel(model);
            }

            // Picks the send set. For example, expert mode on tab 2 flags all parameters including
            // statuses, and on any other tab it flags the expert set without statuses. Outside
            // expert mode, tab 0 flags only the four common headers, and any other tab, 1 or 2,
            // flags all parameters.
            if (IsExpertMode)
            {
                // In expert mode only the read tab adds the status values.
                if (Settings.SelectedTabIndex == (int)TabIndex.ReadMode)
                {
                    SetSendHeaderAllParams(model);
                    return;
                }

                SetSendHeaderExpertModeParams(model);
                return;
            }

            // Outside expert mode the write tab sends only the four common headers.
            if (Settings.SelectedTabIndex == (int)TabIndex.WriteMode)
            {
                SetSendHeaderCommonModeParams(model);
                return;
            }

            SetSendHeaderAllParams(model);
        }

        /// <summary>
        /// Smallest send set: SIM number, SMS CRC, working mode and APN settings, four headers in
        /// all.
        /// </summary>
        private void SetSendHeaderCommonModeParams(GsmModel model)
        {
            // The first argument names the header and the second gives the flag to record for it.
            // Every larger send set calls this method first, so these four headers are flagged on
            // every path through UpdateGSMModel.
            model.SetSendHeaderCtrl(SimNumber.CtrlHeader, SimNumber.SelectedSimNumber.IsToSend);
            model.SetSendHeaderCtrl(CrcSms.CtrlHeader, CrcSms.SelectedCrcSms.IsToSend);
            model.SetSendHeaderCtrl(WorkingMode.CtrlHeader, WorkingMode.SelectedWorkingMode.IsToSend);
            model.SetSendHeaderCtrl(ApnSettingsGroup.CtrlHeader, ApnSettingsGroup.CurrentValue.IsToSend);
        }

        /// <summary>
        /// Builds on the common set and adds every writable setting, including each reserve APN by
        /// its own SelectedForSend flag. Status values are never flagged here.
        /// </summary>
        private void SetSendHeaderExpertModeParams(GsmModel model)
        {
            // Calling the common set first keeps the sets nested, so a change made here reaches
            // both expert mode and the all-parameters path.
            SetSendHeaderCommonModeParams(model);

            model.SetSendHeaderCtrl(Ipv4SettingsGroup.CtrlHeader, Ipv4SettingsGroup.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(Ipv6SettingsGroup.CtrlHeader, Ipv6SettingsGroup.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(GroupResClientCtrl.CtrlHeader, GroupResClientCtrl.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(UpdateServerHttpSettings.CtrlHeader, UpdateServerHttpSettings.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(AuthType.CtrlHeader, AuthType.SelectedAuthType.IsToSend);
            model.SetSendHeaderCtrl(ClearWhiteNumbersCtrl.CtrlHeader, ClearWhiteNumbersCtrl.SelectedClearWhiteNumbers.IsToSend);
            model.SetSendHeaderCtrl(ConfirmCommandsSmsCtrl.CtrlHeader, ConfirmCommandsSmsCtrl.SelectedConfirmCommandsSms.IsToSend);
            model.SetSendHeaderCtrl(CrcToSmsCtrl.CtrlHeader, CrcToSmsCtrl.SelectedCrcToSms.IsToSend);
            model.SetSendHeaderCtrl(NetModeCtrl.CtrlHeader, NetModeCtrl.SelectedNetMode.IsToSend);
            model.SetSendHeaderCtrl(IpTransport.CtrlHeader, IpTransport.SelectedIpTransportType.IsToSend);
            // SIM switching is flagged from SelectedSimSwitch, the same object that
            // ToggleGeneralSelection sets.
            model.SetSendHeaderCtrl(SimSwitchMode.CtrlHeader, SimSwitchMode.SelectedSimSwitch.IsToSend);
            // Single parameters are passed whole here as well, each with its own IsToSend.
            model.SetSendHeaderCtrl(IpAddressRemoteServer1, IpAddressRemoteServer1.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer1, PortRemoteServer1.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer1, KeepAliveRemoteServer1.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress1, DnsAddress1.IsToSend);
            model.SetSendHeaderCtrl(IpAddressRemoteServer2, IpAddressRemoteServer2.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer2, PortRemoteServer2.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer2, KeepAliveRemoteServer2.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress2, DnsAddress2.IsToSend);
            model.SetSendHeaderCtrl(IpAddressRemoteServer3, IpAddressRemoteServer3.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer3, PortRemoteServer3.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer3, KeepAliveRemoteServer3.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress3, DnsAddress3.IsToSend);
            model.SetSendHeaderCtrl(IpAddressRemoteServer4, IpAddressRemoteServer4.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer4, PortRemoteServer4.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer4, KeepAliveRemoteServer4.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress4, DnsAddress4.IsToSend);
            model.SetSendHeaderCtrl(IpAddressRemoteServer5, IpAddressRemoteServer5.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer5, PortRemoteServer5.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer5, KeepAliveRemoteServer5.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress5, DnsAddress5.IsToSend);
            model.SetSendHeaderCtrl(IpAddressRemoteServer6, IpAddressRemoteServer6.IsToSend);
            model.SetSendHeaderCtrl(PortRemoteServer6, PortRemoteServer6.IsToSend);
            model.SetSendHeaderCtrl(KeepAliveRemoteServer6, KeepAliveRemoteServer6.IsToSend);
            model.SetSendHeaderCtrl(DnsAddress6, DnsAddress6.IsToSend);
            model.SetSendHeaderCtrl(PortMax, PortMax.IsToSend);
            model.SetSendHeaderCtrl(ApnNameCtrl, ApnNameCtrl.IsToSend);
            model.SetSendHeaderCtrl(ApnUserCtrl, ApnUserCtrl.IsToSend);

            model.SetSendHeaderCtrl(ApnPassCtrl, ApnPassCtrl.IsToSend);
            model.SetSendHeaderCtrl(PermittedPhoneNumber1, PermittedPhoneNumber1.IsToSend);
            model.SetSendHeaderCtrl(PermittedPhoneNumber2, PermittedPhoneNumber2.IsToSend);
            model.SetSendHeaderCtrl(PermittedPhoneNumber3, PermittedPhoneNumber3.IsToSend);
            model.SetSendHeaderCtrl(ForceTest, ForceTest.IsToSend);
            model.SetSendHeaderCtrl(ResetTime, ResetTime.IsToSend);
            model.SetSendHeaderCtrl(InternalPort, InternalPort.IsToSend);
            model.SetSendHeaderCtrl(PassForWCommands, PassForWCommands.IsToSend);
            model.SetSendHeaderCtrl(PassForRCommands, PassForRCommands.IsToSend);
            // The update server header is flagged once, from SelectedFotaSrv, even though
            // UpdateGSMModel writes five values to it.
            model.SetSendHeaderCtrl(UpdateServerSettings.CtrlHeader, UpdateServerSettings.SelectedFotaSrv.IsToSend);

            // Flags follow the collection's current contents. With the five entries the
            // constructor adds, this flags APN2 to APN6 in that order.
            foreach (var currentReserveApnCtrl in ReserveAPNsCtrl)
            {
                model.SetSendHeaderCtrl(currentReserveApnCtrl.CtrlHeader, currentReserveApnCtrl.SelectedForSend);
            }
        }
        /// <summary>
        /// Expert set plus the status values: IMEI, RSSI, ICCID, IMSI, network type, SIM and
        /// network state, module status, network information and diagnostics.
        /// </summary>
        private void SetSendHeaderAllParams(GsmModel model)
        {
            // Runs the expert set first, so this path flags the common and expert headers exactly
            // as expert mode does and then adds the status headers.
            SetSendHeaderExpertModeParams(model);
            model.SetSendHeaderCtrl(Imei, Imei.IsToSend);
            model.SetSendHeaderCtrl(Rssi, Rssi.IsToSend);
            model.SetSendHeaderCtrl(Iccid, Iccid.IsToSend);
            model.SetSendHeaderCtrl(Imsi, Imsi.IsToSend);
            model.SetSendHeaderCtrl(NetType, NetType.IsToSend);
            model.SetSendHeaderCtrl(StSim, StSim.IsToSend);
            model.SetSendHeaderCtrl(StNet, StNet.IsToSend);
            // Read-out groups are flagged through CurrentValue, while the single status values
            // above use their own IsToSend.
            model.SetSendHeaderCtrl(ModuleStatus.CtrlHeader, ModuleStatus.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(NetInformation.CtrlHeader, NetInformation.CurrentValue.IsToSend);
            model.SetSendHeaderCtrl(GsmDiagnostic.CtrlHeader, GsmDiagnostic.CurrentValue.IsToSend);
        }

        /// <summary>
        /// A null model returns at once and leaves every field as it was. The base class is given
        /// no additional models.
        /// </summary>
        public override void UpdateFieldsFromModel(GsmModel? model, IEnumerable<GsmModel>? additionalModels = null)
        {
            if (model == null)
                return;
            // The base class loads its own fields before any control of this module is updated.
            base.UpdateFieldsFromModel(model, null);
            // Each control is given the model and CurrentLocale, the same locale the constructor
            // used for the reserve APN option names and titles.
            SimNumber.UpdateFromModel(model, CurrentLocale);
            CrcSms.UpdateFromModel(model, CurrentLocale);
            WorkingMode.UpdateFromModel(model, CurrentLocale);
            ApnSettingsGroup.UpdateFromModel(model, CurrentLocale);
            Ipv4SettingsGroup.UpdateFromModel(model, CurrentLocale);
            Ipv6SettingsGroup.UpdateFromModel(model, CurrentLocale);
            GroupResClientCtrl.UpdateFromModel(model, CurrentLocale);
            UpdateServerHttpSettings.UpdateFromModel(model, CurrentLocale);
            AuthType.UpdateFromModel(model, CurrentLocale);
            ClearWhiteNumbersCtrl.UpdateFromModel(model, CurrentLocale);
            ConfirmCommandsSmsCtrl.UpdateFromModel(model, CurrentLocale);
            CrcToSmsCtrl.UpdateFromModel(model, CurrentLocale);
            NetModeCtrl.UpdateFromModel(model, CurrentLocale);
            IpTransport.UpdateFromModel(model, CurrentLocale);
            SimSwitchMode.UpdateFromModel(model, CurrentLocale);

            // Status values and read-out groups load here as well, so a reload replaces what they
            // showed before.
            Imei.UpdateFromModel(model, CurrentLocale);
            Rssi.UpdateFromModel(model, CurrentLocale);
            Iccid.UpdateFromModel(model, CurrentLocale);
            Imsi.UpdateFromModel(model, CurrentLocale);
            NetType.UpdateFromModel(model, CurrentLocale);
            StSim.UpdateFromModel(model, CurrentLocale);
            StNet.UpdateFromModel(model, CurrentLocale);
            ModuleStatus.UpdateFromModel(model, CurrentLocale);
            NetInformation.UpdateFromModel(model, CurrentLocale);
            GsmDiagnostic.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer1.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer1.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer1.UpdateFromModel(model, CurrentLocale);
            DnsAddress1.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer2.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer2.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer2.UpdateFromModel(model, CurrentLocale);
            DnsAddress2.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer3.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer3.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer3.UpdateFromModel(model, CurrentLocale);
            DnsAddress3.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer4.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer4.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer4.UpdateFromModel(model, CurrentLocale);
            DnsAddress4.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer5.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer5.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer5.UpdateFromModel(model, CurrentLocale);
            DnsAddress5.UpdateFromModel(model, CurrentLocale);
            IpAddressRemoteServer6.UpdateFromModel(model, CurrentLocale);
            PortRemoteServer6.UpdateFromModel(model, CurrentLocale);
            KeepAliveRemoteServer6.UpdateFromModel(model, CurrentLocale);
            DnsAddress6.UpdateFromModel(model, CurrentLocale);
            PortMax.UpdateFromModel(model, CurrentLocale);
            ApnNameCtrl.UpdateFromModel(model, CurrentLocale);
            ApnUserCtrl.UpdateFromModel(model, CurrentLocale);
            ApnPassCtrl.UpdateFromModel(model, CurrentLocale);
            PermittedPhoneNumber1.UpdateFromModel(model, CurrentLocale);
            PermittedPhoneNumber2.UpdateFromModel(model, CurrentLocale);
            PermittedPhoneNumber3.UpdateFromModel(model, CurrentLocale);
            ForceTest.UpdateFromModel(model, CurrentLocale);
            ResetTime.UpdateFromModel(model, CurrentLocale);
            InternalPort.UpdateFromModel(model, CurrentLocale);
            PassForWCommands.UpdateFromModel(model, CurrentLocale);
            PassForRCommands.UpdateFromModel(model, CurrentLocale);
            // FotaSrv loads as a single control, even though UpdateGSMModel writes its five values
            // one by one.
            UpdateServerSettings.UpdateFromModel(model, CurrentLocale);

            // Reserve APNs carry their own header, so each one loads itself from the same model.
            foreach (var currentReserveApnCtrl  in ReserveAPNsCtrl)
            {
                currentReserveApnCtrl.UpdateFromModel(model, CurrentLocale);
            }
        }

        /// <summary>
        /// Sets IsToSend on the same headers that SetSendHeaderExpertModeParams flags, except the
        /// reserve APNs. Status values and reserve APNs have their own toggles through StatusesSend
        /// and ReserveApnCtrlSend.
        /// </summary>
        public override void ToggleGeneralSelection(bool value)
        {
            // The base class toggles its own selection first, and the flags below then cover this
            // module's controls.
            base.ToggleGeneralSelection(value);

            // These four common headers are the only flags set in this method that matter on the
            // non-expert write tab.
            SimNumber.SelectedSimNumber.IsToSend = value;
            CrcSms.SelectedCrcSms.IsToSend = value;
            WorkingMode.SelectedWorkingMode.IsToSend = value;
            ApnSettingsGroup.CurrentValue.IsToSend = value;

            Ipv4SettingsGroup.CurrentValue.IsToSend = value;
            Ipv6SettingsGroup.CurrentValue.IsToSend = value;
            GroupResClientCtrl.CurrentValue.IsToSend = value;
            UpdateServerHttpSettings.CurrentValue.IsToSend = value;
            AuthType.SelectedAuthType.IsToSend = value;
            ClearWhiteNumbersCtrl.SelectedClearWhiteNumbers.IsToSend = value;
            ConfirmCommandsSmsCtrl.SelectedConfirmCommandsSms.IsToSend = value;
            CrcToSmsCtrl.SelectedCrcToSms.IsToSend = value;
            NetModeCtrl.SelectedNetMode.IsToSend = value;
            IpTransport.SelectedIpTransportType.IsToSend = value;
            // SIM switching's flag is set on SelectedSimSwitch, the object that
            // SetSendHeaderExpertModeParams reads.
            SimSwitchMode.SelectedSimSwitch.IsToSend = value;
            IpAddressRemoteServer1.IsToSend = value;
            PortRemoteServer1.IsToSend = value;
            KeepAliveRemoteServer1.IsToSend = value;
            DnsAddress1.IsToSend = value;
            IpAddressRemoteServer2.IsToSend = value;
            PortRemoteServer2.IsToSend = value;
            KeepAliveRemoteServer2.IsToSend = value;
            DnsAddress2.IsToSend = value;
            IpAddressRemoteServer3.IsToSend = value;
            PortRemoteServer3.IsToSend = value;
            KeepAliveRemoteServer3.IsToSend = value;
            DnsAddress3.IsToSend = value;
            IpAddressRemoteServer4.IsToSend = value;
            PortRemoteServer4.IsToSend = value;
            KeepAliveRemoteServer4.IsToSend = value;
            DnsAddress4.IsToSend = value;
            IpAddressRemoteServer5.IsToSend = value;
            PortRemoteServer5.IsToSend = value;
            KeepAliveRemoteServer5.IsToSend = value;
            DnsAddress5.IsToSend = value;
            IpAddressRemoteServer6.IsToSend = value;
            PortRemoteServer6.IsToSend = value;
            KeepAliveRemoteServer6.IsToSend = value;
            DnsAddress6.IsToSend = value;
            PortMax.IsToSend = value;
            ApnNameCtrl.IsToSend = value;
            ApnUserCtrl.IsToSend = value;
            ApnPassCtrl.IsToSend = value;
            PermittedPhoneNumber1.IsToSend = value;
            PermittedPhoneNumber2.IsToSend = value;
            PermittedPhoneNumber3.IsToSend = value;
            ForceTest.IsToSend = value;
            ResetTime.IsToSend = value;
            InternalPort.IsToSend = value;
            PassForWCommands.IsToSend = value;
            PassForRCommands.IsToSend = value;
            // The update server flag is set on SelectedFotaSrv, the one flag read for that header.
            UpdateServerSettings.SelectedFotaSrv.IsToSend = value;
        }

        /// <summary>
        /// Covers exactly the status headers that only SetSendHeaderAllParams flags.
        /// </summary>
        public void ToggleStatusesSelection(bool value)
        {
            Imei.IsToSend = value;
            Rssi.IsToSend = value;
            Iccid.IsToSend = value;
            Imsi.IsToSend = value;
            NetType.IsToSend = value;
            StSim.IsToSend = value;
            StNet.IsToSend = value;
            // Read-out groups are flagged through CurrentValue, the same objects
            // SetSendHeaderAllParams reads.
            ModuleStatus.CurrentValue.IsToSend = value;
            NetInformation.CurrentValue.IsToSend = value;
            GsmDiagnostic.CurrentValue.IsToSend = value;
        }
        /// <summary>
        /// Sets SelectedForSend, the flag SetSendHeaderExpertModeParams reads for each reserve APN.
        /// </summary>
        public void ToggleReserveApnCtrlSelection(bool value)
        {
            // Acts on whatever the collection holds at the time. Controls added later keep their
            // own SelectedForSend.
            foreach (var currentReserveApnCtrl in ReserveAPNsCtrl)
            {
                currentReserveApnCtrl.SelectedForSend = value;
            }
        }
        /// <summary>
        /// Adds nothing to the base behaviour. Which headers go out outside expert mode is decided
        /// in UpdateGSMModel.
        /// </summary>
        public override void UpdateNonExpertSelection()
        {
            base.UpdateNonExpertSelection();
        }

        public override ValidationResult Validate()
        {
            // The base result comes first, so an error it reports wins over any error found below.
            // The capacity of 1 is only an initial size, and the list grows as working mode and
            // the reserve APNs are added.
            List<ValidationResult> errors = new List<ValidationResult>(1) { base.Validate() };

            // Order decides which error is reported: working mode first, then the reserve APNs in
            // collection order, APN2 to APN6 as the constructor built them. For example, if the
            // base check and working mode pass but APN3 and APN5 fail, APN3's result is returned.
            errors?.Add(WorkingMode.Validate());
            foreach (var currentReserveApnCtrl in ReserveAPNsCtrl)
            {
                errors.Add(currentReserveApnCtrl.Validate());
            }

            // ValidationResult.Success is null, so this picks the first non-null result and yields
            // null when every check passed.
            var firstError = errors.FirstOrDefault(x => x != ValidationResult.Success);
            if (firstError != null)
            {
                // The view model's Status and the shared status panel get the same error text, and
                // only the first error result is returned to the caller.
                Status = Resources.Lang_ValidateContainError;
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_ValidateContainError);
                return firstError;
            }
            // A passing check clears both status texts, so an earlier error message does not stay
            // on screen.
            Status = "";
            Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, "");
            return ValidationResult.Success;
        }

        /// <summary>
        /// Created once in the constructor with the autosave method as its target, and kept for the
        /// view model's lifetime.
        /// </summary>
        private readonly Throttle<PropertyChangedEventArgs> _throttle;
        /// <summary>
        /// Assigned in the constructor. Being readonly, the subscribed instance cannot be swapped
        /// before Unsubscribe removes it.
        /// </summary>
        private readonly PropertyChangedEventHandler _propertyChangedThrottleEventHandler;
        /// <summary>
        /// Builds every control, creates the reserve APNs from the module model found by ModulType,
        /// and then loads all values. Autosave is wired only when the store is in use.
        /// </summary>
        public Nx02_ceGsmCtrl_SettingsViewModel(SettingsViewModel settings) : base(settings)
        {
            // Просмотр Statuses
            simNumber = new SimNumberCtrl();
            // Controls are assigned to their backing fields rather than to the generated
            // properties, so construction raises no PropertyChanged.
            crcSms = new CrcSmsCtrl();
            // Status values use fixed headers and Index 1 and have no Validation set.
            imei = new ModulParameter
                { CtrlHeader = "IMEI", Index = 1 };
            rssi = new ModulParameter
                { CtrlHeader = "RSSI", Index = 1 };
            iccid = new ModulParameter
                { CtrlHeader = "ICCID", Index = 1 };
            imsi = new ModulParameter
                { CtrlHeader = "IMSI", Index = 1 };
            netType = new ModulParameter
                { CtrlHeader = "NetType", Index = 1 };
            stSim = new ModulParameter
                { CtrlHeader = "STSIM", Index = 1 };
            stNet = new ModulParameter
                { CtrlHeader = "StNet", Index = 1 };
            _apnSettingsGroup = new ApnSettingsCtrl();
            _workingMode = new WorkingMode_ceGsmCtrl();

            moduleStatus = new ModuleStatusCtrl();
            netInformation = new NetInformationCtrl();
            gsmDiagnostic = new GsmDiagonsticCtrl();

            _ipv4SettingsGroup = new GroupIpv4();
            _ipv6SettingsGroup = new GroupIpv6();
            _authType = new AuthTypeCeGsmCtrl();
            _ipTransport = new IpTransportCeGsmCtrl();
            _simSwitchMode = new SimSwitchCeGsmCtrl();
            _netModeCtrl = new NetMode();
            _groupResClientCtrl = new GroupResClient();
            // Server n, for n from 1 to 6, uses the headers IPn, TCPn, RemKAn and RemDNSn.
            // Addresses and DNS entries are validated as an IP or a DNS name. Ports are validated
            // as integers with the bounds 0 and 65535.
            ipAddressRemoteServer1 = new ModulParameter
                { CtrlHeader = "IP1", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer1 = new ModulParameter
                { CtrlHeader = "TCP1", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            // Keep-alive entries get no Validation, unlike the address, DNS and port entries of
            // the same server.
            keepAliveRemoteServer1 = new ModulParameter { CtrlHeader = "RemKA1", Index = 1 };
            dnsAddress1 = new ModulParameter
                { CtrlHeader = "RemDNS1", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            ipAddressRemoteServer2 = new ModulParameter
                { CtrlHeader = "IP2", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer2 = new ModulParameter
                { CtrlHeader = "TCP2", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            keepAliveRemoteServer2 = new ModulParameter { CtrlHeader = "RemKA2", Index = 1 };
            dnsAddress2 = new ModulParameter
                { CtrlHeader = "RemDNS2", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            ipAddressRemoteServer3 = new ModulParameter
                { CtrlHeader = "IP3", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer3 = new ModulParameter
                { CtrlHeader = "TCP3", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            keepAliveRemoteServer3 = new ModulParameter { CtrlHeader = "RemKA3", Index = 1 };
            dnsAddress3 = new ModulParameter
                { CtrlHeader = "RemDNS3", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            ipAddressRemoteServer4 = new ModulParameter
                { CtrlHeader = "IP4", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer4 = new ModulParameter
                { CtrlHeader = "TCP4", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            keepAliveRemoteServer4 = new ModulParameter { CtrlHeader = "RemKA4", Index = 1 };
            dnsAddress4 = new ModulParameter
                { CtrlHeader = "RemDNS4", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            ipAddressRemoteServer5 = new ModulParameter
                { CtrlHeader = "IP5", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer5 = new ModulParameter
                { CtrlHeader = "TCP5", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            keepAliveRemoteServer5 = new ModulParameter { CtrlHeader = "RemKA5", Index = 1 };
            dnsAddress5 = new ModulParameter
                { CtrlHeader = "RemDNS5", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            ipAddressRemoteServer6 = new ModulParameter
                { CtrlHeader = "IP6", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            portRemoteServer6 = new ModulParameter
                { CtrlHeader = "TCP6", Index = 1, Validation = o => DataValidators.ValidationInt(o, 0, 65535) };
            keepAliveRemoteServer6 = new ModulParameter { CtrlHeader = "RemKA6", Index = 1 };
            dnsAddress6 = new ModulParameter
                { CtrlHeader = "RemDNS6", Index = 1, Validation = f => DataValidators.ValidationIpOrDns(f) };
            // The parameters from PORTMAX to ForceTest have no Validation set.
            portMax = new ModulParameter { CtrlHeader = "PORTMAX", Index = 1 };
            apnNameCtrl = new ModulParameter { CtrlHeader = "ApnName", Index = 1 };
            apnUserCtrl = new ModulParameter { CtrlHeader = "ApnUser", Index = 1 };
            apnPassCtrl = new ModulParameter { CtrlHeader = "ApnPass", Index = 1 };
            permittedPhoneNumber1 = new ModulParameter { CtrlHeader = "PNONESMS1", Index = 1 };
            permittedPhoneNumber2 = new ModulParameter { CtrlHeader = "PNONESMS2", Index = 1 };
            permittedPhoneNumber3 = new ModulParameter { CtrlHeader = "PNONESMS3", Index = 1 };
            forceTest = new ModulParameter { CtrlHeader = "ForceTest", Index = 1 };
            // Reset time is validated as an integer with the bounds 1 and 24, and the serial port
            // setting with the bounds 1 and 10000.
            resetTime = new ModulParameter { CtrlHeader = "ForceRst", Index = 1, Validation = f => DataValidators.ValidationInt(f, 1, 24) , };
            internalPort = new ModulParameter { CtrlHeader = "Serport", Index = 1, Validation = o => DataValidators.ValidationInt(o, 1, 10000) };
            confirmCommandsSmsCtrl = new ConfirmCommandsSms();
            // Starts empty. The loop below fills it only after SetSaveEvents, if the store is
            // used, has subscribed to its changes.
            reserveAPNsCtrl = new ObservableCollection<ReserveApnCtrl>();
            crcToSmsCtrl = new CrcToSms();
            passForWCommands = new ModulParameter { CtrlHeader = "PswW", Index = 1 };
            passForRCommands = new ModulParameter { CtrlHeader = "PswR", Index = 1 };
            clearWhiteNumbersCtrl = new ClearWhiteNumbers();
            _updateServerHttpSettings = new FotaHttp();
            _updateServerSettings = new FotaSrv();

            // Period handed to the throttle together with the autosave method.
            TimeSpan period = TimeSpan.FromMilliseconds(300);

            // Created even when the store is unused. In that case it has no subscribed source,
            // because SetSaveEvents is skipped.
            _throttle = new Throttle<PropertyChangedEventArgs>(NB02_CeGsmCtrl_SettingsViewModel_PropertyChanged, period);
            // The handler is kept in a field so that Unsubscribe removes the same delegate
            // instance. A fresh lambda there would not match and would remove nothing. Every
            // subscribed change goes through the throttle with the period above rather than
            // straight to the save.
            _propertyChangedThrottleEventHandler = (_, e) => _throttle.ProcessEvent(_, e);
            // ModulType is set before the lookup below because that lookup filters the module
            // models by it.
            ModulType = "ceGSMCtrl";

            // Null when no module model has ModulName ceGSMCtrl. In that case every reserve APN
            // keeps its default option lists and an empty name, and UpdateFieldsFromModel returns
            // at once, leaving every control at its default.
            var model = settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType)?.GsmModel;
            // SetSaveEvents must run before the reserve APN loop below. It subscribes to
            // ReserveAPNsCtrl.CollectionChanged, and only the Add events raised by that loop
            // attach PropChange to each reserve APN. Moving this call after the loop would leave
            // all five reserve APNs out of the autosave.
            if (Settings.IsStoreUsed)
                SetSaveEvents();

            // Creates the reserve APNs for headers APN2 through APN6. i takes the values 2, 3, 4,
            // 5 and 6, so five controls are added, in that order.
            for (var i = 2; i < 7; i++)
            {
                // A new control for each header. Its SelectedAuthType.Index and SelectedFlag.Index
                // decide which value of the parameter the option lists are taken from.
                ReserveApnCtrl apnToAdd = new ReserveApnCtrl();
                // The header looked up here is the same APN{i} later assigned to CtrlHeader, so
                // each control reads and writes the parameter its choices came from.
                var reserveApn = model?.GetParametrs().FirstOrDefault(x => x.CtrlHeader == $"APN{i}");
                // Auth type options come from the fixed value list at the control's auth type
                // ShowIndex. If the parameter or that value is absent, or is not a fixed list, the
                // control keeps its default AuthTypes.
                if (reserveApn?.GsmValues.FirstOrDefault(x => x.ShowIndex == apnToAdd.SelectedAuthType.Index)
                    is GsmValueFixed gsmValueFixed)
                {
                    // Each option is keyed by its value converted to an integer and labelled in
                    // the current locale.
                    apnToAdd.AuthTypes = new ObservableCollection<ComboBoxItem>(
                        gsmValueFixed.FixedValues.Select(x => new ComboBoxItem()
                        {
                            Key = Convert.ToInt32(x.Value),
                            Name = x.Name[CurrentLocale],
                        }).ToList()
                    );
                }

                // Same lookup for the flag list, at the flag's ShowIndex; Flags keep their
                // defaults when nothing matches.
                if (reserveApn?.GsmValues.FirstOrDefault(x => x.ShowIndex == apnToAdd.SelectedFlag.Index)
                    is GsmValueFixed gsmValueFixed2)
                {
                    // Keys come from Convert.ToInt32 on each fixed value, so a value of "3"
                    // becomes key 3, and a value that cannot be converted throws here and ends the
                    // constructor.
                    apnToAdd.Flags = new ObservableCollection<ComboBoxItem>(
                        gsmValueFixed2.FixedValues.Select(x => new ComboBoxItem()
                        {
                            Key = Convert.ToInt32(x.Value),
                            Name = x.Name[CurrentLocale],
                        }).ToList()
                    );
                }

                apnToAdd.CtrlHeader = $"APN{i}";
                // Title in the current locale, or empty when the model has no such parameter.
                apnToAdd.ApnName = reserveApn?.Title[CurrentLocale] ?? "";
                // Each Add raises CollectionChanged for one item, and
                // ReserveAPNs_CollectionChanged handles it when the store is used.
                ReserveAPNsCtrl.Add(apnToAdd);
            }

            // Loading runs after the reserve APN loop so that the ReserveAPNsCtrl loop in
            // UpdateFieldsFromModel reaches all five controls.
            UpdateFieldsFromModel(model);
        }

        /// <summary>
        /// Autosave target of the throttle. The module model is looked up again on each call, and
        /// nothing is saved while it is absent.
        /// </summary>
        private void NB02_CeGsmCtrl_SettingsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // sender and e are not used. Whichever property changed, the whole model is rebuilt
            // and saved.
            var model = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType)?.GsmModel;
            if (model is null)
                return;
            // Writes the current UI values and send flags into Settings.CurrentModuleModel before
            // the save.
            UpdateGSMModel();
            // TypeNameHandling.Auto adds a $type entry wherever the runtime type differs from the
            // declared one. Derived value types such as GsmValueFixed can then be restored as
            // themselves when the JSON is read back with the same setting.
            var serializeModel = JsonConvert.SerializeObject(model, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            });
            // Store key for this module's autosave. Whatever reads the saved model back has to use
            // the same key.
            Main.KeyValueStore.Save("usbNx02CeGsmCtrlModel", serializeModel);
        }

        /// <summary>
        /// Each control's PropertyChanged feeds the throttled autosave. Unsubscribe must remove
        /// exactly what is added here, so a parameter added in one list needs a matching line in
        /// the other.
        /// </summary>
        public void SetSaveEvents()
        {
            // Subscribing to this object's own PropertyChanged also makes changes to
            // ReserveApnCtrlSend, StatusesSend and the re-raised reserve APN edits trigger an
            // autosave. Calling this method twice adds every handler twice, and one Unsubscribe
            // then removes only one copy.
            PropertyChanged += _propertyChangedThrottleEventHandler;
            SimNumber.PropertyChanged += _propertyChangedThrottleEventHandler;
            CrcSms.PropertyChanged += _propertyChangedThrottleEventHandler;
            WorkingMode.PropertyChanged += _propertyChangedThrottleEventHandler;
            ApnSettingsGroup.PropertyChanged += _propertyChangedThrottleEventHandler;

            Ipv4SettingsGroup.PropertyChanged += _propertyChangedThrottleEventHandler;
            Ipv6SettingsGroup.PropertyChanged += _propertyChangedThrottleEventHandler;
            GroupResClientCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            UpdateServerHttpSettings.PropertyChanged += _propertyChangedThrottleEventHandler;
            AuthType.PropertyChanged += _propertyChangedThrottleEventHandler;
            ClearWhiteNumbersCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            ConfirmCommandsSmsCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            CrcToSmsCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            NetModeCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpTransport.PropertyChanged += _propertyChangedThrottleEventHandler;
            SimSwitchMode.PropertyChanged += _propertyChangedThrottleEventHandler;

            Imei.PropertyChanged += _propertyChangedThrottleEventHandler;
            Rssi.PropertyChanged += _propertyChangedThrottleEventHandler;
            Iccid.PropertyChanged += _propertyChangedThrottleEventHandler;
            Imsi.PropertyChanged += _propertyChangedThrottleEventHandler;
            NetType.PropertyChanged += _propertyChangedThrottleEventHandler;
            StSim.PropertyChanged += _propertyChangedThrottleEventHandler;
            StNet.PropertyChanged += _propertyChangedThrottleEventHandler;
            ModuleStatus.PropertyChanged += _propertyChangedThrottleEventHandler;
            NetInformation.PropertyChanged += _propertyChangedThrottleEventHandler;
            GsmDiagnostic.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer1.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer1.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer1.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress1.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer2.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer2.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer2.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress2.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer3.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer3.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer3.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress3.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer4.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer4.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer4.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress4.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer5.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer5.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer5.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress5.PropertyChanged += _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer6.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortRemoteServer6.PropertyChanged += _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer6.PropertyChanged += _propertyChangedThrottleEventHandler;
            DnsAddress6.PropertyChanged += _propertyChangedThrottleEventHandler;
            PortMax.PropertyChanged += _propertyChangedThrottleEventHandler;
            ApnNameCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            ApnUserCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            ApnPassCtrl.PropertyChanged += _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber1.PropertyChanged += _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber2.PropertyChanged += _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber3.PropertyChanged += _propertyChangedThrottleEventHandler;
            ForceTest.PropertyChanged += _propertyChangedThrottleEventHandler;
            ResetTime.PropertyChanged += _propertyChangedThrottleEventHandler;
            InternalPort.PropertyChanged += _propertyChangedThrottleEventHandler;
            PassForWCommands.PropertyChanged += _propertyChangedThrottleEventHandler;
            PassForRCommands.PropertyChanged += _propertyChangedThrottleEventHandler;
            UpdateServerSettings.PropertyChanged += _propertyChangedThrottleEventHandler;
            // Only items added after this subscription get PropChange. Items already in the
            // collection are not walked.
            ReserveAPNsCtrl.CollectionChanged += ReserveAPNs_CollectionChanged;
        }

        /// <summary>
        /// Keeps PropChange attached to the reserve APNs in the collection: attached on Add,
        /// detached on Remove and Reset.
        /// </summary>
        private void ReserveAPNs_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // NewItems is set for every Add, and when one event carries several items,
                    // each of them is attached.
                    foreach (ReserveApnCtrl newItem in e.NewItems!)
                        newItem.PropertyChanged += PropChange;
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // A Reset raised by ObservableCollection.Clear carries no OldItems, hence the
                    // null check.
                    if (e.OldItems != null)
                        foreach (ReserveApnCtrl oldItem in e.OldItems)
                            oldItem.PropertyChanged -= PropChange;
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                // Move keeps the same items in the collection, so their subscriptions stay as they
                // are.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        /// <summary>
        /// sender and e are ignored. Every reserve APN change becomes one notification named
        /// PropChange.
        /// </summary>
        private void PropChange(object? sender, PropertyChangedEventArgs e)
        {
            // Re-raises a reserve APN change as a change of this view model. SetSaveEvents
            // subscribes the throttled handler to this object's own PropertyChanged, so this is
            // the path by which reserve APN edits reach the autosave.
            OnPropertyChanged("PropChange");
        }

        /// <summary>
        /// Mirror of SetSaveEvents; the two lists have to stay identical.
        /// </summary>
        public void Unsubscribe()
        {
            // Removing a handler that was never added has no effect, so this can run even when the
            // store was unused and SetSaveEvents never ran.
            PropertyChanged -= _propertyChangedThrottleEventHandler;
            SimNumber.PropertyChanged -= _propertyChangedThrottleEventHandler;
            CrcSms.PropertyChanged -= _propertyChangedThrottleEventHandler;
            WorkingMode.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ApnSettingsGroup.PropertyChanged -= _propertyChangedThrottleEventHandler;

            Ipv4SettingsGroup.PropertyChanged -= _propertyChangedThrottleEventHandler;
            Ipv6SettingsGroup.PropertyChanged -= _propertyChangedThrottleEventHandler;
            GroupResClientCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            UpdateServerHttpSettings.PropertyChanged -= _propertyChangedThrottleEventHandler;
            AuthType.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ClearWhiteNumbersCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ConfirmCommandsSmsCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            CrcToSmsCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            NetModeCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpTransport.PropertyChanged -= _propertyChangedThrottleEventHandler;
            SimSwitchMode.PropertyChanged -= _propertyChangedThrottleEventHandler;

            Imei.PropertyChanged -= _propertyChangedThrottleEventHandler;
            Rssi.PropertyChanged -= _propertyChangedThrottleEventHandler;
            Iccid.PropertyChanged -= _propertyChangedThrottleEventHandler;
            Imsi.PropertyChanged -= _propertyChangedThrottleEventHandler;
            NetType.PropertyChanged -= _propertyChangedThrottleEventHandler;
            StSim.PropertyChanged -= _propertyChangedThrottleEventHandler;
            StNet.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ModuleStatus.PropertyChanged -= _propertyChangedThrottleEventHandler;
            NetInformation.PropertyChanged -= _propertyChangedThrottleEventHandler;
            GsmDiagnostic.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer1.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer1.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer1.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress1.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer2.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer2.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer2.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress2.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer3.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer3.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer3.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress3.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer4.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer4.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer4.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress4.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer5.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer5.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer5.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress5.PropertyChanged -= _propertyChangedThrottleEventHandler;
            IpAddressRemoteServer6.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortRemoteServer6.PropertyChanged -= _propertyChangedThrottleEventHandler;
            KeepAliveRemoteServer6.PropertyChanged -= _propertyChangedThrottleEventHandler;
            DnsAddress6.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PortMax.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ApnNameCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ApnUserCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ApnPassCtrl.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber1.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber2.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PermittedPhoneNumber3.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ForceTest.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ResetTime.PropertyChanged -= _propertyChangedThrottleEventHandler;
            InternalPort.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PassForWCommands.PropertyChanged -= _propertyChangedThrottleEventHandler;
            PassForRCommands.PropertyChanged -= _propertyChangedThrottleEventHandler;
            UpdateServerSettings.PropertyChanged -= _propertyChangedThrottleEventHandler;
            // Reserve APN items keep their PropChange subscription, but it only raises this
            // object's PropertyChanged, and the throttled handler was removed from that above, so
            // their edits no longer reach the save.
            ReserveAPNsCtrl.CollectionChanged -= ReserveAPNs_CollectionChanged;
        }

        /// <summary>
        /// Only runs Unsubscribe. After it, property changes no longer reach the throttle or the
        /// save.
        /// </summary>
        public void Dispose()
        {
           Unsubscribe();
        }
    }
}
