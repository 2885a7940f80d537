/*
 * View model for a modem module's settings form. It validates the settings groups and turns the
 * current module model into SMS texts. It then shows those texts in a preview, stores them on a
 * SIM, reads them back from a SIM, or sends them to every subscriber through a serial GSM modem.
 * Most commands run in the same order: Validate, then UpdateGSMModel to copy form values into
 * Settings.CurrentModuleModel, then TextCreator builds one SMS list for that model and one for
 * each additional firmware-version model found in Settings.ModuleModels by module name. Shared
 * state lives in the injected SettingsViewModel: the status panel, port settings, password,
 * subscribers, progress flag and cancellation source. The virtual members let a subclass supply
 * its own model update, field refresh, selection and validation logic.
 */
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class ModulSettingsViewModel : ObservableObject
    {
        #region Const

        /// <summary>
        /// OpenSMSTextModal and SendSms reject a primary SMS list with more entries than this.
        /// </summary>
        public const int MAX_NUMBERS_SMS = 9;
        /// <summary>
        /// Maximum length of one SMS passed to TextCreator for every protocol other than
        /// "ceGSMctrl".
        /// </summary>
        public const int MAX_SMS_LENGTH_BASE = 240;
        /// <summary>
        /// Maximum SMS length used when the model's ProtocolName is "ceGSMctrl".
        /// </summary>
        public const int MAX_SMS_LENGTH_CTRL = 140;

        #endregion

        #region Observable Fields
        /// <summary>
        /// Culture passed to each settings group's UpdateFromModel. Russian is kept as is and every
        /// other culture becomes "en-GB". The value is read once, when the instance is created.
        /// </summary>
        public string CurrentLocale { get; set; } = Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB";

        /// <summary>
        /// Drives the validation error modal. It is set when Validate fails before a command and
        /// cleared by CloseErrorModal.
        /// </summary>
        [ObservableProperty]
        private bool isErrorVisible = false;

        /// <summary>
        /// Rows of the primary SMS list shown in the preview, numbered from 1.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<SmsItem> smsStringList;

        /// <summary>
        /// One entry per firmware version. The first entry holds the current model's texts and is
        /// flagged IsFirstList. The others come from the additional version models.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<SmsList> smsPerFirmware;

        /// <summary>
        /// Receives the validation error text when Validate finds a failing group.
        /// </summary>
        [ObservableProperty]
        private string status = "";

        /// <summary>
        /// Visibility of the SMS preview modal. OpenSMSTextModal sets it only after every list has
        /// been built.
        /// </summary>
        [ObservableProperty]
        private bool smsModalVisible;

        /// <summary>
        /// Shared application state: status panel, modem port settings, password, subscribers,
        /// module models and the progress flag.
        /// </summary>
        [ObservableProperty]
        private SettingsViewModel settings;

        [ObservableProperty]
        private string modulType;

        /// <summary>
        /// The setter stores the flag through SetProperty. Whenever the new value is false, it
        /// calls UpdateNonExpertSelection to reapply the selection rules of the simple view.
        /// </summary>
        public bool IsExpertMode { get => isExpertMode; set { SetProperty(ref isExpertMode, value); if (!value) UpdateNonExpertSelection(); } }
        [ObservableProperty]
        protected NetChannelsSettings netChannels = new NetChannelsSettings();
        [ObservableProperty]
        private ApnSettings apnSettings = new ApnSettings();
        [ObservableProperty]
        private PasswordSettings password = new PasswordSettings();
        /// <summary>
        /// Reset period parameter. Its validator passes the bounds 1 and 24 to
        /// DataValidators.ValidationInt.
        /// </summary>
        [ObservableProperty]
        private ModulParameter resetPeriod = new ModulParameter() { Value = 0, Header = 46, Index = 1, Name = "Период переинициализации (сброса)", Validation = (o) => DataValidators.ValidationInt(o, 1, 24) };



        /// <summary>
        /// The constructor points this at the same instance, so bindings that go through ExpertMode
        /// reach this view model's own members.
        /// </summary>
        [ObservableProperty]
        private ModulSettingsViewModel expertMode;
        private bool isExpertMode;
        private bool generalSettingsSend;

        #endregion

        /// <summary>
        /// Assigns the Settings backing field directly, so no change notification is raised at
        /// construction.
        /// </summary>
        public ModulSettingsViewModel(SettingsViewModel settings)
        {
            this.settings = settings;
            ExpertMode = this;
        }

        /// <summary>
        /// The setter stores the value and then always calls ToggleGeneralSelection with it, even
        /// when the value is unchanged. This copies one send flag onto every general parameter.
        /// </summary>
        public bool GeneralSettingsSend { get => generalSettingsSend; set { SetProperty(ref generalSettingsSend, value); ToggleGeneralSelection(value); } }

        #region Commands

        /// <summary>
        /// CanExecute for the commands that take isRead. It returns true for any argument, so those
        /// commands are always enabled.
        /// </summary>
        private bool CanCommand(object isRead)
        {
            return true;
        }

        /// <summary>
        /// Builds the preview lists. isRead is expected to be a boxed bool: true builds the
        /// read-request texts and false the write texts. A null argument does nothing, and any
        /// failure is swallowed by the outer catch, which leaves the modal closed.
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanCommand))]
        public void OpenSMSTextModal(object isRead)
        {
            if (isRead == null)
                return;
            try
            {
                // A failed validation shows the error modal and stops before the model is changed.
                var validateRes = Validate();
                if (validateRes != ValidationResult.Success)
                {
                    IsErrorVisible = true;
                    return;
                }

                // Copies the form values into the model first, so the generated texts match what
                // is on screen.
                UpdateGSMModel();
                var smsList = new List<string>();

                var model = Settings.CurrentModuleModel;
                // For example, ProtocolName "ceGSMctrl" gives 140 characters per SMS and any other
                // protocol gives 240.
                var maxSmsLength = model.ProtocolName == "ceGSMctrl" ? MAX_SMS_LENGTH_CTRL : MAX_SMS_LENGTH_BASE;
                // Reset before generation, so an error leaves an empty collection instead of the
                // lists from an earlier preview.
                SmsPerFirmware = new ObservableCollection<SmsList>();

                try
                {
                    smsList = (bool)isRead ? TextCreator.GetSmsToReadList(model, Settings.Password, maxSmsLength, false) : TextCreator.GetSmsList(model, Settings.Password, maxSmsLength, false, 1);
                    // For example, 11 texts against the limit of 9 produce an error message
                    // formatted with 11 and 9.
                    if (smsList.Count > MAX_NUMBERS_SMS)
                    {
                        throw new Exception(string.Format(Resources.Err_Max_Limit_Sms, smsList.Count, MAX_NUMBERS_SMS.ToString()));
                    }

                }
                catch (Exception e)
                {
                    // The error is shown on the status panel and then rethrown, so the outer catch
                    // ends the command without opening the modal.
                    Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, e.Message);
                    throw new Exception(e.Message);
                }
                // Numbers come from IndexOf, so duplicate texts share the index of their first
                // occurrence. For example, ["A","B","A"] is numbered 1, 2, 1.
                SmsPerFirmware.Add(new SmsList { SmsItems = new ObservableCollection<SmsItem>(smsList.Select(x => new SmsItem() { Index = smsList.IndexOf(x) + 1, Text = x }).ToList()), FirmwareVersion = model.FrimwareVersionBefore, IsFirstList = true });
                // Additional version models are found by matching ModulName in
                // Settings.ModuleModels. No match, or a null list, leaves only the primary list.
                var additionalModels = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == (model.ModulName))?.AdditionalVersionsModels;
                if (additionalModels != null)
                {
                    foreach (var version in additionalModels)
                    {
                        // Additional versions always get write texts, whatever isRead is, and are
                        // not checked against MAX_NUMBERS_SMS.
                        var addSmsList = TextCreator.GetSmsList(version, Settings.Password, maxSmsLength, false, 1);
                        SmsPerFirmware.Add(new SmsList { SmsItems = new ObservableCollection<SmsItem>(addSmsList.Select(x => new SmsItem() { Index = addSmsList.IndexOf(x) + 1, Text = x }).ToList()), FirmwareVersion = version.FrimwareVersionFrom });
                    }
                }



                // Repeats the primary list as a separate collection for the single-list view.
                SmsStringList = new ObservableCollection<SmsItem>(smsList.Select(x => new SmsItem() { Index = smsList.IndexOf(x) + 1, Text = x }).ToList());
                SmsModalVisible = true;

            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Stores the write texts of the current model and of each additional version model in the
        /// modem's "SM" storage, together with model.FakeNumb. Everything runs synchronously on the
        /// calling thread.
        /// </summary>
        [RelayCommand]
        public void WriteToSim()
        {

            // Validate runs before the HasErrors check, so its status message can be overwritten
            // by the access-settings error.
            var validateRes = Validate();

            if (Settings.HasErrors)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_AccessSettingsError);
                return;

            }
            if (validateRes != ValidationResult.Success)
            {
                IsErrorVisible = true;
                return;
            }
            UpdateGSMModel();



            var model = Settings.CurrentModuleModel;
            var maxSmsLength = model.ProtocolName == "ceGSMctrl" ? MAX_SMS_LENGTH_CTRL : MAX_SMS_LENGTH_BASE;
            // The combined list of primary and additional texts is not limited by MAX_NUMBERS_SMS.
            var smsList = TextCreator.GetSmsList(model, Settings.Password, maxSmsLength, false, 1);
            var additionalModels = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == (model.ModulName))?.AdditionalVersionsModels;
            if (additionalModels != null)
            {
                foreach (var version in additionalModels)
                {
                    smsList.AddRange(TextCreator.GetSmsList(version, Settings.Password, maxSmsLength, false, 1));
                }
            }
            // A waiting time of 0 becomes 60 in milliseconds. Any other value is used in seconds,
            // for example 30 gives 30 seconds.
            var waitingTime = Settings.Subscribers.WaitingTime;
            var parameters = new GsmUsbModemSettings
            {
                BaudRate = Settings.BaudRate,
                ComPort = Settings.ComPort,
                Storage = "SM",
                WaitIntervalSec = waitingTime == 0 ? 60 : waitingTime,
                WaitIntervalType = waitingTime == 0 ? WaitIntervalType.IsMilisecunds : WaitIntervalType.IsSecunds,

            };

            GsmUsbModemMain exchangeGsm = new GsmUsbModemMain(parameters, Settings.Logger);


            // Every reply is accepted as success, because storing on the SIM needs no response
            // parsing.
            exchangeGsm.OnOnceSendMessage += (phoneNumber, responce, ModulePlatform) =>
            {
                return ExchangeUtil.MessagingResult.Success();
            };
            // InProgress is set only around the blocking SaveOnSim call.
            Settings.InProgress = true;
            var res = exchangeGsm.SaveOnSim(smsList, model.FakeNumb);
            Settings.InProgress = false;
            if (res.Result == ExchangeUtil.Results.Success)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, Resources.Lng_Succsess);
            }
            else
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, res.Message);
            }
            // The modem is closed on both success and error.
            exchangeGsm.Close();
        }

        /// <summary>
        /// Loads the SMS stored in the modem's "SM" storage and finds the module by the
        /// phone-number entry. It then applies the setting texts to that module's models and
        /// refreshes the form or switches the current module.
        /// </summary>
        [RelayCommand]
        public void ReadFromSim()
        {


            var waitingTime = Settings.Subscribers.WaitingTime;
            var parameters = new GsmUsbModemSettings
            {
                BaudRate = Settings.BaudRate,
                ComPort = Settings.ComPort,
                Storage = "SM",
                WaitIntervalSec = waitingTime == 0 ? 60 : waitingTime,
                WaitIntervalType = waitingTime == 0 ? WaitIntervalType.IsMilisecunds : WaitIntervalType.IsSecunds,

            };

            GsmUsbModemMain exchangeGsm = new GsmUsbModemMain(parameters, Settings.Logger);
            Settings.InProgress = true;
            // Open serves as a connection check and is closed at once. LoadFromStorage is called
            // only if that check succeeded.
            var res = exchangeGsm.Open();
            exchangeGsm.Close();
            if (res.Result == ExchangeUtil.Results.Success)
            {
                try
                {
                    res = exchangeGsm.LoadFromStorage("SM", true);

                }
                catch (Exception)
                {
                    // Any exception from LoadFromStorage becomes an error result carrying the
                    // SMS-structure message.
                    res = ExchangeUtil.MessagingResult.Error(Resources.Lang_Error_SmsStruct);
                }

            }
            exchangeGsm.Close();
            Settings.InProgress = false;
            if (res.Result != ExchangeUtil.Results.Success)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, res.Message);
                return;
            }
            // The first received entry starting with "+" is taken as the number and matched
            // against each module's FakeNumb, the same value WriteToSim stores with the texts.
            var phoneNumber = res.RecivedMessage.FirstOrDefault(x => x.StartsWith("+"));
            if (phoneNumber == null)
            {

                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_ERR01);
                return;
            }
            var prxyModel = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.FakeNumb == phoneNumber);
            var model = prxyModel?.GsmModel;
            if (model == null)
            {

                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_Sw_Module);
                return;

            }

            // The primary model is processed first, then any additional version models of the same
            // entry.
            var additionalModels = prxyModel.AdditionalVersionsModels;
            var allModels = new List<GsmModel> { model }; ;
            if (additionalModels != null)
                allModels.AddRange(additionalModels);
            // Only entries starting with "01313" are applied. Each one is applied to every model
            // in allModels.
            var messages = res.RecivedMessage.Where(x => x.StartsWith("01313"));
            try
            {
                foreach (var message in messages)
                {
                    foreach (var modelx in allModels)
                    {
                        TextCreator.SetTextFromSms(modelx, message);
                    }
                }
            }
            catch (Exception)
            {

                // An exception stops processing of the remaining messages, but models already
                // updated keep their new values.
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_ERR01);
                return;
            }



            // A different module, compared by FakeNumb, is made the current model. For the same
            // module, the fields are refreshed directly from the loaded model.
            if (Settings.CurrentModuleModel.FakeNumb != model.FakeNumb)
            {
                Settings.CurrentModuleModel = model;
            }
            else
            {
                UpdateFieldsFromModel(model, additionalModels);
            }

        }

        [RelayCommand]
        public void CloseSmsModal()
        {
            SmsModalVisible = false;
        }
        [RelayCommand]
        public void CloseErrorModal()
        {
            IsErrorVisible = false;
        }


        /// <summary>
        /// The base returns 0, which matches neither 34 nor 68. SendSms therefore clears both send
        /// headers on "GSM 2G + 4G" models unless a subclass returns one of those values.
        /// </summary>
        public virtual byte GetWorkingModeHeader()
        {
            return 0;
        }
        /// <summary>
        /// Sends the settings or read-request texts to every subscriber through the modem, on a
        /// background task. All checks before the task report errors on the status panel and send
        /// nothing.
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanCommand))]
        public void SendSms(object isRead)
        {
            if (isRead == null)
                return;
            // Here HasErrors is checked before Validate, the opposite order from WriteToSim.
            if (Settings.HasErrors)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_AccessSettingsError);
                return;

            }
            var validateRes = Validate();


            
            if (validateRes != ValidationResult.Success)
            {
                IsErrorVisible = true;
                return;
            }
            
            if (Settings.Subscribers.Subscribers.Count == 0)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lng_ExchangeErrorSubEmpty);
                return;
            }



            UpdateGSMModel();
            var model = Settings.CurrentModuleModel;
            var maxSmsLength = model.ProtocolName == "ceGSMctrl" ? MAX_SMS_LENGTH_CTRL : MAX_SMS_LENGTH_BASE;
            // An empty list or a list over MAX_NUMBERS_SMS is rejected before the modem is opened.
            var smsList = ((bool)isRead) ? TextCreator.GetSmsToReadList(model, Settings.Password, maxSmsLength, false) : TextCreator.GetSmsList(model, Settings.Password, maxSmsLength, false, 1);
            if (smsList.Count == 0)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.EmptySmsList);
                return;
            }
            if (smsList.Count > MAX_NUMBERS_SMS)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, string.Format(Resources.Err_Max_Limit_Sms, smsList.Count, MAX_NUMBERS_SMS.ToString()));
                return;
            }
            var additionalModels = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == (model.ModulName))?.AdditionalVersionsModels;
            List<List<string>> additionalListsToSend = new List<List<string>>();
            if (additionalModels != null)
            {
                // Each additional version model yields one write list. On "GSM 2G + 4G" models
                // only the send header that equals GetWorkingModeHeader stays enabled. For
                // example, a return value of 34 enables header 34 and disables 68. This changes
                // the models held in Settings.ModuleModels.
                additionalListsToSend = additionalModels.Select(x =>
                {
                    if(x.ModulName == "GSM 2G + 4G")
                    {
                        x.SetSendHeader(34, GetWorkingModeHeader() == 34);
                        x.SetSendHeader(68, GetWorkingModeHeader() == 68);
                    }
                    
                    return TextCreator.GetSmsList(x, Settings.Password, maxSmsLength, false, 1);

                }).ToList();
            }
            var listsToSend = new List<List<string>>();
            // For a "GSM 2G + 4G" primary model, its own list is left out and only the additional
            // lists are sent. Otherwise the primary list comes first.
            if (model.ModulName != "GSM 2G + 4G")
            {
                listsToSend.Add(smsList);
            }
            listsToSend.AddRange(additionalListsToSend);
            var waitingTime = Settings.Subscribers.WaitingTime;
            var tasks = new List<Task>();
            Settings.InProgress = true;
            // A new token source for each run, which Cancel signals while sends are in progress.
            Settings.Cts = new System.Threading.CancellationTokenSource();
            Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, Resources.Lng_ExchangeSubs);
            // The work runs on the thread pool and is not awaited, so the command returns at once.
            // Subscriber status is written from that thread, and only the field refresh is posted
            // to the UI thread.
            Task.Run(() =>
            {
                foreach (var subscriber in Settings.Subscribers.Subscribers)
                {
                    subscriber.Status = "";
                    subscriber.Error = "";
                }

                var parameters = new GsmUsbModemSettings
                {
                    BaudRate = Settings.BaudRate,
                    ComPort = Settings.ComPort,
                    Storage = "SM",
                    WaitIntervalSec = waitingTime == 0 ? 60 : waitingTime,
                    WaitIntervalType = waitingTime == 0 ? WaitIntervalType.IsMilisecunds : WaitIntervalType.IsSecunds,

                };
                // One parser serves the whole run. Its StatusDiscCollection is searched by phone
                // number after each reply is parsed.
                var parser = new ParseStatusResponse();
                GsmUsbModemMain exchangeGsm = new GsmUsbModemMain(parameters, Settings.Logger);

                // Set when a subscriber's send ends in CancVerify. It is checked before the next
                // subscriber, where it stops the whole run with the STOP status.
                bool badResponce = false;
                // Called by the modem for each reply, and its result decides that send's outcome.
                // A platform that is not in model.Platforms gives the unknown-message-type error.
                exchangeGsm.OnOnceSendMessage += (phoneNumber, responce, ModulePlatform) =>
                {


                    if (model.Platforms.Contains(ModulePlatform))
                    {
                        if (model.ProtocolName == "ceGSMctrl")
                        {
                            // For the ctrl protocol, read mode checks the reply against smsList
                            // and the model. A successful reply posts UpdateFieldsFromModel to the
                            // UI thread because this callback runs on the background task.
                            var parseCtrlResult = ((bool)isRead) ?
                            parser.ParseResponceReadCtrl(responce, smsList, model) :
                            parser.ParseResponceCtrl(responce, smsList);
                            if (parseCtrlResult.Result != ExchangeUtil.Results.Success)
                            {
                                return parseCtrlResult;

                            }
                            else
                            {
                                Dispatcher.UIThread.Post(() =>
                                {
                                    UpdateFieldsFromModel(model);
                                });

                                return ExchangeUtil.MessagingResult.Success();
                            }
                        }
                        else
                        {
                            // For other protocols, the reply must parse and contain a status for
                            // this number. If its platform V2 is not in the current module's
                            // platforms, the module that supports it is reported as WrongModule,
                            // or an error is returned when none does.
                            var prseResult = parser.ParseResponce(responce, phoneNumber);
                            if (prseResult.Result != ExchangeUtil.Results.Success)
                            {
                                return prseResult;
                            }

                            var parsedResponce = parser.StatusDiscCollection.FirstOrDefault(x => x.PhoneNumber == phoneNumber);
                            if (parsedResponce == null)
                            {
                                return ExchangeUtil.MessagingResult.Error($"{Resources.Lang_PhoneNumb} {Resources.Lang_ValidatePhoneNumber}");
                            }
                            if (!Settings.CurrentModuleModel.Platforms.Contains(parsedResponce.Scope.V2))
                            {
                                var modelWrong = Settings.ModuleModels.FirstOrDefault(x => x.GsmModel.Platforms.Contains(parsedResponce.Scope.V2));
                                if (modelWrong == null)
                                {
                                    return ExchangeUtil.MessagingResult.Error(Resources.Lang_ModulNotSupport ?? "");
                                }
                                return ExchangeUtil.MessagingResult.WrongModule(modelWrong.ModulNameShow);
                            }
                            return ExchangeUtil.MessagingResult.Success();
                        }

                    }
                    return ExchangeUtil.MessagingResult.Error(Resources.Lng_UnknownMessageType);

                };







                // The port is opened once for all subscribers. A failed open is reported at the
                // first subscriber and ends the run.
                var prepareResult = exchangeGsm.Open();
                foreach (var subcriber in Settings.Subscribers.Subscribers)
                {
                    if (prepareResult.Result != ExchangeUtil.Results.Success)
                    {
                        Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, prepareResult.Message);
                        exchangeGsm.Close();
                        Settings.InProgress = false;
                        return;
                    }
                    if (badResponce)
                    {
                        Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.STOP);
                        exchangeGsm.Close();
                        Settings.InProgress = false;
                        return;
                    }
                    subcriber.Status = "IN_PROGRESS";
                    ExchangeUtil.MessagingResult res = ExchangeUtil.MessagingResult.Success();
                    // Lists are tried in order, so later lists act as fallbacks for other firmware
                    // versions. The first Success stops trying, and so do CancVerify and
                    // WrongName. Any other error moves on to the next list, so the last result
                    // tried decides the subscriber's status.
                    foreach (var sms in listsToSend)
                    {
                        if (model.ProtocolName == "ceGSMctrl")
                        {
                            // The first platform of the primary model is passed for every list,
                            // including those from additional version models.
                            res = exchangeGsm.SendCtrl(sms.ToList(), model.Platforms.First(), Settings.Cts.Token, subcriber.PhoneNumber);
                        }
                        else
                        {
                            res = exchangeGsm.Send(sms.ToList(), model.Platforms.First(), Settings.Cts.Token, subcriber.PhoneNumber);
                        }
                        if (res.Result == ExchangeUtil.Results.Success)
                        {
                            subcriber.Status = "OK";
                            subcriber.Error = "";
                            break;
                        }
                        if (res.Result == ExchangeUtil.Results.CancVerify)
                        {
                            break;
                        }
                        if(res.Result == ExchangeUtil.Results.WrongName)
                        {
                            break;
                        }
                    }
                    // Maps the last result to the subscriber's error text. Only CancVerify also
                    // sets badResponce.
                    if (res.Result != ExchangeUtil.Results.Success)
                    {
                        subcriber.Status = "ERROR";
                        switch (res.Result)
                        {


                            case ExchangeUtil.Results.CancVerify:
                                subcriber.Error = Resources.STOP;
                                badResponce = true;
                                break;
                            case ExchangeUtil.Results.WrongName:
                                subcriber.Error = $"{Resources.Lang_ModuleError} - {res.Message}";
                                break;
                            default:
                                subcriber.Error = res.Message;
                                break;
                        }
                    }
                }
                // Reached only when every subscriber was processed. The early returns above clear
                // InProgress and close the modem themselves.
                Settings.InProgress = false;
                exchangeGsm.Close();
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, Resources.Lng_ExchangeEnd);



            });

        }



        /// <summary>
        /// Signals the token passed to Send and SendCtrl in the running SendSms task.
        /// </summary>
        [RelayCommand]
        public void Cancel()
        {
            Settings.Cts.Cancel();
        }

        #endregion



        #region Methods

        /// <summary>
        /// Base does nothing, so without an override the model keeps its existing values and the
        /// texts are built from them.
        /// </summary>
        public virtual void UpdateGSMModel()
        {


        }

        /// <summary>
        /// Refreshes the four settings groups from the model using CurrentLocale. A null model is
        /// ignored.
        /// </summary>
        public virtual void UpdateFieldsFromModel(GsmModel model, IEnumerable<GsmModel> additionalModels = null)
        {

            if (model == null) return;
            NetChannels.UpdateFromModel(model, CurrentLocale);
            ApnSettings.UpdateFromModel(model, CurrentLocale);
            Password.UpdateFromModel(model, CurrentLocale);
            ResetPeriod.UpdateFromModel(model, CurrentLocale);



        }

        /// <summary>
        /// Copies one send flag onto the address, port, retry time, APN group, password and reset
        /// period. The working mode is not included.
        /// </summary>
        public virtual void ToggleGeneralSelection(bool value)
        {
            NetChannels.IpAddressOrDomain.IsToSend = value;
            NetChannels.Port.IsToSend = value;
            NetChannels.ConnectionRetryTime.IsToSend = value;
            ApnSettings.ToggleSelection(value);

            Password.SelectedForSend = value;
            ResetPeriod.IsToSend = value;
        }

        /// <summary>
        /// Runs the working mode's validator on its current value and reapplies the APN and
        /// password selections with their existing flags.
        /// </summary>
        public virtual void UpdateNonExpertSelection()
        {

            NetChannels.WorkingMode.SelectedWorkingMode.Validation(NetChannels.WorkingMode.SelectedWorkingMode.Value);
            ApnSettings.ToggleSelection(ApnSettings.SelectedForSend);
            Password.ToggleSelection(Password.SelectedForSend);
        }

        /// <summary>
        /// All four group results are computed before FirstOrDefault, so every group validates,
        /// even after a failure. The first failure is returned in the order net channels, APN,
        /// password, reset period, and success clears the status panel with an empty INFO message.
        /// </summary>
        public virtual ValidationResult Validate()
        {
            var validationResult = (new List<ValidationResult>() {
                NetChannels.Validate(),
                 ApnSettings.Validate(),
                 Password.Validate(),
                ResetPeriod.Validate(ResetPeriod.Value)
            }).FirstOrDefault(x => x != ValidationResult.Success);
            if (validationResult != null)
            {
                Settings.Status.SetStatus(StatusPanelViewModel.Statuses.ERROR, Resources.Lang_ValidateContainError);
                Status = Resources.Lang_ValidateContainError;
                return validationResult;
            }
            Settings.Status.SetStatus(StatusPanelViewModel.Statuses.INFO, "");
            return ValidationResult.Success;

        }

        #endregion





    }
}
