/*
 * Drives a GSM USB modem over a serial port with AT commands: it opens the connection, sends SMS
 * messages as PDUs, waits for a reply SMS from the same number, and stores, lists and deletes
 * messages in the modem's storages. The three send methods first select the configured storage,
 * then make room with PrepearStorageBeforeSendSmsNew, send, and poll with ReadAnswer. ReadAnswer
 * calls GetReceivedMessage once a second until a message from the target number appears or the
 * wait runs out. GetReceivedMessage and PrepearStorageBeforeSendSmsNew share three baseline
 * counts, one for each storage slot in the AT+CPMS? reply, so only a change in a used count
 * triggers a read. Open must succeed before the send methods and ChangeSmsStorage are called,
 * because they use the connection without opening it. Most failures come back as MessagingResult
 * values, and each received reply is handed to subscribers of OnOnceSendMessage.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.GsmCommunication;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods
{
    /// <summary>
    /// Holds at most one live connection in _Connection at a time. Open, ReadAnswer's reconnect
    /// path and the on-demand opens in the storage methods each replace it with a new GsmCommMain.
    /// </summary>
    public class GsmUsbModemMain
    {
        #region Приватные поля

        // параметры работы модема
        private GsmUsbModemSettings _Settings = null;

        // ссылка на экземпляр логгера
        private ILogger _logger = null;

        // объект для работы с модемом
        private GsmCommMain _Connection = null;

        // кол-во последних входящих сообщений в SIM
        private int oldSmsQuantity = 0;
        /// <summary>
        /// Baselines for the second and third storage slots of the AT+CPMS? reply, kept next to
        /// oldSmsQuantity. GetReceivedMessage reads a storage only when its used count differs from
        /// the baseline; PrepearStorageBeforeSendSmsNew and DeleteAllSms reset all three.
        /// </summary>
        private int oldSmsQuantitySub = 0;
        private int oldSmsQuantitySubSub = 0;
        /// <summary>
        /// Fallback storage capacity for PrepearStorageBeforeSendSmsNew, used when the capacity
        /// cannot be parsed from the AT+CPMS? reply.
        /// </summary>
        private const int MAX_SMS_ON_SIM = 5;
        /// <summary>
        /// Static, so its value is shared by every instance of the class; Open sets it back to 1.
        /// </summary>
        private static int SmsIndex = 1;
        private const int MAX_TIME_OUT = 5000;
        private const int MODEM_TIME_OUT = 5000;
        #endregion Приватные поля

        #region События

        // отправка сообщения об ошибке
        public delegate void ErrorInfo(string message);
        public event ErrorInfo OnError;

        // отправка сообщения об исключении
        /// <summary>
        /// Событие генерируемое классом при возникновении исключения. Обычно, исключения наиболее критичны
        /// </summary>
        /// <param name="exception">Объект исключения</param>
        public delegate void ExceptionInfo(Exception exception);
        public event ExceptionInfo OnException;

        /// <summary>
        /// Метод для вызова события отправки одиночного сообщения
        /// </summary>
        /// <param name="phoneNumber"></param>
        /// <param name="responce"></param>
        /// <param name="ModulePlatform"></param>
        /// <returns></returns>
        public delegate MessagingResult OnceSendMessage(string phoneNumber, string responce, int ModulePlatform);
        /// <summary>
        /// Raised once for each reply that ReadAnswer accepts, with the reply text. If a subscriber
        /// returns a non-OK result, the send loop stops and returns that result. With no subscriber
        /// the call yields null, which counts as success.
        /// </summary>
        public event OnceSendMessage OnOnceSendMessage;
        #endregion События

        #region Конструкторы
        /// <summary>
        /// Uses DefaultModemLogger, which discards every log entry.
        /// </summary>
        public GsmUsbModemMain(GsmUsbModemSettings settings)
        {
            _Settings = settings;

            _logger = new DefaultModemLogger();
        }

        /// <summary>
        /// The logger is stored as given and used by every method, and it is also passed into
        /// GsmCommMain by Open.
        /// </summary>
        public GsmUsbModemMain(GsmUsbModemSettings settings, ILogger logger)
        {
            _Settings = settings;

            _logger = logger;
        }
        #endregion Конструкторы

        #region Внешние методы

        /// <summary>
        /// Установить соединение
        /// </summary>
        public MessagingResult Open()
        {
            try
            {
                SmsIndex = 1;
                // The port must be present in the system list (or be a device path, such as a
                // pseudo-terminal) before the connection is created. Otherwise the method returns an
                // error without opening anything.
                if (!SerialPort.GetPortNames().Contains(_Settings.ComPort) && !System.IO.File.Exists(_Settings.ComPort))
                {
                    _logger.LogError(Resources.Error_Modem_EmptyComPort);
                    return MessagingResult.Error(Resources.Error_Modem_EmptyComPort);
                }

                _Connection = new GsmUsbModemTools.GsmCommunication.GsmCommMain(_Settings.ComPort, _Settings.BaudRate, 5000, _logger);
                _Connection.Open();
                // Open alone does not prove a modem answers on the port, so the connection is
                // checked and closed again on failure. Otherwise the port would stay held while
                // the caller sees an error.
                if (!_Connection.IsConnected())
                {
                    _Connection.Close();
                    _logger.LogError(Resources.ModemIsNotConnectedToPort);
                    return MessagingResult.Error(Resources.ModemIsNotConnectedToPort);
                }

                return MessagingResult.Success(null);
            }
            catch (ArgumentNullException ex)
            {
                if (ex.ParamName == "PortName") //название параметра вытянул непосредственно из самого метода выше. Если будет обновление версии .NET - могут быть проблемы
                {
                    _logger.LogError(Resources.InvalidComPortName);

                    return MessagingResult.Error(Resources.InvalidComPortName);
                }
                else
                {
                    //Иное исключение - оставить как было
                    _logger.LogError(ex.Message);
                    return MessagingResult.Error(ex.Message);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Сменить хранилище SMS
        /// </summary>
        public MessagingResult ChangeSmsStorage(string _storage)
        {
            var tmp = _storage;
            try
            {
                // A single argument to AT+CPMS sets only the first storage, the one used for
                // reading and deleting. If no connection was opened, the null reference lands in
                // the catch below and becomes an error result.
                string ressmstype = _Connection.GetProtocol().ExecAndReceiveAnything($"AT+CPMS=\"{tmp}\"", "OK");
                if (ressmstype.Contains("ERROR"))
                {
                    _logger.LogError(Resources.Lang_SmsStorageErr);
                    return MessagingResult.Error(Resources.Lang_SmsStorageErr);
                }

                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
                return MessagingResult.Error(ex.Message);
            }
        }
        /// <summary>
        /// Закрыть соединение
        /// </summary>
        public MessagingResult Close()
        {
            try
            {
                // Makes Close harmless to call before Open or twice in a row.
                if (_Connection != null && _Connection.IsOpen())
                    _Connection.Close();

                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Отправить сообщение
        /// </summary>
        public MessagingResult Send(List<string> sendMessage, int ModulePaltform, CancellationToken token, string phoneNumber)
        {
            // Every message is sent against the configured storage. If it cannot be selected, the
            // connection is closed, so the caller must call Open again before retrying.
            var resultChange = ChangeSmsStorage(_Settings.Storage);
            if (resultChange.Result != Results.OK)
            {
                if (_Connection != null && _Connection.IsOpen())
                    _Connection.Close();

                return resultChange;
            }

            foreach (string smsText in sendMessage)
            {
                try
                {
                    string receivedText = string.Empty;
                    MessagingResult result = MessagingResult.Success(null);
                    StringBuilder sb = new StringBuilder();
                    if (result.Result != Results.OK) return result;

                    // The full list count is passed on each pass, not the number still to send.
                    // The room check therefore always reserves space for the whole batch.
                    result = PrepearStorageBeforeSendSmsNew(sendMessage.Count);
                    if (result.Result != Results.OK) return result;

                    // Each message is sent and answered before the next one goes out. The first
                    // failure in any step returns at once and leaves the remaining messages
                    // unsent.
                    result = SendSms(smsText, phoneNumber);
                    if (result.Result != Results.OK) return result;

                    sb.Append("\nRecieved:\n");
                    // Blocks until a reply from phoneNumber arrives, the wait interval runs out,
                    // or the token is cancelled. The reply text comes back as the first item of
                    // RecivedMessage.
                    result = ReadAnswer(token, phoneNumber, ref sb);
                    if (result.Result == Results.OK)
                    {
                        //Тут и будем вызывать событие для отправки сообщения
                        receivedText = result.RecivedMessage[0];
                        var resultOnceSendMessage = OnOnceSendMessage?.Invoke(phoneNumber, receivedText, ModulePaltform);
                        if (resultOnceSendMessage != null && resultOnceSendMessage.Result != Results.OK)
                        {
                            return resultOnceSendMessage;
                        }
                    }
                    else
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    return MessagingResult.Error(ex.Message);
                }
            }

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// Differs from SendUnicode in one way: every message is sent first, and only then is a
        /// single reply awaited and passed once to OnOnceSendMessage. The text lines appended to sb
        /// in the loop are discarded by the Clear after ReadAnswer.
        /// </summary>
        public MessagingResult SendCtrl(List<string> sendMessage, int ModulePaltform, CancellationToken token, string phoneNumber)
        {
            var resultChange = ChangeSmsStorage(_Settings.Storage);
            if (resultChange.Result != Results.OK)
            {
                if (_Connection != null && _Connection.IsOpen())
                    _Connection.Close();

                return resultChange;
            }

            StringBuilder sb = new StringBuilder();
            string receivedText = string.Empty;
            MessagingResult ressult = MessagingResult.Success(null);

            foreach(string smsText in sendMessage)
            {
                try
                {
                    ressult = PrepearStorageBeforeSendSmsNew(sendMessage.Count);
                    if (ressult.Result != Results.OK) return ressult;
                    ressult = SendSmsUnicode(smsText, phoneNumber);
                    if (ressult.Result != Results.OK) return ressult;

                    sb.Append("\nRecieved:\n");
                }
                catch(Exception ex)
                {
                    return MessagingResult.Error(ex.Message);
                }
            }

            ressult = ReadAnswer(token, phoneNumber, ref sb);
            sb.Clear();

            if (ressult.Result != Results.OK)
                return ressult;

            receivedText = ressult.RecivedMessage[0];
            var resultOnceSendMessage = OnOnceSendMessage?.Invoke(phoneNumber, receivedText, ModulePaltform);
            if (resultOnceSendMessage != null && resultOnceSendMessage.Result != Results.OK)
            {
                return resultOnceSendMessage;
            }

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// Same flow as Send, but each item is plain text handed to SendSmsUnicode instead of a
        /// prebuilt hex payload.
        /// </summary>
        public MessagingResult SendUnicode(List<string> sendMessage, int ModulePaltform, CancellationToken token, string phoneNumber)
        {
            var _resultChange = ChangeSmsStorage(_Settings.Storage);
            if (_resultChange.Result != Results.OK)
            {
                if (_Connection != null && _Connection.IsOpen())
                    _Connection.Close();

                return _resultChange;
            }

            foreach (string smsText in sendMessage)
            {
                try
                {
                    string receivedText = string.Empty;
                    MessagingResult result = MessagingResult.Success(null);
                    StringBuilder sb = new StringBuilder();
                    if (result.Result != Results.OK) return result;

                    result = PrepearStorageBeforeSendSmsNew(sendMessage.Count);
                    if (result.Result != Results.OK) return result;

                    result = SendSmsUnicode(smsText, phoneNumber);
                    if (result.Result != Results.OK) return result;
                
                    sb.Append("\nRecieved:\n");
                    result = ReadAnswer(token, phoneNumber, ref sb);
                    if (result.Result == Results.OK)
                    {
                        //Тут и будем вызывать событие для отправки сообщения
                        receivedText = result.RecivedMessage[0];
                        var resultOnceSendMessage = OnOnceSendMessage?.Invoke(phoneNumber, receivedText, ModulePaltform);
                        if (resultOnceSendMessage != null && resultOnceSendMessage.Result != Results.OK)
                        {
                            return resultOnceSendMessage;
                        }
                    }
                    else
                    {
                        return result;
                    }                
                }
                catch (Exception ex)
                {
                    return MessagingResult.Error(ex.Message);
                }
            }
            
            return MessagingResult.Success(null);
        }


        #endregion Внешние методы

        #region Внутренние методы

        /// <summary>
        /// Отправка SMS-сообщения
        /// </summary>
        private MessagingResult SendSms(string smsText, string phoneNum)
        {
            try
            {
                string userdatalen; //Длина сообщения
                string phonenumber; //Номмер телефона
                SmsSubmitPdu pdu;   //Класс дял работы с PDU
                // smsText is a hex string, so Length / 2 is its byte count. An odd byte count is
                // padded with one FF byte. For example, "004100" is 3 bytes, so the length becomes
                // (6 + 2) / 2 = 4, written "04", and the text becomes "004100FF". "00410042" is 4
                // bytes and stays as is, giving "04".
                if (smsText.Length / 2 % 2 != 0)
                {
                    userdatalen = ((smsText.Length + 2) / 2).ToString("X2"); 
                    smsText += "FF";
                }
                else
                    userdatalen = (smsText.Length / 2).ToString("X2");

                phonenumber = EncodePhoneNumber(phoneNum);
                // This is the SMS-SUBMIT PDU layout from the GSM 03.40 standard. "00" is an empty
                // SMSC field, so the modem's default SMSC is used. "01" is the first octet and
                // "00" the message reference. Then come the encoded destination, protocol
                // identifier "00", data coding scheme "08" (UCS2), the user data length in bytes,
                // and the hex payload.
                string smspdu = "000100" + phonenumber + "0008" + userdatalen + smsText;
                _logger.LogInformation($"{DateTime.Now} {_Settings.ComPort} --> {smspdu}");
                pdu = new SmsSubmitPdu(smspdu, true, -1);
                _Connection.SendMessage(pdu);
                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                // A timeout raised by the communication layer is recognised by its message text
                // and mapped to the localised timeout resource; any other error keeps its own
                // message.
                if (ex.Message.Contains("No data received from phone after waiting for"))
                    return MessagingResult.Error(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties.Resources.TIME_OUT_MODEM);
                return MessagingResult.Error(ex.Message);
            }
        }

        private MessagingResult SendSmsUnicode(string smsText, string phoneNum)
        {
            try
            {
                SmsSubmitPdu pdu;

                // The PDU is built by SmsSubmitPdu from the plain text and number, so no hex
                // assembly or padding is done here, unlike SendSms.
                pdu = new SmsSubmitPdu(smsText, phoneNum, 0x00);
                _Connection.SendMessage(pdu);
                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("No data received from phone after waiting for"))
                    return MessagingResult.Error(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties.Resources.TIME_OUT_MODEM);
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Ожидание и прием ответного сообщения с заданного номера
        /// </summary>
        private MessagingResult ReadAnswer(CancellationToken token, string currentphoneNumber, ref StringBuilder sb)
        {
            //Таймер текущего цикла ожидания
            var sw = System.Diagnostics.Stopwatch.StartNew();

            // At most three reconnects are allowed per ReadAnswer call. The counter is never
            // reset, so three failed polls in total, not three in a row, exhaust it.
            const int MAX_RETRIES = 3;
            int retryCount = 0;
            try
            {
                //Цикл проверки появления входящих сообщений и таймера ожидания
                do
                {
                    //Если поток прервали по флагу
                    if(token.IsCancellationRequested)
                    {
                        // Cancellation is checked before each one-second sleep, so a stop request
                        // is seen within about a second.
                        return MessagingResult.UserStop();
                    }

                    //Таймер для опроса модема - каждую секунду
                    Thread.Sleep(1000);

                    //Начальные инициализации
                    SmsDeliverPdu data = null;

                    try
                    {
                        GetReceivedMessage(out data, ref sb, currentphoneNumber);
                    }
                    catch (Exception ex)
                    {
                        // A failed poll closes the connection and opens a fresh one on the same
                        // port. The continue skips the timeout check for that pass, but the
                        // stopwatch keeps running through the reconnects.
                        if (retryCount < MAX_RETRIES)
                        {
                            _Connection.Close();
                            // The replacement connection is created with a null logger, not
                            // _logger, and it stays in _Connection for all later calls.
                            _Connection = new GsmCommMain(_Settings.ComPort, _Settings.BaudRate, 5000, null);
                            _Connection.Open();
                            retryCount++;
                            continue;
                        }
                        else
                        {
                            // After the third reconnect the next failure is rethrown as a plain
                            // Exception with the same message. The outer catch turns it into an
                            // error result.
                            throw new Exception(ex.Message);
                        }
                    }
                    
                    // GetReceivedMessage only sets data for a message from currentphoneNumber, so
                    // this comparison repeats that filter.
                    if (data != null)
                    {
                        if (data.OriginatingAddress == currentphoneNumber)
                        {
                            //Выходим, если сообщение приняли
                            return ProcessIncomingMessage(data);
                        }
                    }

                    // The timeout applies only when WaitIntervalType is 0. Any other value waits
                    // until a reply arrives or the token is cancelled.
                    if (_Settings.WaitIntervalType == 0)
                    {
                        //Если вдруг таймер ожидания ответа вышел - выходим с ошибкой.
                        if ((sw.Elapsed.TotalSeconds > _Settings.WaitIntervalSec))
                        {
                            break;
                        }
                    }
                } while (true);

                //Если в цикле все размеренно происходило и вышло время ожидания
                return MessagingResult.Error(Properties.Resources.WAITE_TIME_ELAPSED);

            }
            catch (Exception ex)
            {
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Кодирование номера телефона по алгоритму из модемного протокола
        /// </summary>
        public static string EncodePhoneNumber(string phoneMumber)
        {
            // Encodes the number as swapped semi-octets. For example, "+12345" becomes "12345", is
            // padded to "12345F", and the pairs are swapped to "21", "43", "F5", giving "2143F5".
            // The prefix is the digit count without the F, 5 as "05", then "91", so the result is
            // "05912143F5". The "91" type-of-address byte marks the international format and is
            // added even when the input had no plus sign.
            string resultData = "";
            phoneMumber = phoneMumber.Replace("+", "");
            if (phoneMumber.Length % 2 > 0) phoneMumber = phoneMumber + "F";
            for (int i = 0; i < phoneMumber.Length; i += 2)
            {
                resultData = resultData + phoneMumber[i + 1] + phoneMumber[i];
            }
            string result = resultData.Trim();
            return result.Replace("F", "").Length.ToString("X2") + "91" + result;
        }

        /// <summary>
        /// Returns the names of the three storages from the AT+CPMS? reply, in slot order. A null
        /// reply or one containing ERROR yields "ERROR" in all three slots.
        /// </summary>
        private (string, string, string) GetAllStorage()
        {
            (string, string, string) returnStorage = (string.Empty, string.Empty, string.Empty);
            var storageTypeAnswer = _Connection.GetProtocol().ExecAndReceiveAnything("AT+CPMS?", "OK");
            if (storageTypeAnswer != null && !storageTypeAnswer.Contains("ERROR"))
            {
                // Each match starts where the previous one ended and runs up to the next quoted
                // token of two or more characters. For the reply +CPMS:
                // "SM",3,5,"SM",3,5,"ME",0,23 the three matches end in "SM", "SM" and "ME".
                Regex rx = new Regex(@"\G(?:[^""]+|""[^""\n]{0,1}"")*(""[^""\n]{2,}"")");
                MatchCollection matches = rx.Matches(storageTypeAnswer);
                List<string> stotagementity = new List<string>();
                foreach (var tmp in matches)
                {
                    stotagementity.Add((tmp as Match).Groups[0].Value);
                }
                for (int i = 0; i < stotagementity.Count; i++)
                {
                    // Keeps the last three characters of the match and drops the closing quote, so
                    // each name is taken as the two characters before it. Longer names are cut to
                    // their last two characters.
                    stotagementity[i] = stotagementity[i].Substring(stotagementity[i].Length - 3);
                    stotagementity[i] = stotagementity[i].Remove(stotagementity[i].Length - 1, 1);
                }
                // If the reply holds fewer than three quoted names, this indexing throws. The
                // exception goes to the caller: ReadAnswer treats it as a failed poll, and in the
                // send methods it becomes an error result.
                returnStorage.Item1 = stotagementity[0];
                returnStorage.Item2 = stotagementity[1];
                returnStorage.Item3 = stotagementity[2];

            }
            else
            {
                returnStorage.Item1 = "ERROR";
                returnStorage.Item2 = "ERROR";
                returnStorage.Item3 = "ERROR";
            }
            return returnStorage;
        }

        /// <summary>
        /// Получение сообщения из памяти модема
        /// </summary>
        private void GetReceivedMessage(out SmsDeliverPdu data, ref StringBuilder sb, string phoneNumber)
        {

            // data stays null unless a message from phoneNumber is found and deleted in this pass.
            data = null;
            (string, string, string) storageTypeAnswer = GetAllStorage();
            
            // The used count of each slot is read separately. When two slots name the same
            // storage, both counts cover the same messages.
            int numSharedSms = _Connection.GetMessageMemoryStatus(storageTypeAnswer.Item1).Used;

            int numSubSms = _Connection.GetMessageMemoryStatus(storageTypeAnswer.Item2).Used;

            int numSubSubSms = _Connection.GetMessageMemoryStatus(storageTypeAnswer.Item3).Used;

            if (numSharedSms > 0 || numSubSms > 0 || numSubSubSms > 0)
            {
                // A read happens only if some storage has messages and its used count differs from
                // the stored baseline. Unchanged counts skip the read, so an unrelated message
                // already in memory is not read again on every poll.
                if (((numSharedSms > 0 && numSharedSms != oldSmsQuantity) ||
                    (numSubSms > 0 && numSubSms != oldSmsQuantitySub)) ||
                    (numSubSubSms > 0 && numSubSubSms != oldSmsQuantitySubSub))
                {
                    DecodedShortMessage[] messages = null;
                    // Only one storage is read per pass, in slot order: first slot, then second,
                    // then third. A change in a later slot is picked up on a following pass once
                    // the earlier slots match their baselines.
                    if (numSharedSms > 0 && numSharedSms != oldSmsQuantity)
                    {
                        messages = _Connection.ReadMessages(PhoneMessageStatus.All, storageTypeAnswer.Item1);
                    }
                    else if (numSubSms > 0 && numSubSms != oldSmsQuantitySub)
                    {
                        messages = _Connection.ReadMessages(PhoneMessageStatus.All, storageTypeAnswer.Item2);
                    }
                    else if(numSubSubSms > 0 && numSubSubSms != oldSmsQuantitySubSub)
                    {
                        messages = _Connection.ReadMessages(PhoneMessageStatus.All, storageTypeAnswer.Item3);
                    }


                    DecodedShortMessage currMessage = null;

                    if (messages != null)
                    {
                        // Takes the first message in the storage whose originating address matches
                        // the number exactly. Messages from other senders are left in place.
                        currMessage = messages.FirstOrDefault(
                            x =>
                            {
                                var pdu = x.Data as SmsDeliverPdu;
                                return pdu != null && pdu.OriginatingAddress == phoneNumber;
                            });

                        if (currMessage != null)
                        {
                            MessageEncoder.MessagesToText(currMessage, ref sb);
                        }
                    }

                    if (currMessage != null)
                    {
                        if (currMessage.Data is SmsDeliverPdu)
                        {
                            data = (SmsDeliverPdu)currMessage.Data;
                        }

                        // The matched message is deleted, and the count of every slot naming the
                        // same storage is lowered by one. For example, with storages SM, SM, ME
                        // and counts 3, 3, 1, deleting from SM gives 2, 2, 1. The four-branch
                        // chains below cover each combination of equal names.
                        _Connection.DeleteMessage(currMessage.Index, currMessage.Storage);
                        if (currMessage.Storage == storageTypeAnswer.Item1)
                        {
                            if (storageTypeAnswer.Item1 == storageTypeAnswer.Item2 && storageTypeAnswer.Item1 == storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                                numSubSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item1 == storageTypeAnswer.Item2 && storageTypeAnswer.Item1 != storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                                numSubSms--;
                            }
                            else if (storageTypeAnswer.Item1 != storageTypeAnswer.Item2 && storageTypeAnswer.Item1 == storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item1 != storageTypeAnswer.Item2 && storageTypeAnswer.Item1 != storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                            }
                        }
                        else if (currMessage.Storage == storageTypeAnswer.Item2)
                        {
                            if (storageTypeAnswer.Item2 == storageTypeAnswer.Item1 && storageTypeAnswer.Item2 == storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                                numSubSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item2 == storageTypeAnswer.Item1 && storageTypeAnswer.Item2 != storageTypeAnswer.Item3)
                            {
                                numSharedSms--;
                                numSubSms--;
                            }
                            else if (storageTypeAnswer.Item2 != storageTypeAnswer.Item1 && storageTypeAnswer.Item2 == storageTypeAnswer.Item3)
                            {
                                numSubSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item2 != storageTypeAnswer.Item1 && storageTypeAnswer.Item2 != storageTypeAnswer.Item3)
                            {
                                numSubSms--;
                            }
                        }
                        else if (currMessage.Storage == storageTypeAnswer.Item3)
                        {
                            if (storageTypeAnswer.Item3 == storageTypeAnswer.Item1 && storageTypeAnswer.Item3 == storageTypeAnswer.Item2)
                            {
                                numSharedSms--;
                                numSubSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item3 == storageTypeAnswer.Item1 && storageTypeAnswer.Item3 != storageTypeAnswer.Item2)
                            {
                                numSharedSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item3 != storageTypeAnswer.Item1 && storageTypeAnswer.Item3 == storageTypeAnswer.Item2)
                            {
                                numSubSms--;
                                numSubSubSms--;
                            }
                            else if (storageTypeAnswer.Item3 != storageTypeAnswer.Item1 && storageTypeAnswer.Item3 != storageTypeAnswer.Item2)
                            {
                                numSubSubSms--;
                            }
                        }
                    }
                    // The baselines are updated even when no matching message was found. Messages
                    // from other senders already counted will not trigger another read until some
                    // count changes again.
                    oldSmsQuantity = numSharedSms;
                    oldSmsQuantitySub = numSubSms;
                    oldSmsQuantitySubSub = numSubSubSms;
                }
            }
        }

        /// <summary>
        /// Wraps the decoded user data text as a successful result; ReadAnswer returns it as the
        /// reply.
        /// </summary>
        private MessagingResult ProcessIncomingMessage(SmsDeliverPdu messageData)
        {
            return MessagingResult.Success(messageData.UserDataText);
        }

        /// <summary>
        /// Run before each send. It checks that the storages can be read, records baseline counts
        /// for ReadAnswer, and clears the configured storage when it has no room for
        /// needSendSmsCount more messages.
        /// </summary>
        private MessagingResult PrepearStorageBeforeSendSmsNew(int needSendSmsCount)
        {
            string storageRead = _Settings.Storage;
            (string, string, string) storageTypeAnswer = GetAllStorage();

            // Empty names would mean the reply could not be parsed, and "ERROR" comes from a
            // failed AT+CPMS?; both stop the send.
            if (storageTypeAnswer.Item1 != string.Empty && storageTypeAnswer.Item2 != string.Empty && storageTypeAnswer.Item3 != string.Empty)
            {
                if (storageTypeAnswer.Item1 == "ERROR" || storageTypeAnswer.Item2 == "ERROR" || storageTypeAnswer.Item3 == "ERROR")
                {
                    return MessagingResult.Error(Resources.Error_Modem_FailWork);
                }
            }
            else
            {
                return MessagingResult.Error(Resources.Error_Modem_FailWork);
            }

            try
            {
                // The first baseline is taken from the configured storage, not from the first slot
                // name, while the other two use the second and third slot names.
                oldSmsQuantity = _Connection.ReadMessages(PhoneMessageStatus.All, storageRead).Length;
                oldSmsQuantitySub = _Connection.ReadMessages(PhoneMessageStatus.All, storageTypeAnswer.Item2).Length;
                oldSmsQuantitySubSub = _Connection.ReadMessages(PhoneMessageStatus.All, storageTypeAnswer.Item3).Length;

                //Проверяем сколько места сейчас занимает SIM и твердую память модема - если сумма места превышает 5 (максимального места на SIM-карте для немецкого провайдера) - удаляем все из модема и SIM
                string mem = _Connection.GetProtocol().ExecAndReceiveAnything($"AT+CPMS?", "OK");

                if (mem.Contains("ERROR"))
                {
                    return MessagingResult.Error(Resources.Error_Modem_FailWork);
                }

                // If the configured storage name does not appear in the reply, val keeps the
                // fallback MAX_SMS_ON_SIM.
                int indexOfStorage = mem.IndexOf(storageRead);
                int val = MAX_SMS_ON_SIM;
                
                try
                {
                    if (indexOfStorage > -1)
                    {
                        // This reads the digits of the second number after the storage name in
                        // the CPMS reply. For example, in `"SM",3,5` it is the total capacity 5.
                        // If the name is not found, or no digits are there, val stays at
                        // MAX_SMS_ON_SIM.
                        val = int.Parse(new string(mem.Substring(indexOfStorage).Split(',')[2].Trim().TakeWhile(char.IsDigit).ToArray()));
                    }
                }
                catch (Exception)
                {

                }

                // The check counts the messages already stored plus those about to be sent. For
                // example, 3 stored, 2 to send and capacity 5 gives 5 >= 5, so the whole
                // configured storage is emptied first.
                if (oldSmsQuantity + needSendSmsCount >= val)
                {
                    MessagingResult result = DeleteAllSms(_Settings.Storage);
                    if (result.Result != Results.OK)
                    {
                        return result;
                    }
                }

                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                // Zeroed so that a failed preparation leaves no stale baselines for a later
                // GetReceivedMessage.
                oldSmsQuantity = 0;
                oldSmsQuantitySub = 0;
                oldSmsQuantitySubSub = 0;
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reads all messages from the given storage. With onlyData it rebuilds one framed hex
        /// payload from the saved SMS-SUBMIT messages and returns it with the first destination
        /// number. Otherwise it returns every message as text through DisplayMessages.
        /// </summary>
        public MessagingResult LoadFromStorage(string storage, bool onlyData)
        {
            Thread.Sleep(1000);

            var result = MessagingResult.Success(null);

            DecodedShortMessage[] smsList;

            // The returned result is not checked. A failed read leaves smsList null, which the
            // next check reports as an empty SIM.
            this.GetDecoderShortMessages(out smsList,storage);

            if (smsList == null)
                return MessagingResult.Error(Resources.Lang_SimEmpty);

            if (onlyData)
            {
                StringBuilder bildStringData = new StringBuilder();

                string data = string.Empty;

                foreach (var item in smsList)
                {
                    // Only SMS-SUBMIT PDUs, which is what SaveOnSim writes, are read; other
                    // stored messages are skipped.
                    if (!(item.Data is SmsSubmitPdu))
                        continue;
                    foreach (var tmp in (item.Data as SmsSubmitPdu).UserData)
                    {
                        bildStringData.Append(tmp.ToString("X2"));
                    }

                    string userDataHex = bildStringData.ToString();

                    // Drops the first 20 hex characters, the same length as the 10-byte prefix
                    // added again below. A part shorter than 20 characters makes Substring throw,
                    // and LoadFromStorage has no catch of its own.
                    userDataHex = userDataHex.Substring(20);

                    // Cuts the text from the last "03" onward. A part with no "03" makes
                    // LastIndexOf return -1, and Remove then throws.
                    userDataHex = userDataHex.Remove(userDataHex.LastIndexOf("03"));

                    data += userDataHex;

                    bildStringData.Clear();
                }
                // The joined payload is wrapped again with a fixed leading byte sequence and a
                // trailing "03". The result is returned together with the destination number of
                // the first saved (SMS-SUBMIT) message.
                string tmp2 = "01" + "31" + "32" + "33"  + "34"  + "35" +"36" + "37" + "38" + "02";

                data = data.Insert(0, tmp2);

                data += "03";

                // Only the first SMS-SUBMIT message supplies the number. If none is found, the
                // call reports an empty SIM even though other messages were present.
                if (smsList.Select(x => x.Data).OfType<SmsSubmitPdu>().FirstOrDefault() is { } first)
                    return MessagingResult.Success(new List<string>() { data, first.DestinationAddress });

                return MessagingResult.Error(Resources.Lang_SimEmpty);
            }
            else
            {
                List<string> smsListText = new List<string>();

                // Its result is not checked; the list it fills in is returned as a success.
                this.DisplayMessages(out smsListText, storage);

                return MessagingResult.Success(smsListText);
            }
        }        

        /// <summary>
        /// Opens the connection if needed and returns every message in the storage through smsList.
        /// smsList stays null when the open or the read fails.
        /// </summary>
        public MessagingResult GetDecoderShortMessages(out DecodedShortMessage[] smsList, string storageType)
        {
            smsList = null;
            try
            {
                string storage = storageType;

                if (_Connection == null || !_Connection.IsOpen())
                {
                    var result = Open();
                    if (result.Result != Results.OK) return result;
                }

                smsList = _Connection.ReadMessages(PhoneMessageStatus.All, storage);

                return MessagingResult.Success(null);
            }
            catch (Exception ex)
            {
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Replaces the SIM contents: it empties the "SM" storage, then writes each message in
        /// order and stops at the first failure. For an empty list the returned result is the one
        /// from DeleteAllSms.
        /// </summary>
        public MessagingResult SaveOnSim(List<string> sendMessages, string phoneNumber)
        {
            try
            {
                MessagingResult _result = MessagingResult.Success(null);
                if (_Connection == null || !_Connection.IsOpen())
                {
                    _result = Open();
                    if (_result.Result != Results.OK) return _result;
                }
                // Everything already on the SIM is deleted before writing, so a failed write
                // part-way leaves only the messages written up to that point.
                _result = DeleteAllSms("SM");
                if (_result.Result != Results.OK) return _result;

                foreach (string message in sendMessages)
                {
                    _result = SaveSmsToSim(message, phoneNumber);
                    
                    if (_result.Result != Results.OK) return _result;
                }               

                return _result;
            }
            catch (Exception ex)
            {
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Opens the connection if needed, because SaveSmsToSim calls this before touching the
        /// protocol.
        /// </summary>
        public MessagingResult ChangeModemMessageStorage(string storageType)
        {
            if (_Connection == null || !_Connection.IsOpen())
            {
                var result = Open();
                if (result.Result != Results.OK) return result;
            }

            try
            {
                // Sets both the read/delete storage and the write/send storage, so the AT+CMGW in
                // SaveSmsToSim writes into the same storage that is then read back.
                string ressmstype = _Connection.GetProtocol().ExecAndReceiveAnything($"AT+CPMS=\"{storageType}\",\"{storageType}\"", "OK");
                if (ressmstype.Contains("ERROR"))
                {
                    return MessagingResult.Error(Resources.ErrorStorageSelectionCaption);
                }
            }
            catch (Exception)
            {
                return MessagingResult.Error(Resources.ErrorStorageSelectionCaption);
            }

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// Writes one message into the "SM" storage as an unsent SMS-SUBMIT PDU without sending it.
        /// It then switches back to the configured storage.
        /// </summary>
        MessagingResult SaveSmsToSim(string smsText, string savedPhoneNum)
        {
            //Номер телефона в PDU формате
            string phonenumber = EncodePhoneNumber(savedPhoneNum);
            string userdatalen; //Длина сообщения
            // Same length rule as in SendSms, but the padding byte is "00" rather than "FF". For
            // example, "004100" becomes "00410000" with length "04".
            if (smsText.Length / 2 % 2 != 0)
            {
                //Если длина сообщения такова, что последний байт в нем дополняется - дополняем его 00
                userdatalen = ((smsText.Length + 2) / 2).ToString("X2");
                smsText += "00";
            }
            else
                userdatalen = (smsText.Length / 2).ToString("X2");

            //Алгоритм формирования строки PDU
            string smspdu = "000100" + phonenumber + "0008" + userdatalen + smsText;

            _logger.LogInformation($"{DateTime.Now} {_Settings.ComPort} --> {smspdu}");
            SmsSubmitPdu pdu = new SmsSubmitPdu(smspdu, true, -1);
            // Any error from the storage switch, including one from opening the connection, is
            // returned before anything is written.
            var resultChange = ChangeModemMessageStorage("SM");
            if (resultChange.Result != Results.OK)
            {
                return resultChange;
            }

            IProtocol pr = _Connection.GetProtocol();
            // AT+CMGW takes the PDU length and answers with a ">" prompt; the PDU must not be sent
            // before that prompt.
            string text = $"AT+CMGW={pdu.ActualLength}\r";
            string result = pr.ExecAndReceiveAnything(text, ">");

            // The PDU text is ended by Ctrl-Z (0x1A), which the AT command set for SMS uses to
            // finish the PDU input.
            text = String.Concat(pdu.ToString(), ((char)0x1A).ToString());
            result = pr.ExecAndReceiveAnything(text, "OK");

            // On ERROR the method returns before the configured storage is restored, so "SM" stays
            // selected.
            if (result.Contains("ERROR"))
                return MessagingResult.Error(Resources.ErrorMessageSave);

            // Restores the storage pair chosen in the settings, so later sends and polls use it
            // again.
            if (_Settings != null)
            {
                resultChange = ChangeModemMessageStorage(_Settings.Storage);
                if (resultChange.Result != Results.OK)
                {
                    return resultChange;
                }
            }              

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// The message list is read before deleting, because the per-message fallback needs the
        /// indexes. After deleting, the baselines are zeroed and the remaining messages are
        /// returned as text.
        /// </summary>
        public MessagingResult DeleteAllSms(string storageType)
        {
            try
            {
                if (_Connection == null || !_Connection.IsOpen())
                {
                    var result = Open();
                    if (result.Result != Results.OK) return result;
                }

                string storage = storageType;

                DecodedShortMessage[] smsList = _Connection.ReadMessages(PhoneMessageStatus.All, storage);

                string resultDeleteSMS;
                // Sends AT+CMGD with index 1 and delete flag 4, which asks the modem to delete
                // every message in the current read storage.
                resultDeleteSMS = _Connection.GetProtocol().ExecAndReceiveAnything("AT+CMGD=1,4", "OK");

                if (resultDeleteSMS.Contains("ERROR"))
                {
                    // If the bulk delete is refused, messages are deleted one at a time from the
                    // last listed index down to the first.
                    for (int i = smsList.Length - 1; i >= 0; i--)
                    {
                        _Connection.DeleteMessage(smsList[i].Index, storage);

                    }

                }

                // After a clear there are no messages to compare against, so the baselines start
                // again from zero.
                oldSmsQuantity = 0;
                oldSmsQuantitySub = 0;
                oldSmsQuantitySubSub = 0;
                List<string> smsListText = new List<string>();

                // The result comes from listing the storage again, so an empty list means the
                // delete worked, and a listing failure is reported as the result of the delete.
                return this.DisplayMessages(out smsListText, storageType);
            }
            catch (Exception ex)
            {
                return MessagingResult.Error(ex.Message);
            }
        }

        /// <summary>
        /// Opens the connection if needed, reads all messages from the storage and converts them to
        /// text lines with MessageEncoder. The same list is returned in the out parameter and in
        /// the result.
        /// </summary>
        public MessagingResult DisplayMessages(out List<string> smsList, string storageType)
        {
            smsList = null;
            try
            {
                string storage = storageType;

                if (_Connection == null || !_Connection.IsOpen())
                {
                    var result = Open();
                    if (result.Result != Results.OK) return result;
                }

                DecodedShortMessage[] decodedShortMessages = _Connection.ReadMessages(PhoneMessageStatus.All, storage);

                smsList = MessageEncoder.MessagesToText(decodedShortMessages);

                return MessagingResult.Success(smsList);
            }
            catch (Exception ex)
            {
                return MessagingResult.Error(ex.Message);
            }
        }


        #endregion Внутренние методы

        /// <summary>
        /// A logger that accepts every level but writes nothing. It is used when no logger is
        /// passed to the constructor, so log calls in this class are silent by default.
        /// </summary>
        private class DefaultModemLogger : ILogger
        {            
            public IDisposable BeginScope<TState>(TState state)
            {
                // Returns null instead of a scope object, so callers that dispose the scope must
                // allow for null.
                return null;
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return true;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
            }
        }
    }
}
