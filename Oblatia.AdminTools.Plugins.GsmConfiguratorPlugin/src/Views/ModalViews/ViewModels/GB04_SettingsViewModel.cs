/*
 * Edits the settings of the "GSM 2G + 4G" module. It loads the module's base GsmModel and its
 * firmware "2.20" additional model into observable parameter groups, validates them, and writes
 * the edited values and send flags back into every model version of the module. When the settings
 * store is in use, change events from the groups go to two throttles with a 300 ms interval. One
 * stores the base model in the key-value store and the other stores the 2.20 model, each after
 * calling UpdateGSMModel. Master switches such as Settings2_20Send spread one checkbox to the send
 * flags of a set of groups.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.InteropServices;
using static Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel.GsmModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class GB04_SettingsViewModel : ModulSettingsViewModel
    {
        #region Новые параметры

        /// <summary>
        /// Like the fields below, [ObservableProperty] makes the CommunityToolkit generator add a
        /// public property (CellModes here) that raises PropertyChanged on assignment, and the rest
        /// of the class works through those properties. SetSaveEvents subscribes to the group
        /// object itself, so assigning a new object through the property leaves the save
        /// subscriptions on the old one.
        /// </summary>
        [ObservableProperty]
        CellModes cellModes = new CellModes();

        [ObservableProperty]
        CellFrequencies cellFrequencies = new CellFrequencies();

        [ObservableProperty]
        WorkingMode_Gx04_2_20 _workingModeNew = new();

        [ObservableProperty]
        TimeSync _timeSync = new TimeSync();

        /// <summary>
        /// Header starts at 66 for the MQTT loader and at 70 for the HTTP loader below. In expert
        /// mode UpdateGSMModel flags that header from the loader's SelectedForSend.
        /// </summary>
        [ObservableProperty]
        Loader _mqttLoader = new Loader() { Header = 66, DisplayName = "Загрузчик MQTT" };

        [ObservableProperty]
        Loader _httpLoader = new Loader() { Header = 70, DisplayName = "Загрузчик HTTP" };
        [ObservableProperty]
        MQTTClient _mqttClient = new();

        [ObservableProperty]
        NarodMon _narodMon = new();

        [ObservableProperty]
        Geo _geo = new();

        [ObservableProperty]
        LastBreath _lastBreath = new();

        [ObservableProperty]
        AutoInform _autoInform = new();

        /// <summary>
        /// Rebuilt from the 2.20 model in UpdateFieldsFromModel. ReserveApnSend sets every item's
        /// send flag at once, and in expert mode each item is flagged under its own header.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<ReserveAPN> _reserveAPNs = [];

        [ObservableProperty]
        BackupConnection _backupConnection = new();

        /// <summary>
        /// Starts empty under header 0x3B, index 2, until the 2.20 model supplies a value. Validate
        /// passes Value to it explicitly, and in expert mode header 0x3B is flagged from IsToSend
        /// rather than SelectedForSend.
        /// </summary>
        [ObservableProperty]
        ModulParameter _phoneNumber = new ModulParameter()
        {
            Value = "",
            Header = 0x3B,
            Index = 2,
            Name = "Номер пользователя",
            Validation = DataValidators.ValidationPhoneNumberIntern
        };

        [ObservableProperty]
        SimParams _simSwitchingParams = new();

        [ObservableProperty]
        PermittedPhoneNumbers _permittedPhoneNumbers = new PermittedPhoneNumbers(84);

        [ObservableProperty]
        CellType _cellType = new CellType(69);

        [ObservableProperty]
        KeepAliveForSocketOne _keepAliveForSocketOne = new KeepAliveForSocketOne();

        [ObservableProperty]
        SettingsKeepAliveForSocketOne _settingsKeepAliveForSocketOne = new();

        [ObservableProperty]
        SendingCommunicationModuleStatus _sendingCommunicationModuleStatus = new();

        [ObservableProperty]
        IniativeInitializationModuleMeteringDevice _iniativeInitializationModuleMeteringDevice = new();

        /// <summary>
        /// Starts at 5 under header 0x47, index 1, until the 2.20 model supplies a value. It is the
        /// only group switched by Settings2_38Send, and in expert mode its header is flagged from
        /// IsToSend.
        /// </summary>
        [ObservableProperty]
        ModulParameter _checkingNetworkAbailability = new ModulParameter()
        {
           Value = 5, Header = 0x47, Index = 1
        };

        /// <summary>
        /// The only group switched by Settings2_44Send.
        /// </summary>
        [ObservableProperty]
        InitiativeMessageServer _initiativeMessageServer = new();
        #endregion
        #region свойства
        private bool settings2_20Send;
        /// <summary>
        /// The setter calls Toggle2_20Selection even when SetProperty finds the value unchanged, so
        /// assigning the same value again re-applies it to every group in that set. This view
        /// model's PropertyChanged is routed to _throttle, so with the store in use a toggle also
        /// leads to a save of the base model.
        /// </summary>
        public bool Settings2_20Send
        {
            get => settings2_20Send;
            set
            {
                SetProperty(ref settings2_20Send, value);
                Toggle2_20Selection(value);
            }
        }

        private bool settings2_32Send;
        /// <summary>
        /// Same pattern as Settings2_20Send for the four groups set in Toggle2_32Selection.
        /// </summary>
        public bool Settings2_32Send
        {
            get => settings2_32Send;
            set
            {
                SetProperty(ref settings2_32Send, value);
                Toggle2_32Selection(value);
            }
        }

        private bool settings2_38Send = false;
        /// <summary>
        /// Same pattern, switching only CheckingNetworkAbailability through Toggle2_38Selection.
        /// </summary>
        public bool Settings2_38Send
        {
            get => settings2_38Send;
            set
            {
                SetProperty(ref settings2_38Send, value);
                Toggle2_38Selection(value);
            }
        }

        private bool settings2_44Send;
        /// <summary>
        /// Same pattern, switching only InitiativeMessageServer through Toggle2_44Selection.
        /// </summary>
        public bool Settings2_44Send
        {
            get => settings2_44Send;
            set
            {
                SetProperty(ref settings2_44Send, value);
                Toggle2_44Selection(value);
            }
        }

        private bool reserveApnSend;
        /// <summary>
        /// Copies the flag to the reserve APNs present at the moment of the set; ToList takes a
        /// snapshot before ForEach runs. Items created later by UpdateFieldsFromModel are new
        /// objects and do not receive this value.
        /// </summary>
        public bool ReserveApnSend
        {
            get { return reserveApnSend; }
            set
            {
                SetProperty(ref reserveApnSend, value);
                ReserveAPNs.ToList().ForEach(x => x.SelectedForSend = value);
            }
        }


        #endregion

        #region Throttle

        /// <summary>
        /// Collects change events of the base-module groups; its callback stores the base model
        /// under usbGx04Model.
        /// </summary>
        private readonly Throttle<PropertyChangedEventArgs> _throttle;
        /// <summary>
        /// Collects change events of the groups loaded from the 2.20 model and of each reserve APN;
        /// its callback stores the 2.20 model under usbGx04_2_20_Model.
        /// </summary>
        private readonly Throttle<PropertyChangedEventArgs> _throttle2_20;
        /// <summary>
        /// The two handlers are kept in fields so Unsubscribe removes the same delegate instances
        /// that SetSaveEvents added. A new lambda on each side would never match, and -= would then
        /// remove nothing.
        /// </summary>
        private readonly PropertyChangedEventHandler _propertyChangedThrottleEventHandler;
        private readonly PropertyChangedEventHandler _propertyChangedThrottle_2_20_EventHandler;
        #endregion
        /// <summary>
        /// The throttles and handlers are built first because SetSaveEvents attaches them. Fields
        /// are loaded before subscribing, so values assigned during the load never reach a
        /// throttle. ModulType must be set before the lookup, because the configuration is matched
        /// on GsmModel.ModulName.
        /// </summary>
        public GB04_SettingsViewModel(SettingsViewModel settings) : base(settings)
        {
            _throttle = new Throttle<PropertyChangedEventArgs>(Gx04_SettingsViewModel_PropertyChanged, TimeSpan.FromMilliseconds(300));
            _throttle2_20 = new Throttle<PropertyChangedEventArgs>(Gx04_2_20_SettingsViewModel_PropertyChanged, TimeSpan.FromMilliseconds(300));
            _propertyChangedThrottleEventHandler = (sender, e) => _throttle.ProcessEvent(sender, e);
            _propertyChangedThrottle_2_20_EventHandler = (sender, e) => _throttle2_20.ProcessEvent(sender, e);
            ModulType = "GSM 2G + 4G";

            // Takes the first configuration whose base model carries this module name. Its
            // AdditionalVersionsModels hold per-firmware models, and UpdateFieldsFromModel reads
            // only the 2.20 one.
            var cfg = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType);
            GsmModel? gsmModel = cfg?.GsmModel;
            var addVersions = cfg!.AdditionalVersionsModels;
            if (gsmModel is not null)
            {
                UpdateFieldsFromModel(gsmModel,addVersions);
            }
            // Saving is wired only when the settings store is in use; otherwise no change made
            // here is written to the key-value store by this class.
            if (Settings.IsStoreUsed)
            {
                SetSaveEvents();
            }

        }
        /// <summary>
        /// Throttle callback for the base settings. It returns without saving when no configuration
        /// has this module name. UpdateGSMModel first copies every value and send flag into the
        /// base model and all additional versions, but only the base model found here is
        /// serialized. TypeNameHandling.Auto makes Json.NET write the runtime type wherever it
        /// differs from the declared type. The GsmValues entries are cast to subclasses elsewhere
        /// in this class, so their concrete types must survive the round trip.
        /// </summary>
        private void Gx04_SettingsViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            var cfg = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType);
            if (cfg?.GsmModel is null)
            {
                return;
            }
            GsmModel gsmModel = cfg.GsmModel;
            UpdateGSMModel();
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            };
            string jsonModel = JsonConvert.SerializeObject(gsmModel, settings);
            Main.KeyValueStore.Save("usbGx04Model", jsonModel);
        }
        /// <summary>
        /// Same flow for the 2.20 groups. It returns without saving when there are no additional
        /// models or none with FrimwareVersionFrom "2.20". Otherwise it writes all models through
        /// UpdateGSMModel and stores only the 2.20 model under its own key.
        /// </summary>
        private void Gx04_2_20_SettingsViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            var cfg = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.ModulName == ModulType);
            List<GsmModel>? addVersions = cfg?.AdditionalVersionsModels;
            if(addVersions is null || addVersions.Count() == 0)
            {
                return;
            }
            GsmModel? gsmModel = addVersions.FirstOrDefault(x=>x.FrimwareVersionFrom == "2.20");
            if (gsmModel is null)
            {
                return;
            }
            UpdateGSMModel();
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            };
            string jsonModel = JsonConvert.SerializeObject(gsmModel, settings);
            Main.KeyValueStore.Save("usbGx04_2_20_Model", jsonModel);
        }
        /// <summary>
        /// Base-module groups and this view model's own PropertyChanged feed _throttle, and the
        /// groups loaded from the 2.20 model feed _throttle2_20. Reserve APN items are unhooked
        /// before being hooked, so an item never holds two subscriptions. Every other source gets
        /// one more handler per call, so a second call without Unsubscribe in between would deliver
        /// each change twice to its throttle.
        /// </summary>
        public void SetSaveEvents()
        {
            PropertyChanged += _propertyChangedThrottleEventHandler;
            ApnSettings.PropertyChanged += _propertyChangedThrottleEventHandler;
            NetChannels.PropertyChanged += _propertyChangedThrottleEventHandler;
            Password.PropertyChanged += _propertyChangedThrottleEventHandler;
            ResetPeriod.PropertyChanged += _propertyChangedThrottleEventHandler;
            CellFrequencies.PropertyChanged += _propertyChangedThrottleEventHandler;
            CellModes.PropertyChanged += _propertyChangedThrottleEventHandler;

            WorkingModeNew.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            TimeSync.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            MqttLoader.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            HttpLoader.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            MqttClient.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            NarodMon.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            Geo.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            LastBreath.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            AutoInform.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            BackupConnection.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            PhoneNumber.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            SimSwitchingParams.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            PermittedPhoneNumbers.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            CellType.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler; 
            // CollectionChanged keeps items added or removed later in step with PropChange; the
            // loop below covers the items already present.
            ReserveAPNs.CollectionChanged += ReserveAPNs_CollectionChanged;
            foreach (var apn in ReserveAPNs)
            {
                apn.PropertyChanged -= PropChange;
                apn.PropertyChanged += PropChange;
            }

            KeepAliveForSocketOne.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            SettingsKeepAliveForSocketOne.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            SendingCommunicationModuleStatus.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            IniativeInitializationModuleMeteringDevice.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            CheckingNetworkAbailability.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
            InitiativeMessageServer.PropertyChanged += _propertyChangedThrottle_2_20_EventHandler;
        }
        /// <summary>
        /// Removes the shared handlers and the collection handler that SetSaveEvents added, and
        /// Dispose calls it. Removing a handler that was never added does nothing, so it can run
        /// even when the store is not in use and SetSaveEvents never ran.
        /// </summary>
        public void Unsubscribe()
        {
            PropertyChanged -= _propertyChangedThrottleEventHandler;
            ApnSettings.PropertyChanged -= _propertyChangedThrottleEventHandler;
            NetChannels.PropertyChanged -= _propertyChangedThrottleEventHandler;
            Password.PropertyChanged -= _propertyChangedThrottleEventHandler;
            ResetPeriod.PropertyChanged -= _propertyChangedThrottleEventHandler;
            CellFrequencies.PropertyChanged -= _propertyChangedThrottleEventHandler;
            CellModes.PropertyChanged -= _propertyChangedThrottleEventHandler;

            WorkingModeNew.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            TimeSync.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            MqttLoader.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            HttpLoader.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            MqttClient.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            NarodMon.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            Geo.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            LastBreath.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            AutoInform.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            BackupConnection.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            PhoneNumber.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            SimSwitchingParams.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            PermittedPhoneNumbers.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            CellType.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            ReserveAPNs.CollectionChanged -= ReserveAPNs_CollectionChanged;
            KeepAliveForSocketOne.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            SettingsKeepAliveForSocketOne.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            SendingCommunicationModuleStatus.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            IniativeInitializationModuleMeteringDevice.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            CheckingNetworkAbailability.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;
            InitiativeMessageServer.PropertyChanged -= _propertyChangedThrottle_2_20_EventHandler;

        }
        /// <summary>
        /// Keeps each reserve APN's own change events routed to the 2.20 autosave throttle. An Add
        /// hooks every new item and Remove unhooks the old items; a Reset carries no old items, so
        /// it unhooks nothing. Replace and Move fall
        /// through with no action, so a replaced item keeps no subscription.
        /// </summary>
        private void ReserveAPNs_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (ReserveAPN item in e.NewItems)
                    {
                        item.PropertyChanged += PropChange;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    foreach (ReserveAPN item in e.OldItems ?? Array.Empty<ReserveAPN>())
                    {
                        item.PropertyChanged -= PropChange;
                    }
                    break;
            }
        }
        /// <summary>
        /// A named method rather than a lambda, so SetSaveEvents, ReserveAPNs_CollectionChanged and
        /// UpdateFieldsFromModel can all remove the same delegate with -=. It sends item edits to
        /// the 2.20 throttle because reserve APNs are loaded from the 2.20 model.
        /// </summary>
        private void PropChange(object? sender, PropertyChangedEventArgs e)
        {
            _throttle2_20.ProcessEvent(sender, e);
        }
        /// <summary>
        /// Every check runs, because the list is filled before any result is inspected, and the
        /// first failure in list order is returned, with the base checks first.
        /// ValidationResult.Success is null, so the search picks the first non-null result. On
        /// failure the same error text goes to this view model's Status and to the shared status
        /// panel; on success both are cleared.
        /// </summary>
        public override ValidationResult Validate()
        {
            List<ValidationResult> validationResults = [base.Validate()];
            validationResults.Add(CellFrequencies.ValidateList());
            validationResults.Add(WorkingModeNew.Validate());
            validationResults.Add(TimeSync.Validate());
            validationResults.Add(MqttLoader.Validate());
            validationResults.Add(HttpLoader.Validate());
            validationResults.Add(MqttClient.Validate());
            validationResults.Add(NarodMon.Validate());
            validationResults.Add(Geo.Validate());
            validationResults.Add(LastBreath.Validate());
            validationResults.Add(AutoInform.Validate());
            validationResults.Add(BackupConnection.Validate());
            validationResults.Add(PhoneNumber.Validate(PhoneNumber.Value));
            validationResults.Add(CheckingNetworkAbailability.Validate(CheckingNetworkAbailability.Value));
            validationResults.Add(SimSwitchingParams.Validate());
            validationResults.Add(PermittedPhoneNumbers.Validate());
            validationResults.Add(CellType.Validate());
            validationResults.Add(SettingsKeepAliveForSocketOne.Validate());
            validationResults.Add(SendingCommunicationModuleStatus.Validate());
            validationResults.Add(InitiativeMessageServer.Validate());
            var result = validationResults.FirstOrDefault(x => x != ValidationResult.Success);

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
        /// <summary>
        /// The working-mode validation result is thrown away, so the call matters only for what
        /// NetChannels.ValidateWorkingMode does besides returning. The delegate is assigned in
        /// UpdateFieldsFromModel, and invoking it before then throws NullReferenceException despite
        /// the !. ApnSettings and Password are toggled with the flag they already hold, which
        /// reruns their ToggleSelection without changing the choice.
        /// </summary>
        public override void UpdateNonExpertSelection()
        {
            WorkingModeNew.SelectedWorkingMode.Validation!.Invoke(WorkingModeNew.SelectedWorkingMode.Value);
            ApnSettings.ToggleSelection(ApnSettings.SelectedForSend);
            Password.ToggleSelection(Password.SelectedForSend);
        }
        /// <summary>
        /// For example, when WorkingModeNew reports new parameters selected the result is 0x44, and
        /// otherwise it is 0x22, the header that UpdateFieldsFromModel gives
        /// NetChannels.WorkingMode.
        /// </summary>
        public override byte GetWorkingModeHeader()
        {
            return Convert.ToByte(WorkingModeNew.IsNewParamsSelected() ? 0x44 : 0x22);
        }
        /// <summary>
        /// Loads the base parameters first, then the working mode from header 0x22, and then, if
        /// present, the 2.20 additional model. A model with no 0x22 parameter returns early, so the
        /// 2.20 groups and reserve APNs are not loaded at all. When there are several additional
        /// models, only the first one for 2.20 is read.
        /// </summary>
        public override void UpdateFieldsFromModel(GsmModel model, IEnumerable<GsmModel>? additionalModels = null)
        {
            if (model is null) return;
            base.UpdateFieldsFromModel(model);

            CellFrequencies.UpdateFromGsmModel(model, CurrentLocale);
            CellModes.UpdateFromGsmModel(model, CurrentLocale);

            // The header and the validation delegate are set before the early return below, so
            // they hold even when the model lacks the 0x22 parameter.
            NetChannels.WorkingMode.Header = 0x22;
            WorkingModeNew.SelectedWorkingMode.Validation = NetChannels.ValidateWorkingMode;
            var param = model.GetParametrs().FirstOrDefault(x => x.Header == NetChannels.WorkingMode.Header);
            if (param is null) return;

            NetChannels.WorkingMode.DisplayName = param.Title[CurrentLocale];

            // The value with ShowIndex 1 carries both the current mode code and the list of
            // allowed codes. The cast to GsmValueUInt8 below throws InvalidCastException if this
            // fixed value is another subtype.
            var wrk = (param.GsmValues.FirstOrDefault(x => x.ShowIndex == 1)) as GsmValueFixed;
            if (wrk is not null)
            {
                var value = Convert.ToInt32(((GsmValueUInt8)wrk).Value);
                // Device codes map to keys as 0 to SMS, 1 to ClientDALNOVO, 2 to Server and 6 to
                // Client. Any other code gives an empty ComboBoxItem. GetWorkingMode must keep the
                // same mapping in reverse.
                NetChannels.WorkingMode.WorkingModes = [.. wrk.FixedValues.Select(
                    x =>
                    {
                        switch (Convert.ToInt32(x.Value))
                        {
                            case 0:
                                return new ComboBoxItem { Key = "SMS", Name = x.Name![CurrentLocale] };
                            case 1:
                                return new ComboBoxItem { Key = $"ClientDALNOVO", Name = x.Name![CurrentLocale] };
                            case 2:
                                return new ComboBoxItem { Key = $"Server", Name = x.Name![CurrentLocale] };
                            case 6:
                                return new ComboBoxItem { Key = $"Client", Name = x.Name![CurrentLocale] };
                            default:
                                return new ComboBoxItem();
                        }
                    })];
                // For example, a stored code 6 selects the key Client, while a code with no
                // mapping leaves the selection as an empty string.
                NetChannels.WorkingMode.SelectedWorkingMode.Value = value switch
                {
                    0 => "SMS",
                    1 => "ClientDALNOVO",
                    2 => "Server",
                    6 => "Client",
                    _ => "",
                };
                // The display name comes from the value's own localized ValueName, not from the
                // matching ComboBoxItem.
                NetChannels.WorkingMode.SelectedWorkingMode.Name = ((GsmValueUInt8)wrk).ValueName[CurrentLocale];
            }

            if (additionalModels is not null && additionalModels.Count() > 0)
            {
                // Only the model whose FrimwareVersionFrom is "2.20" feeds the groups below, and
                // each group reads its own parameters from it through UpdateFromModel.
                var addModel = additionalModels.FirstOrDefault(x => x.FrimwareVersionFrom == "2.20");

                if (addModel is not null)
                {
                    WorkingModeNew.UpdateFromModel(addModel, CurrentLocale);
                    TimeSync.UpdateFromModel(addModel, CurrentLocale);
                    MqttLoader.UpdateFromModel(addModel, CurrentLocale);
                    HttpLoader.UpdateFromModel(addModel, CurrentLocale);
                    MqttClient.UpdateFromModel(addModel, CurrentLocale);
                    NarodMon.UpdateFromModel(addModel, CurrentLocale);
                    Geo.UpdateFromModel(addModel, CurrentLocale);
                    LastBreath.UpdateFromModel(addModel, CurrentLocale);
                    AutoInform.UpdateFromModel(addModel, CurrentLocale);
                    BackupConnection.UpdateFromModel(addModel, CurrentLocale);

                    PhoneNumber.UpdateFromModel(addModel, CurrentLocale);
                    CheckingNetworkAbailability.UpdateFromModel(addModel, CurrentLocale);
                    SimSwitchingParams.UpdateFromModel(addModel, CurrentLocale);
                    PermittedPhoneNumbers.UpdateFromModel(addModel, CurrentLocale);
                    CellType.UpdateFromModel(addModel, CurrentLocale);
                    KeepAliveForSocketOne.UpdateFromModel(addModel, CurrentLocale);
                    SettingsKeepAliveForSocketOne.UpdateFromModel(addModel, CurrentLocale);
                    SendingCommunicationModuleStatus.UpdateFromModel(addModel, CurrentLocale);
                    IniativeInitializationModuleMeteringDevice.UpdateFromModel(addModel, CurrentLocale);
                    InitiativeMessageServer.UpdateFromModel(addModel, CurrentLocale);
                    // Range(0xB0, 5) yields the five headers 0xB0 through 0xB4. The first
                    // parameter group containing any of them is taken, and every parameter in that
                    // group becomes a reserve APN, not only those five headers. When no group
                    // matches, the method returns and the current reserve APNs stay as they were.
                    IEnumerable<byte> apnHeaders = Enumerable.Range(0xB0, 5).Select(x => Convert.ToByte(x));
                    var reservePartParam = addModel.GroupParameters.FirstOrDefault(x => x.GroupParam.Any(a => apnHeaders.Contains(a.Header)));
                    if (reservePartParam is null) return;

                    // The existing collection is cleared rather than replaced, so a subscribed
                    // ReserveAPNs_CollectionChanged stays attached and hooks the items added
                    // below. The old items are unhooked first.
                    foreach (var oldApn in ReserveAPNs)
                    {
                        oldApn.PropertyChanged -= PropChange;
                    }
                    ReserveAPNs.Clear();
                    foreach (var item in reservePartParam.GroupParam)
                    {
                        ReserveAPN? apnToAdd;
                        if (item is not null)
                        {
                            apnToAdd = new ReserveAPN();
                            // On a fresh ReserveAPN, SelectedAuthType.Index names which value of
                            // the parameter lists the auth types. When that value is not a
                            // GsmValueFixed, the APN keeps the AuthTypes its constructor gave it;
                            // the flag choices below follow the same rule.
                            var authMode = item.GsmValues.FirstOrDefault(x => x.ShowIndex == apnToAdd.SelectedAuthType!.Index) as GsmValueFixed;
                            if (authMode is not null)
                            {
                                // Convert.ToByte throws OverflowException for a stored code above
                                // 255, and the Name lookup assumes every fixed value has a name.
                                apnToAdd.AuthTypes = [.. authMode.FixedValues.Select(x => new ComboBoxItem { Key = Convert.ToByte(x.Value), Name = x.Name![CurrentLocale] }).ToList()];
                            }

                            var flag = item.GsmValues.FirstOrDefault(x => x.ShowIndex == apnToAdd.SelectedFlag!.Index) as GsmValueFixed;
                            if (flag is not null)
                            {
                                apnToAdd.Flags = [.. flag.FixedValues.Select(x => new ComboBoxItem { Key = Convert.ToByte(x.Value), Name = x.Name![CurrentLocale] }).ToList()];
                            }

                            // Header ties the item to its parameter, and UpdateGSMModel later
                            // flags that same header for sending in expert mode.
                            apnToAdd.Header = item.Header;
                            apnToAdd.ApnName = item.Title[CurrentLocale] ?? "";
                            ReserveAPNs.Add(apnToAdd);
                        }
                    }
                    // Values are filled only after every item is added. When SetSaveEvents has
                    // already run, the items are hooked by then, so any change events they raise
                    // here reach the 2.20 throttle.
                    foreach (var item in ReserveAPNs)
                    {
                        item.UpdateFromModel(addModel, CurrentLocale);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the editor state into the current base model and every additional version of the
        /// same module, so all versions hold the same values whichever one is later stored or sent.
        /// Values are written first and send flags after them. Expert mode takes each parameter's
        /// or group's own flag, while the non-expert branch flags only a small fixed set.
        /// </summary>
        public override void UpdateGSMModel()
        {
            Settings.ResetModelSelection();
            GsmModel mainModel = Settings.CurrentModuleModel;
            var modelList = new List<GsmModel> { mainModel };
            // Additional versions are found by matching ModulName on the configuration entry; when
            // none match, only the base model is written.
            var addModels = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == mainModel.ModulName)?.AdditionalVersionsModels;
            if(addModels is not null)
            modelList.AddRange(addModels);
            foreach (var model in modelList)
            {
                model.SetValue(Password.NewPassword.Header, Password.NewPassword.Index, Password.NewPassword.Value);
                WorkingModeNew.SetGsmModel(model);
                model.UpdateModel(NetChannels.IpAddressOrDomain);
                model.UpdateModel(NetChannels.ConnectionRetryTime);
                model.UpdateModel(NetChannels.Port);
                model.UpdateModel(ResetPeriod);
                model.UpdateModel(ApnSettings.Login);
                model.UpdateModel(ApnSettings.Password);
                model.UpdateModel(ApnSettings.AccessPoint);
                model.UpdateModel(ApnSettings.SelectedAuthType);
                CellModes.SetGsmModel(model);
                CellFrequencies.SetGsmModel(model);

                // TimeSync's enable flag is the only value here written through
                // UpdateModelEnableFlag.
                model.UpdateModelEnableFlag(TimeSync.IsSyncEnabled);
                model.UpdateModel(TimeSync.SelectedTimezone);
                model.UpdateModel(TimeSync.UpdatePeriodMinutes);
                model.UpdateModel(TimeSync.NtpServerAddress);
                model.UpdateModel(PhoneNumber);
                model.UpdateModel(CheckingNetworkAbailability);
                MqttLoader.SetGsmModel(model);
                HttpLoader.SetGsmModel(model);
                MqttClient.SetGsmModel(model);
                NarodMon.SetGsmModel(model);
                Geo.SetGsmModel(model);
                LastBreath.SetGsmModel(model);
                InitiativeMessageServer.SetGsmModel(model);

                KeepAliveForSocketOne.SetGsmModel(model);
                SettingsKeepAliveForSocketOne.SetGsmModel(model);
                SendingCommunicationModuleStatus.SetGsmModel(model);
                IniativeInitializationModuleMeteringDevice.SetGsmModel(model);
                AutoInform.SetGsmModel(model);

                foreach (var param in ReserveAPNs)
                {
                    param.SetGsmModel(model);
                }
                CellType.SetGsmModel(model);
                BackupConnection.SetGsmModel(model);
                SimSwitchingParams.SetGsmModel(model);
                WorkingModeNew.SetGsmModel(model);
                PermittedPhoneNumbers.SetGsmModel(model);
                //SetSendHeaders
                model.SetSendHeader(0x22, NetChannels.WorkingMode.SelectedWorkingMode.IsToSend);
                model.SetSendHeader(Password.NewPassword.Header, Password.SelectedForSend);

                if (IsExpertMode)
                {
                    //Headers
                    model.SetSendHeader(NetChannels.IpAddressOrDomain);
                    model.SetSendHeader(NetChannels.Port);
                    model.SetSendHeader(NetChannels.ConnectionRetryTime);
                    model.SetSendHeader(ResetPeriod);
                    model.SetSendHeader(ApnSettings.Login);
                    model.SetSendHeader(ApnSettings.Password);
                    model.SetSendHeader(ApnSettings.AccessPoint);
                    model.SetSendHeader(ApnSettings.SelectedAuthType);

                    // The header passed here is the selected cell mode itself cast to a byte, so
                    // the chosen mode decides which header gets the send flag.
                    model.SetSendHeader((byte)CellModes.SelectedCellMode, CellModes.SelectedForSend);
                    model.SetSendHeader(CellFrequencies.Header, CellFrequencies.SelectedForSend);
                    model.SetSendHeader(BackupConnection.WorkingMode.SelectedWorkingMode);
                    model.SetSendHeader(BackupConnection.Settings1.Address);
                    model.SetSendHeader(BackupConnection.Settings2.Address);
                    model.SetSendHeader(WorkingModeNew.IsSendHello);
                    model.SetSendHeader(TimeSync.IsSyncEnabled.Header, TimeSync.SelectedForSend);
                    model.SetSendHeader(MqttLoader.Header, MqttLoader.SelectedForSend);
                    model.SetSendHeader(HttpLoader.Header, HttpLoader.SelectedForSend);
                    model.SetSendHeader(MqttClient.Header, MqttClient.SelectedForSend);
                    model.SetSendHeader(NarodMon.Header, NarodMon.SelectedForSend);
                    model.SetSendHeader(Geo.Header, Geo.SelectedForSend);
                    model.SetSendHeader(LastBreath.Header, LastBreath.SelectedForSend);
                    model.SetSendHeader(AutoInform.Header, AutoInform.SelectedForSend);
                    model.SetSendHeader(PhoneNumber.Header, PhoneNumber.IsToSend);
                    model.SetSendHeader(CheckingNetworkAbailability.Header, CheckingNetworkAbailability.IsToSend);
                    // Each reserve APN is flagged under its own header, so APNs can be sent one by
                    // one, while ReserveApnSend switches them all at once.
                    foreach (var param in ReserveAPNs)
                    {
                        model.SetSendHeader(param.Header, param.SelectedForSend);
                    }
                    model.SetSendHeader(SimSwitchingParams.SelectedMode.Header, SimSwitchingParams.SelectedForSend);
                    model.SetSendHeader(CellType.CellFrequenciesObject.Header, CellType.SelectedForSend);
                    model.SetSendHeader(PermittedPhoneNumbers.Header, PermittedPhoneNumbers.SelectedForSend);

                    model.SetSendHeader(KeepAliveForSocketOne.Header, KeepAliveForSocketOne.SelectedForSend);
                    model.SetSendHeader(SettingsKeepAliveForSocketOne.Header, SettingsKeepAliveForSocketOne.SelectedForSend);
                    model.SetSendHeader(SendingCommunicationModuleStatus.Header, SendingCommunicationModuleStatus.SelectedForSend);
                    model.SetSendHeader(IniativeInitializationModuleMeteringDevice.Header, IniativeInitializationModuleMeteringDevice.SelectedForSend);
                    model.SetSendHeader(InitiativeMessageServer.Header, InitiativeMessageServer.SelectedForSend);
                }
                else
                {
                    // In non-expert mode the four APN fields all follow
                    // ApnSettings.SelectedForSend. No send flag is set here for ResetPeriod, the
                    // cell groups, the reserve APNs or the 2.20 groups.
                    model.SetSendHeader(NetChannels.IpAddressOrDomain.Header, NetChannels.IpAddressOrDomain.IsToSend);
                    model.SetSendHeader(NetChannels.Port.Header, NetChannels.Port.IsToSend);
                    model.SetSendHeader(NetChannels.ConnectionRetryTime.Header, NetChannels.ConnectionRetryTime.IsToSend);
                    model.SetSendHeader(ApnSettings.Login.Header, ApnSettings.SelectedForSend);
                    model.SetSendHeader(ApnSettings.Password.Header, ApnSettings.SelectedForSend);
                    model.SetSendHeader(ApnSettings.AccessPoint.Header, ApnSettings.SelectedForSend);
                    model.SetSendHeader(ApnSettings.SelectedAuthType.Header, ApnSettings.SelectedForSend);
                    model.SetSendHeader(WorkingModeNew.IsSendHello);
                }
            }
        }
        /// <summary>
        /// Adds the two cell groups this module defines to the base toggle; the groups loaded from
        /// the 2.20 model have their own master switches.
        /// </summary>
        public override void ToggleGeneralSelection(bool value)
        {
            base.ToggleGeneralSelection(value);
            CellFrequencies.SelectedForSend = value;
            CellModes.SelectedForSend = value;
        }

        /// <summary>
        /// Called from the Settings2_20Send setter and virtual, so a derived view model can change
        /// the set of groups. PhoneNumber is switched through IsToSend, where the other groups use
        /// SelectedForSend.
        /// </summary>
        public virtual void Toggle2_20Selection(bool value)
        {
            TimeSync.SelectedForSend = value;
            MqttLoader.SelectedForSend = value;
            HttpLoader.SelectedForSend = value;
            MqttClient.SelectedForSend = value;
            NarodMon.SelectedForSend = value;
            Geo.SelectedForSend = value;
            LastBreath.SelectedForSend = value;
            AutoInform.SelectedForSend = value;
            PhoneNumber.IsToSend = value;
            PermittedPhoneNumbers.SelectedForSend = value;
            CellType.SelectedForSend = value;
        }
        /// <summary>
        /// Called from the Settings2_32Send setter; it switches the socket keep-alive,
        /// status-sending and initiative-initialization groups together.
        /// </summary>
        public virtual void Toggle2_32Selection(bool value)
        {
            KeepAliveForSocketOne.SelectedForSend = value;
            SettingsKeepAliveForSocketOne.SelectedForSend = value;
            SendingCommunicationModuleStatus.SelectedForSend = value;
            IniativeInitializationModuleMeteringDevice.SelectedForSend = value;
        }
        /// <summary>
        /// Called from the Settings2_38Send setter and, like PhoneNumber, uses IsToSend.
        /// </summary>
        public virtual void Toggle2_38Selection(bool value)
        {
            CheckingNetworkAbailability.IsToSend = value;
        }
        /// <summary>
        /// Called from the Settings2_44Send setter.
        /// </summary>
        public virtual void Toggle2_44Selection(bool value)
        {
            InitiativeMessageServer.SelectedForSend = value;
        }
        /// <summary>
        /// Only removes the event subscriptions made by SetSaveEvents.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
        }
        /// <summary>
        /// Reverse of the mapping in UpdateFieldsFromModel: Client gives 6, Server gives 2 and
        /// ClientDALNOVO gives 1. SMS, an unknown key, and a null or non-string Value all give 0,
        /// because as string yields null and null matches only the discard pattern.
        /// </summary>
        private byte GetWorkingMode()
        {
            var temp = (NetChannels.WorkingMode.SelectedWorkingMode.Value as string)! switch
            {
                "ClientDALNOVO" => 1,
                "Server" => 2,
                "Client" => 6,
                "SMS" => 0,
                _ => 0,
            };
            return Convert.ToByte(temp);
        }
    }
}
