/*
 * Drives a module over a serial channel in a direct mode. Open sends a close command, then enters
 * direct mode through SimpleMek; Close leaves direct mode only when _isDirectOpen shows it was
 * entered. Send pushes each string, retrying up to three times, and reads the reply until the line
 * goes quiet. It strips echo and version noise, validates the frame and raises OnOnceSendMessage
 * for each answered string. Every public operation runs through an InvokeFunc overload that turns
 * exceptions into MessagingResult errors. Send neither opens the channel nor enters direct mode;
 * only Open does that.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Microsoft.Extensions.Logging;
using System.Diagnostics;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods
{
    public class DirectMessaging : DirectMessagingBase
    {

        #region Field

        /// <summary>
        /// Milliseconds of silence, after some data has arrived, that end a read in ReadAnswer.
        /// </summary>
        const int MIN_WAITE_TIME = 1000;
        /// <summary>
        /// Milliseconds ReadAnswer waits with no data before it reports NoResponce; SendTask passes
        /// this as the limit for each attempt.
        /// </summary>
        const int MAX_WAITE_TIME = 5000;
        /// <summary>
        /// Opens direct mode in OpenTask; it gets _comm as its interface just before that call.
        /// </summary>
        SimpleMek _mek = new SimpleMek();
        private ILogger? _logger = null;
        private DirectSettings _Settings;
        private SerialInterface? _comm;
        /// <summary>
        /// Set only after OpenDirect succeeds and cleared after a successful close command;
        /// CloseDirect sends that command only while this is true.
        /// </summary>
        private bool _isDirectOpen = false;

        #endregion Field


        #region Event

        /// <summary>
        /// Handler raised after each message gets a validated answer, with the phone number, the
        /// first received string and the platform. A non-success result from it stops the send,
        /// while null counts as success.
        /// </summary>
        public delegate MessagingResult OnceSendMessage(string phoneNumber, string responce, int ModulePlatform);

        public override event OnceSendMessage? OnOnceSendMessage;

        #endregion Event

        /// <summary>
        /// Creates the serial interface for the configured channel but does not open it; with no
        /// logger, the debug lines are skipped.
        /// </summary>
        public DirectMessaging(DirectSettings settings)
        {
            _Settings = settings;
            _comm = new SerialInterface(_Settings.Channel);
        }
        /// <summary>
        /// Same as the other constructor, but also keeps a logger for the send and receive debug
        /// lines.
        /// </summary>
        public DirectMessaging(DirectSettings settings, ILogger logger)
        {
            _Settings = settings;
            _comm = new SerialInterface(_Settings.Channel);
            _logger = logger;
        }
        public override bool IsOpen()
        {
            return _comm != null && _comm.IsOpen();
        }
        public async override Task<MessagingResult> Open(CancellationToken token)
        {
            var act = new Func<CancellationToken, Task<MessagingResult>>(OpenTask);
            return await InvokeFunc(act, token);
        }

        /// <summary>
        /// The token is not passed on, so the close command cannot be cancelled once it starts.
        /// </summary>
        public async override Task<MessagingResult> Close(CancellationToken token)
        {
            var act = new Func<Task<MessagingResult>>(CloseTask);
            return await InvokeFunc(act);
        }
        public async override Task<MessagingResult> Send(List<string> sendMessage, int ModulePlatform, CancellationToken token,string phoneNumber)
        {
            var act = new Func<List<string>, int, CancellationToken, string, Task<MessagingResult>>(SendTask);
            return await InvokeFunc(act, sendMessage, ModulePlatform, token,phoneNumber);
        }

        /// <summary>
        /// Maps a successful close to a new success result and passes any other result through.
        /// </summary>
        private async Task<MessagingResult> CloseTask()
        {
            var res = await CloseDirect();
            if (res.Result == Results.Success)
            {
                return MessagingResult.Success(null);
            }
            else { return res; }

        }
        private async Task<MessagingResult> CloseDirect()
        {
            // Nothing is sent if direct mode was never entered, so closing twice, or closing
            // before opening, just reports success.
            if (_isDirectOpen)
            {
                var resAnswer = new ExchangeResult();
                resAnswer = await _comm.SendDirectCloseComm();
                if (!resAnswer.Result)
                {
                    return MessagingResult.Error(resAnswer.Error);
                }
                else
                {
                    _isDirectOpen = false;
                }
            }
            return MessagingResult.Success(null);
        }
        private async Task<MessagingResult> OpenTask(CancellationToken token)
        {
            // Recreates the interface from the settings channel if it is missing.
            if (_comm == null)
            {
                _comm = new SerialInterface(_Settings.Channel);
            }
            _comm.OpenChannel();
            var resAnswer = new ExchangeResult();
            // A close command goes out before direct mode is opened; if it fails, opening stops
            // with its error.
            resAnswer = await _comm.SendDirectCloseComm();
            if (!resAnswer.Result)
            {
                return MessagingResult.Error(resAnswer.Error);
            }
            _mek.CommInterface = _comm;
            MessagingResult failRes = MessagingResult.Success(null);
            // The continuation catches faults from OpenDirect and turns them into an error with
            // the inner exception's message, so they are not rethrown here. The first argument is
            // an empty string and timeDirect is 20.
            await _mek.OpenDirect("", _Settings.MekPassword, _Settings.DirectPort,timeDirect:20,token: token).ContinueWith((Task t) =>
            {
                if (t.IsFaulted)
                {
                    failRes = MessagingResult.Error(t.Exception.InnerException.Message);
                }
            });


            if (failRes.Result != Results.Success)
            {
                return failRes;
            }

            // Marked open only here, after every step has succeeded.
            _isDirectOpen = true;
            return MessagingResult.Success(null);
        }
        /// <summary>
        /// Sends the strings in order and stops at the first one that fails; when all pass, it
        /// returns the result of the last string.
        /// </summary>
        private async Task<MessagingResult> SendTask(List<string> sendMessage, int ModulePlatform, CancellationToken token,string phoneNumber)
        {
            MessagingResult messageRes = MessagingResult.Success(null);
            var messList = sendMessage;
            foreach (var sms in messList)
            {
                if (token.IsCancellationRequested)
                {
                    return MessagingResult.UserStop();
                }
                // A single pass; SendDirectData does the retries of the transmission itself.
                int repTime = 1;
                for (int i = 0; i < repTime; i++)
                {
                    messageRes = await SendDirectData(sms, token, ModulePlatform, MAX_WAITE_TIME);
                    if (messageRes.Result == Results.Success)
                    {
                        // RecivedMessage[0] is the cleaned frame from CheckDirectReceiveMessage. A
                        // null result means no handler is attached, or one returned null, and
                        // counts as success.
                        messageRes = OnOnceSendMessage?.Invoke(phoneNumber, messageRes.RecivedMessage[0], ModulePlatform);
                        if (messageRes == null ||  messageRes.Result == Results.Success)
                        {
                            break;
                        }
                        else
                        { return messageRes; }

                    }
                    // Error and invalid-data results end the whole send at once.
                    if (messageRes.Result == Results.Error || messageRes.Result == Results.InvalidRecivedData)
                    {
                        return messageRes;
                    }
                }
                // A timeout on this string ends the send with a no-answer result.
                if (messageRes != null && messageRes.Result == Results.NoResponce)
                {
                    return new MessagingResult { Message = Resources.NOT_ANSWER_FROM_MODULE, Result = Results.NoResponce };
                }

            }
            return messageRes;
        }
        /// <summary>
        /// Writes the string to the port unless cancellation was already requested.
        /// </summary>
        private async Task SendSms(string data, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }
            await _comm.SendString(data);
        }
        /// <summary>
        /// Makes up to three attempts, each sending the data and reading the answer. It returns the
        /// first answer that passes CheckDirectReceiveMessage, or else whatever the third attempt
        /// produced. Example: two garbled replies and then a valid frame give success on attempt
        /// three; three silences give the NoResponce result from ReadAnswer.
        /// </summary>
        private async Task<MessagingResult> SendDirectData(string data, CancellationToken token, int modulePlatform, int time = 5000)
        {
            int repcount = 3;

            // Never returned as it is: the first attempt either overwrites it or returns before it
            // is used.
            MessagingResult readData = MessagingResult.Error("nope");
            for (int i = 1; i <= repcount; i++)
            {
                if (token.IsCancellationRequested)
                {
                    return MessagingResult.UserStop();
                }
                await SendSms(data, token);
                _logger?.LogDebug("Send to module ---> " + data);
                if (token.IsCancellationRequested)
                {
                    return MessagingResult.UserStop();
                }


                // Waits at most time ms for a first byte, and ends once MIN_WAITE_TIME ms pass
                // with no new data.
                readData = await ReadAnswer(MIN_WAITE_TIME, time, token);

                if (readData.Result == Results.Success)
                {
                    if (readData.RecivedMessage != null && readData.RecivedMessage.Count > 0)
                    {
                        // Only the first string is checked, since ReadAnswer returns exactly one.
                        readData = CheckDirectReceiveMessage(readData.RecivedMessage[0], modulePlatform);
                        if (readData.Result == Results.Success)
                        {
                            return readData;
                        }
                        if (i == repcount)
                        {
                            return readData;
                        }
                    }
                    else if (i == repcount)
                    {
                        return readData;
                    }
                }
                else if (i == repcount)
                {
                    return readData;
                }

            }

            return readData;
        }
        /// <summary>
        /// A non-empty reply that passes TestMessage must also parse as a MeterResponse. A reply
        /// that TestMessage rejects is searched by TestReadCommand for an embedded frame instead.
        /// </summary>
        private MessagingResult CheckDirectReceiveMessage(string directReceiveMessage, int modulePlatform)
        {
            if (!String.IsNullOrEmpty(directReceiveMessage))
            {
                if (TestMessage(ref directReceiveMessage))
                {
                    var parse = new MeterResponse(directReceiveMessage);
                    if (parse.IsCorrect)
                    {
                        return MessagingResult.Success(new List<string> { directReceiveMessage });
                    }
                    else
                    {
                        return MessagingResult.Error(Resources.INVALID_ANSWER);
                    }

                }
                else
                {
                    return TestReadCommand(directReceiveMessage, modulePlatform);
                }
            }
            else
            {
                return MessagingResult.Error(Resources.INVALID_ANSWER);
            }



        }
        /// <summary>
        /// Returns false for strings under 7 characters, and for ones that start with "01" and end
        /// in "1703", "170300", "04" or "0400"; anything else gives true. Example: "01AB021703"
        /// gives false, "HELLO WORLD" gives true.
        /// </summary>
        private bool TestMessage(ref string message)
        {
            bool resul = true;
            if (message.Length < 7)
            {
                return false;
            }
            if (message.StartsWith("01"))
            {
                if (message.EndsWith("1703")|| message.EndsWith("170300")||message.EndsWith("04")|| message.EndsWith("0400"))
                {
                    resul = false;
                }
            }
            return resul;
        }
        /// <summary>
        /// Needs the first "01" in the string to come before the first "02", and that to come
        /// before the first "1703". It returns the text from that "01" to the end. Example:
        /// "xx01AB02CD1703" gives "01AB02CD1703". A "02" anywhere before the "01" makes the check
        /// fail.
        /// </summary>
        private MessagingResult TestReadCommand(string message, int modulePlatform)
        {
          
            var start = message.IndexOf("01");
            var end = message.IndexOf("02");
            var end_ = message.IndexOf("1703");
            if (start >= 0 && end > start && end_ > end)
            {
                string realMessage = message.Substring(start);
                return MessagingResult.Success(new List<string> { realMessage });
            }
            else
            {
                return MessagingResult.Error(Resources.INVALID_ANSWER);
            }
        }

        /// <summary>
        /// Polls _comm until the reply ends, then cleans it. Each chunk restarts the stopwatch, so
        /// the read stops stopAnswerTime ms after the last chunk; with no data at all it gives up
        /// after maxWaiteTime ms. Example with 1000 and 5000: chunks at 0 and 300 ms end the read
        /// at about 1300 ms.
        /// </summary>
        private async Task<MessagingResult> ReadAnswer(int stopAnswerTime, int maxWaiteTime, CancellationToken token)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            string directReceiveMessage = "";
            List<byte> getBytes = new List<byte>();
            while (true)
            {
                if (token.IsCancellationRequested)
                {
                    return MessagingResult.UserStop();
                }
                var resAnswer = await _comm.GetString(getBytes,token);
                if (resAnswer.GetString.Length > 0)
                {
                    directReceiveMessage += resAnswer.GetString;
                    sw.Restart();
                }
                else
                {
                    if (directReceiveMessage.Length > 0 )
                    {
                        if (sw.Elapsed.TotalMilliseconds > stopAnswerTime)
                        {
                            break;
                        }
                    }
                    if (sw.Elapsed.TotalMilliseconds > maxWaiteTime)
                    {
                        return new MessagingResult { Result = Results.NoResponce, Message = Resources.NOT_ANSWER_FROM_MODULE };
                    }
                }
            }
            var def = new MessagingResult { Result = Results.NoResponce, Message = Resources.NOT_ANSWER_FROM_MODULE };
            // Removes an "MCVAL" segment. If it is near the start, everything through the next
            // line break is dropped; if it comes later, only the text before it, less two
            // characters, is kept. Fewer than five characters left counts as no answer.
            if (directReceiveMessage.Contains("MCVAL"))
            {
                var start = directReceiveMessage.IndexOf("MCVAL");
                var end = directReceiveMessage.IndexOf("\r\n",start );
                if (start < 5)
                {
                    directReceiveMessage = directReceiveMessage.Substring(end + 2);
                }
                else
                {
                    directReceiveMessage = directReceiveMessage.Substring(0, start - 2);
                }
                if (directReceiveMessage.Length < 5)
                {
                    return def;
                }
            }
            // The same trimming applies to a "/?!" line: at the start its five characters are
            // dropped, and anywhere else the text from it onward is cut.
            if (directReceiveMessage.Contains("/?!\r\n"))
            {
                var start = directReceiveMessage.IndexOf("/?!\r\n");
                if (start == 0)
                {
                    directReceiveMessage = directReceiveMessage.Substring(5);
                }
                else
                {
                    directReceiveMessage = directReceiveMessage.Substring(0, start);
                }


                if (directReceiveMessage.Length < 5)
                {
                    return def;
                }
            }
            // After the last "v", the text is cut at the first character that is not a digit, dot
            // or comma. If the raw reply had "CCID_", a space and the printable run from the last
            // "CCID_" are added. Example: "MOD v1.20 OK\r\nCCID_8901\r\n" becomes "MOD v1.20
            // CCID_8901".
            if (directReceiveMessage.Contains("v"))
            {
                string lm = directReceiveMessage;
                for (int i = directReceiveMessage.LastIndexOf("v") + 1; i < directReceiveMessage.Length; i++)
                {
                    if (directReceiveMessage[i] != '.' && directReceiveMessage[i] != ',')
                    {
                        if (directReceiveMessage[i] < '0' || directReceiveMessage[i] > '9')
                        {
                            directReceiveMessage = directReceiveMessage.Substring(0, i);
                            break;

                        }
                    }
                }
                if (lm.Contains("CCID_"))
                {
                    directReceiveMessage += " ";
                    for (int i = lm.LastIndexOf("CCID_"); i < lm.Length; i++)
                    {
                        if (lm[i] <= ' ' || lm[i] > '~')
                        {
                            break;
                        }
                        directReceiveMessage += lm[i];
                    }
                }

            }
            _logger?.LogDebug("Get from module <--- " + directReceiveMessage);
            return MessagingResult.Success(new List<string> { directReceiveMessage });
        }
        /// <summary>
        /// Runs an operation and turns exceptions into error results. An ArgumentNullException for
        /// PortName becomes the invalid-port message, and any other one gives its own message. Any
        /// other exception whose message mentions "ERR17" gives the ERR17 description, and all
        /// others give their message. The two overloads below repeat this for operations that take
        /// a token or the send arguments.
        /// </summary>
        private async Task<MessagingResult> InvokeFunc(Func<Task<MessagingResult>> operation)
        {

            try
            {
                return await operation();
            }
            catch (ArgumentNullException exN)
            {
                if (exN.ParamName == "PortName")
                {
                    return MessagingResult.Error(Resources.InvalidComPortName);
                }
                else
                {
                    return MessagingResult.Error(exN.Message);
                }

            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("ERR17"))
                {
                    return MessagingResult.Error(Resources.Lang_Err17_desc);
                }
                else
                {
                    return MessagingResult.Error(ex.Message);
                }
        }
        }
        private async Task<MessagingResult> InvokeFunc(Func<CancellationToken, Task<MessagingResult>> operation, CancellationToken token)
        {

            try
            {
                return await operation(token);
            }
            catch (ArgumentNullException exN)
            {
                if (exN.ParamName == "PortName")
                {
                    return MessagingResult.Error(Resources.InvalidComPortName);
                }
                else
                {
                    return MessagingResult.Error(exN.Message);
                }

            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("ERR17"))
                {
                    return MessagingResult.Error(Resources.Lang_Err17_desc);
                }
                else
                {
                    return MessagingResult.Error(ex.Message);
                }
            }
        }
        private async Task<MessagingResult> InvokeFunc(Func<List<string>, int, CancellationToken, string, Task<MessagingResult>> operation, List<string> sendMessage, int ModulePlatform, CancellationToken token, string phoneNumber)
        {

            try
            {
                return await operation(sendMessage, ModulePlatform, token, phoneNumber);
            }
            catch (ArgumentNullException exN)
            {
                if (exN.ParamName == "PortName")
                {
                    return MessagingResult.Error(Resources.InvalidComPortName);
                }
                else
                {
                    return MessagingResult.Error(exN.Message);
                }

            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("ERR17"))
                {
                    return MessagingResult.Error(Resources.Lang_Err17_desc);
                }
                else
                {
                    return MessagingResult.Error(ex.Message);
                }
            }
        }
    }
}
