using System.Collections.ObjectModel;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// Reads the state of the subscribers' modules by SMS: each command of the current module model
    /// is offered; the replies are parsed and shown per module.
    /// </summary>
    public partial class StateReadingViewModel : ObservableObject
    {
        private readonly ParseStatusResponse _parser = new();

        [ObservableProperty] private SettingsViewModel settings;
        [ObservableProperty] private ModulSettingsViewModel ctrlModel;
        [ObservableProperty] private ObservableCollection<StateReadingCommand> stateCommands = [];
        [ObservableProperty] private ObservableCollection<ModulState> modulStates = [];

        public StateReadingViewModel(SettingsViewModel settings, ModulSettingsViewModel ctrlModel)
        {
            this.settings = settings;
            this.ctrlModel = ctrlModel;
            // The command list follows the chosen module.
            settings.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(SettingsViewModel.CurrentModuleModel))
                    UpdateCommands();
            };
            UpdateCommands();
        }

        private void UpdateCommands()
        {
            // Only ru-RU is used as is; every other culture reads the en-GB names. A command with
            // no name falls back to its symbol.
            var locale = Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB";
            StateCommands = new((Settings.CurrentModuleModel?.Commands ?? []).Select(x => new StateReadingCommand
            {
                StateReading = this,
                Value = x.CommandHeader,
                DisplayName = x.CommandName.TryGetValue(locale, out var name) ? name : x.CommandSymbol
            }));
        }

        /// <summary>Sends the command to every subscriber and shows each module's parsed reply.</summary>
        public void GetStatus(byte command)
        {
            var model = Settings.CurrentModuleModel;
            var text = model?.GetCommandText(Settings.Password, command);
            // Nothing is sent when there is no model or the model builds no text for this command.
            if (text == null)
                return;
            if (Settings.Subscribers.Subscribers.Count == 0)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lng_ExchangeErrorSubEmpty);
                return;
            }
            var waitingTime = Settings.Subscribers.WaitingTime;
            // A waiting time of 0 gives WaitIntervalSec 60 with the unit in milliseconds, so the
            // wait is 60 ms rather than 60 s.
            var parameters = new GsmUsbModemSettings
            {
                BaudRate = Settings.BaudRate,
                ComPort = Settings.ComPort,
                Storage = "SM",
                WaitIntervalSec = waitingTime == 0 ? 60 : waitingTime,
                WaitIntervalType = waitingTime == 0 ? WaitIntervalType.IsMilisecunds : WaitIntervalType.IsSecunds,
            };
            Settings.InProgress = true;
            Settings.Cts = new CancellationTokenSource();
            Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, Resources.Lng_ExchangeSubs);
            // The subscribers and versions are copied before the task starts, so later edits of
            // the list do not reach this run.
            var subscribers = Settings.Subscribers.Subscribers.ToList();
            var versions = new[] { model }.Concat(Settings.SelectedModule?.AdditionalVersionsModels ?? []).ToList();
            bool settingsRead = false;
            Task.Run(() =>
            {
                var exchange = new GsmUsbModemMain(parameters, Settings.Logger);
                exchange.OnOnceSendMessage += (phoneNumber, responce, platform) =>
                {
                    // A reply starting with "01" is taken as the module's settings. It is written
                    // into every version model and is not parsed as a state.
                    if (responce.StartsWith("01"))
                    {
                        versions.ForEach(x => TextCreator.SetTextFromSms(x, responce));
                        settingsRead = true;
                        return MessagingResult.Success();
                    }
                    var result = _parser.ParseResponce(responce, phoneNumber);
                    var state = _parser.StatusDiscCollection.FirstOrDefault(x => x.PhoneNumber == phoneNumber);
                    // ModulStates is bound to the view, so it is changed only on the UI thread.
                    if (state != null)
                        Dispatcher.UIThread.Post(() => Show(state, model.ModulName));
                    return result;
                };
                var open = exchange.Open();
                foreach (var subscriber in subscribers)
                {
                    // When the port did not open, every subscriber is marked ERROR with the open
                    // message and nothing is sent.
                    if (open.Result != Results.Success)
                    {
                        subscriber.Status = "ERROR";
                        subscriber.Error = open.Message;
                        continue;
                    }
                    subscriber.Status = "IN_PROGRESS";
                    var res = exchange.Send([text], model.Platforms.FirstOrDefault(), Settings.Cts.Token, subscriber.PhoneNumber);
                    subscriber.Status = res.Result == Results.Success ? "OK" : "ERROR";
                    subscriber.Error = res.Result == Results.Success ? "" : res.Message;
                    // A user stop ends the run; any other failure moves on to the next subscriber.
                    if (res.Result == Results.UserStop)
                        break;
                }
                exchange.Close();
                Settings.InProgress = false;
                if (settingsRead) // the module's settings reply: its page is filled again as when the module is chosen
                    Dispatcher.UIThread.Post(() => { Settings.CurrentModuleModel = null; Settings.CurrentModuleModel = model; });
                Settings.Status.SetStatus(open.Result == Results.Success ? StatusPanelViewModel.Statuses.INFO : StatusPanelViewModel.Statuses.ERROR,
                    open.Result == Results.Success ? Resources.Lng_ExchangeEnd : open.Message);
            });
        }

        private void Show(StatusDiscConteiner state, string modulType)
        {
            var item = ModulStates.FirstOrDefault(x => x.PhoneNumber == state.PhoneNumber);
            if (item == null)
            {
                item = new ModulState { ModulType = modulType };
                ModulStates.Add(item);
            }
            item.Update(state);
        }

        [RelayCommand]
        public void Cancel() => Settings.Cts.Cancel();

        [RelayCommand]
        public void Clear()
        {
            _parser.Clear();
            ModulStates.Clear();
        }
    }
}
