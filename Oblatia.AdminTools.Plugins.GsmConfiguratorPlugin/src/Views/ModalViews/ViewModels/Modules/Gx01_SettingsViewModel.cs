/*
 * Edits GX-01 module settings through child groups for the network channel, two TCP channels,
 * pre-7.0 general settings, time sync and whitelists. It fills them from the module's GsmModel and
 * writes edits back as parameter values and send flags. When the key-value store is in use, every
 * change from the view model or its groups passes through a 300 ms throttle, whose handler
 * rebuilds the model and saves it as JSON. Validation gathers each group's result and mirrors the
 * first error into the status panel.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules
{
    /// <summary>
    /// New model for parameter changes EG-GX-01
    /// </summary>
    internal partial class Gx01_SettingsViewModel : ModulSettingsViewModel
    {
        [ObservableProperty]
        private NetChannelsSettingsGx01 netChannels;
        [ObservableProperty]
        private TCP_1_Settings _tcp1;
        [ObservableProperty]
        private TCP_2_Settings _tcp2;
        [ObservableProperty]
        private Gx01Before_7_0GeneralSettings _before_7_0_Settings = new();
        [ObservableProperty]
        private TimeSync _timeSync = new();
        [ObservableProperty]
        private Gx01WhitelistSettingsGroup _whiteLists = new();

        public Gx01_SettingsViewModel(SettingsViewModel settings) : base(settings)
        {
            // Events are handed to this throttle with a 300 ms interval, and its callback performs
            // the save.
            var throttle = System.TimeSpan.FromMilliseconds(300);
            _throttle = new Throttle<System.ComponentModel.PropertyChangedEventArgs>(Gx01_SettingsViewModel_PropertyChanged, throttle);

            NetChannels = new();
            // Tcp1 is given the NetChannels instance, so NetChannels must be assigned first.
            Tcp1 = new(NetChannels);
            Tcp2 = new();
            // ModulType must be set before the lookup below, because that lookup matches models by
            // ModulName.
            ModulType = "GSM 2G";

            var startModel = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType);
            var model = startModel?.GsmModel;
            var addModels = startModel?.AdditionalVersionsModels;
            if (model != null)
            {
                UpdateFieldsFromModel(model, addModels);
            }

            // Subscribing only after the fields are filled means values set while loading do not
            // trigger a save. Each call to SetSaveEvents adds another set of handlers.
            if (Settings.IsStoreUsed)
            {
                SetSaveEvents();
            }
        }

        private readonly Throttle<PropertyChangedEventArgs> _throttle;
        private void Gx01_SettingsViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The save stops when no model exists for ModulType. Otherwise UpdateGSMModel first
            // copies the current UI state into Settings.CurrentModuleModel, and then the found
            // model is serialized.
            var model = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType)?.GsmModel;
            if (model == null)
                return;

            UpdateGSMModel();
            // TypeNameHandling.All embeds type names in the JSON so the stored model can be
            // deserialized back into its concrete types.
            var _str = JsonConvert.SerializeObject(model, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All
            });
            Main.KeyValueStore.Save("usbGx01Model", _str);
        }

        public void SetSaveEvents()
        {
            // The view model's own property changes and those of each child group all feed the
            // same throttle, so a single save path serves them all.
            PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            ApnSettings.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            NetChannels.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            Password.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            ResetPeriod.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            TimeSync.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            Tcp1.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            Tcp2.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            Before_7_0_Settings.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
            WhiteLists.PropertyChanged += (sender, e) =>
            {
                _throttle.ProcessEvent(sender, e);
            };
        }

        public override void ToggleGeneralSelection(bool value)
        {
            ApnSettings.SelectedForSend = value;
            Password.SelectedForSend = value;
            // ResetPeriod exposes its flag as IsToSend rather than SelectedForSend. NetChannels
            // and the TCP, pre-7.0 and whitelist groups are not touched here.
            ResetPeriod.IsToSend = value;
            TimeSync.SelectedForSend = value;
        }

        public override void UpdateFieldsFromModel(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel.GsmModel model, IEnumerable<Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel.GsmModel>? additionalModels = null)
        {
            if (model == null)
                return;

            // The base receives null instead of additionalModels, and every group reads its values
            // using CurrentLocale.
            base.UpdateFieldsFromModel(model, null);

            NetChannels.UpdateFromModel(model, CurrentLocale);
            Tcp1.UpdateFromModel(model, CurrentLocale);
            Tcp2.UpdateFromModel(model, CurrentLocale);
            TimeSync.UpdateFromModel(model, CurrentLocale);
            Before_7_0_Settings.UpdateFromModel(model, CurrentLocale);
            WhiteLists.UpdateFromModel(model, CurrentLocale);
        }

        public override void UpdateGSMModel()
        {
            // The selection is reset before any send flag below is written.
            Settings.ResetModelSelection();
            var model = Settings.CurrentModuleModel;
            
            // Values are written for every group in both modes; IsExpertMode only decides which
            // headers are flagged for sending.
            model.SetValue(Password.NewPassword.Header, Password.NewPassword.Index, Password.NewPassword.Value);

            NetChannels.WorkingMode.SetGsmModel(model);
            {
                model.UpdateModel(NetChannels.IpAddressOrDomain);
                model.UpdateModel(NetChannels.ConnectionRetryTime);
                model.UpdateModel(NetChannels.Port);
            }
            model.UpdateModel(ResetPeriod);
            {
                model.UpdateModel(ApnSettings.Login);
                model.UpdateModel(ApnSettings.Password);
                model.UpdateModel(ApnSettings.AccessPoint);
                model.UpdateModel(ApnSettings.SelectedAuthType);
            }
            Tcp1.SetGsmModel(model);
            Tcp2.SetGsmModel(model);
            Before_7_0_Settings.SetGsmModel(model);
            WhiteLists.SetGsmModel(model);
            TimeSync.SetGsmModel(model);

            
            // The working mode and password send flags are set in both modes.
            model.SetSendHeader(NetChannels.WorkingMode.Header, NetChannels.WorkingMode.SelectedWorkingMode.IsToSend);
            model.SetSendHeader(Password.NewPassword.Header, Password.SelectedForSend);

            // In expert mode each parameter carries its own send flag and TimeSync's flag is set
            // on header 43 directly. The child groups also apply their own selections, and the
            // return skips the group-level block below.
            if (IsExpertMode)
            {
                model.SetSendHeader(NetChannels.IpAddressOrDomain);
                model.SetSendHeader(NetChannels.Port);
                model.SetSendHeader(NetChannels.ConnectionRetryTime);
                model.SetSendHeader(ResetPeriod);
                model.SetSendHeader(ApnSettings.Login);
                model.SetSendHeader(ApnSettings.Password);
                model.SetSendHeader(ApnSettings.AccessPoint);
                model.SetSendHeader(ApnSettings.SelectedAuthType);
                model.SetSendHeader((byte)43, TimeSync.SelectedForSend);
                Tcp1.SetGsmModelSelection(model);
                Tcp2.SetGsmModelSelection(model);
                Before_7_0_Settings.SetGsmModelSelection(model);
                WhiteLists.SetGsmModelSelection(model);
                return;
            }

            // Outside expert mode one group-level flag applies to every header of its group. For
            // example, ApnSettings.SelectedForSend set to true marks login, password, access point
            // and auth type together. The TCP, pre-7.0, whitelist and time sync flags are not set
            // on this path.
            model.SetSendHeader(NetChannels.IpAddressOrDomain.Header, NetChannels.SelectedForSend);
            model.SetSendHeader(NetChannels.Port.Header, NetChannels.SelectedForSend);
            model.SetSendHeader(NetChannels.ConnectionRetryTime.Header, NetChannels.SelectedForSend);
            model.SetSendHeader(ApnSettings.Login.Header, ApnSettings.SelectedForSend);
            model.SetSendHeader(ApnSettings.Password.Header, ApnSettings.SelectedForSend);
            model.SetSendHeader(ApnSettings.AccessPoint.Header, ApnSettings.SelectedForSend);
            model.SetSendHeader(ApnSettings.SelectedAuthType.Header, ApnSettings.SelectedForSend);
        }

        public override ValidationResult Validate()
        {
            // The list order decides which error is reported: the base result comes first, then
            // NetChannels, and so on down to TimeSync.
            List<ValidationResult> errors = [
                base.Validate(),
                NetChannels.Validate(),
                Tcp1.Validate(),
                Tcp2.Validate(),
                Before_7_0_Settings.Validate(),
                WhiteLists.Validate(),
                TimeSync.Validate()
            ];
            // ValidationResult.Success is null, so any non-null entry counts as an error. The
            // status text and the status panel are then set to that error or cleared.
            ValidationResult? result = errors.FirstOrDefault(x => x != ValidationResult.Success);
            if (result != null)
            {
                Status = Resources.Lang_ValidateContainError;
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_ValidateContainError);
                return result;
            }
            else
            {
                Status = "";
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, "");
                return ValidationResult.Success;
            }
        }
    }
}
