/*
 * Drives a module over a serial channel in a direct session. Open connects the channel, writes the
 * close sequence and then opens the session through _mek. Send writes each command, checks the
 * reply and passes it to OnOnceSendMessage. Close writes the close sequence while a session is
 * open. Each public call runs in an InvokeFunc wrapper that turns exceptions into MessagingResult
 * errors; _comm is shared with _mek, and _isDirectOpen tracks the session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;

public class DirectMessagingCtrl : DirectMessagingBase
{
    /// <summary>
    /// Quiet time in milliseconds after received text that ReadAnswer takes as the end of a reply.
    /// </summary>
    private const int MIN_WAITE_TIME = 1000;
    /// <summary>
    /// Milliseconds ReadAnswer waits for the first text before it gives Timeout.
    /// </summary>
    private const int MAX_WAITE_TIME = 5000;

    private ILogger? _logger;
    private DirectSettings _Settings;
    /// <summary>
    /// Created by both constructors and reused by every call; OpenTask builds a new one only if it
    /// is null.
    /// </summary>
    private SerialInterface? _comm;
    /// <summary>
    /// Set only after OpenDirectCtrl finishes without fault, and cleared only after a successful
    /// close write.
    /// </summary>
    private bool _isDirectOpen = false;

    public override event DirectMessaging.OnceSendMessage? OnOnceSendMessage;

    SimpleMek _mek = new SimpleMek();

    /// <summary>
    /// Создание объекта DirectMessagingCtrl
    /// </summary>
    /// <param name="settings"> Параметры подключения к счетчику через Directory слой</param>
    public DirectMessagingCtrl(DirectSettings settings)
    {
        _Settings = settings;
        _comm = new SerialInterface(_Settings.Channel);
    }

    /// <summary>
    /// Создание объекта DirectMessagingCtrl
    /// </summary>
    /// <param name="settings"> Параметры подключения к счетчику через Directory слой</param>
    public DirectMessagingCtrl(DirectSettings settings, ILogger logger)
    {
        _Settings = settings;
        _comm = new SerialInterface(_Settings.Channel);
        _logger = logger;
    }

    /// <summary>
    /// Reports the channel's Ready state, not whether a direct session is open.
    /// </summary>
    public override bool IsOpen()
    {
        if (_comm == null) return false;
        return _comm.IsOpen();
    }


    public override async Task<MessagingResult> Open(CancellationToken token)
    {
        Func<CancellationToken, Task<MessagingResult>> func = OpenTask;

        return await InvokeFunc(func, token);
    }

    /// <summary>
    /// The token is not passed on, so closing cannot be cancelled through it.
    /// </summary>
    public override async Task<MessagingResult> Close(CancellationToken token)
    {
        Func<Task<MessagingResult>> func = CloseTask;

        return await InvokeFunc(func);
    }

    public override async Task<MessagingResult> Send(List<string> sendMessage, int ModulePlatform, CancellationToken token, string phoneNumber)
    {
        return await InvokeFunc(SendTask, sendMessage, ModulePlatform, token, phoneNumber);
    }

    private async Task<MessagingResult> CloseTask()
    {
        var result = await CloseDirect();

        if (result.Result == Results.Success)
        {
            return MessagingResult.Success();
        }

        return result;
    }

    /// <summary>
    /// Writes only while a session is open. A failed write keeps _isDirectOpen true, so a later
    /// Close writes again.
    /// </summary>
    async Task<MessagingResult> CloseDirect()
    {
        if (_isDirectOpen)
        {
            ExchangeResult response = new ExchangeResult();
            response = await _comm!.SendDirectCloseComm();
            if (!response.Result)
            {
                return MessagingResult.Error(response.Error);
            }
            else
            {
                _isDirectOpen = false;
            }
        }
        return MessagingResult.Success();
    }

    private async Task<MessagingResult> OpenTask(CancellationToken token)
    {
        int directSessionTimeout = 30;

        if (_comm == null)
        {
            _comm = new SerialInterface(_Settings.Channel);
        }

        _comm.OpenChannel();

        // The close sequence is written before every opening. If that write fails, or nothing is
        // written because the channel is not Ready, Open returns that error without using _mek.
        ExchangeResult commRes = await _comm.SendDirectCloseComm();

        if (!commRes.Result)
        {
            return MessagingResult.Error(commRes.Error);
        }

        // Must come before OpenDirectCtrl so the session is opened over the channel that later
        // reads and writes use.
        _mek.CommInterface = _comm;

        MessagingResult failRes = MessagingResult.Success();

        // ContinueWith turns a fault of OpenDirectCtrl into an error carrying the inner
        // exception's message, so that failure is returned instead of thrown.
        await _mek.OpenDirectCtrl("", _Settings.MekPassword, _Settings.DirectPort, directSessionTimeout, token).ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                failRes = MessagingResult.Error(t.Exception!.InnerException!.Message);
            }
        });

        if (failRes.Result != Results.Success)
        {
            return failRes;
        }

        _isDirectOpen = true;

        return MessagingResult.Success();
    }

    private async Task<MessagingResult> SendTask(List<string> sendMessage, int ModulePlatform, CancellationToken token, string phoneNumber)
    {
        MessagingResult responce = MessagingResult.Success();
        List<string> resieveSms = sendMessage;
        TimeSpan timeoutBeforeRebootSec = TimeSpan.FromSeconds(20);

        foreach (string sms in resieveSms)
        {
            // Cancelling during this 20-second pause throws, and InvokeFunc turns that into an
            // Error with the exception message rather than UserStop.
            if (sms == "AT+reboot=1")
            {
                _logger?.LogInformation(Resources.ConfigApplied);
                await Task.Delay(timeoutBeforeRebootSec, token);
            }
            if (token.IsCancellationRequested == true)
            {
                return MessagingResult.UserStop();
            }
            responce = await SendDirectData(sms, token, ModulePlatform, MAX_WAITE_TIME);
            // Only a failing handler result, COM_ERR, NeedRepeat or Timeout stops the loop. Other
            // failures let the next command go out, and the last command's result is returned.
            if (responce.Result == Results.Success)
            {
                // The handler gets the phone number, the first received text and the platform, and
                // its result replaces responce.
                responce = OnOnceSendMessage?.Invoke(phoneNumber, responce.RecivedMessage![0]!, ModulePlatform);
                if (responce != null && responce.Result != Results.Success)
                {
                    return responce;
                }
            }
            else if (responce.Result == Results.COM_ERR || responce.Result == Results.NeedRepeat)
            {
                return responce;
            }
            // A Timeout left after all retries is returned with the NOT_ANSWER_FROM_MODULE
            // message.
            if (responce.Result == Results.Timeout)
            {
                return new MessagingResult { Message = Resources.NOT_ANSWER_FROM_MODULE, Result = Results.Timeout };
            }
        }
        return responce;
    }

    /// <summary>
    /// Skips the write if the token is already cancelled; write failures throw from SendString.
    /// </summary>
    async Task SendSms(string data, CancellationToken token)
    {
        if (token.IsCancellationRequested == true)
        {
            return;
        }
        await _comm!.SendString(data);
    }

    /// <summary>
    /// Makes up to three tries, each writing the command and then reading and checking the reply.
    /// Success returns at once, while a timeout, an empty reply or a failed check leads to another
    /// try, and the third try's result is returned. For example, a reply of ERROR followed by OK
    /// returns Success on try two.
    /// </summary>
    private async Task<MessagingResult> SendDirectData(string data, CancellationToken token, int modulePlatform, int time = MAX_WAITE_TIME)
    {
        int repcount = 3;
        MessagingResult result = MessagingResult.Error("nope");
        for (int i = 1; i <= repcount; i++)
        {
            if (token.IsCancellationRequested)
            {
                return MessagingResult.UserStop();
            }
            await SendSms(data, token);

            _logger?.LogDebug($"Send to module ---> {data}");

            if (token.IsCancellationRequested)
            {
                return MessagingResult.UserStop();
            }
            result = await ReadAnswer(MIN_WAITE_TIME, time, token);

            if (result.Result == Results.Success)
            {
                if (result.RecivedMessage != null && result.RecivedMessage.Count > 0)
                {
                    result = CheckDirectReceiveMessage(data, result.RecivedMessage[0]!, modulePlatform);
                    if (result.Result == Results.Success)
                    {
                        return result;
                    }
                    else if (i == repcount)
                    {
                        return result;
                    }
                }
                else if (i == repcount)
                {
                    return result;
                }
            }
            else if (i == repcount)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// OK or ATO anywhere in the reply means acceptance. A reply with neither word that contains
    /// the sent command, such as an echoed AT+X=1, logs an unsupported parameter yet counts as
    /// Success. Anything else, including an empty reply, is INVALID_ANSWER.
    /// </summary>
    private MessagingResult CheckDirectReceiveMessage(string receivedCommand, string directReceiveMessage, int modulePlatform)
    {
        if (!string.IsNullOrEmpty(directReceiveMessage))
        {
            if (directReceiveMessage.Contains("OK") || directReceiveMessage.Contains("ATO"))
            {
                return MessagingResult.Success([directReceiveMessage]);
            }
            if (directReceiveMessage.Contains(receivedCommand))
            {
                _logger?.LogWarning(Resources.NotSupportedParameter);
                return MessagingResult.Success("OK");
            }
        }

        return MessagingResult.Error(Resources.INVALID_ANSWER);
    }

    /// <summary>
    /// Joins chunks from repeated GetString calls and restarts the stopwatch on each one. It ends
    /// after stopAnswerTime of quiet once text exists, or gives Timeout if nothing came within
    /// maxWaiteTime. With 1000 and 5000, an OK arriving at 300 ms is returned once more than a
    /// second passes with nothing new.
    /// </summary>
    private async Task<MessagingResult> ReadAnswer(int stopAnswerTime, int maxWaiteTime, CancellationToken token)
    {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();

        string directReceiveMessage = "";
        List<byte> getBytes = new List<byte>();
        while (true)
        {
            if (token.IsCancellationRequested == true)
            {
                return MessagingResult.UserStop();
            }
            ExchangeResult result = await _comm!.GetString(getBytes, token);
            // A steady stream of text keeps the loop running, since each chunk restarts the
            // stopwatch.
            if (result.GetString.Length > 0)
            {
                directReceiveMessage += result.GetString;
                stopwatch.Restart();
            }
            else if (directReceiveMessage.Length > 0 && (stopwatch.Elapsed.TotalMilliseconds > stopAnswerTime))
            {
                break;
            }
            else if (stopwatch.Elapsed.TotalMilliseconds > maxWaiteTime)
            {
                return new MessagingResult { Result = Results.Timeout, Message = Resources.NOT_ANSWER_FROM_MODULE };
            }
        }

        _logger?.LogDebug($"Get from module <--- {directReceiveMessage}");
        return MessagingResult.Success([directReceiveMessage]);
    }

    #region invoke

    /// <summary>
    /// Maps exceptions to errors. An ArgumentNullException for PortName gives InvalidComPortName,
    /// and a message containing ERR17 gives Lang_Err17_desc. Anything else, cancellation included,
    /// gives its own message, and other ArgumentNullExceptions skip the ERR17 check.
    /// </summary>
    private async Task<MessagingResult> InvokeFunc(Func<Task<MessagingResult>> operation)
    {
        try
        {
            return await operation.Invoke();
        }
        catch (ArgumentNullException ex)
        {
            if (ex.ParamName == @"PortName")
            {
                return MessagingResult.Error(Resources.InvalidComPortName);
            }

            return MessagingResult.Error(ex.Message);
        }
        catch (Exception ex)
        {
            if (ex.Message.Contains("ERR17"))
            {
                return MessagingResult.Error(Resources.Lang_Err17_desc);
            }

            return MessagingResult.Error(ex.Message);
        }
    }

    /// <summary>
    /// Uses the same mapping through exception filters, except that an ArgumentNullException for
    /// another parameter is still checked for ERR17.
    /// </summary>
    private async Task<MessagingResult> InvokeFunc(Func<CancellationToken, Task<MessagingResult>> operation,
        CancellationToken token)
    {
        try
        {
            return await operation.Invoke(token);
        }
        catch (ArgumentNullException ex) when (ex.ParamName == @"PortName")
        {
            return MessagingResult.Error(Resources.InvalidComPortName);
        }
        catch (Exception ex) when (ex.Message.Contains("ERR17"))
        {
            return MessagingResult.Error(Resources.Lang_Err17_desc);
        }
        catch (Exception ex)
        {
            return MessagingResult.Error(ex.Message);
        }
    }

    private async Task<MessagingResult> InvokeFunc(Func<List<string>, int, CancellationToken, string,Task<MessagingResult>> operation,
        List<string> sendMessage, int ModulePlatform, CancellationToken token, string phoneNumber)
    {
        try
        {
            return await operation.Invoke(sendMessage, ModulePlatform, token, phoneNumber);
        }
        catch (ArgumentNullException ex)
        {
            if (ex.ParamName == @"PortName")
            {
                return MessagingResult.Error(Resources.InvalidComPortName);
            }

            return MessagingResult.Error(ex.Message);
        }
        catch (Exception ex)
        {
            if (ex.Message.Contains("ERR17"))
            {
                return MessagingResult.Error(Resources.Lang_Err17_desc);
            }

            return MessagingResult.Error(ex.Message);
        }
    }

    #endregion invoke

    /// <summary>
    /// Handler for OnOnceSendMessage; SendTask calls it after each accepted reply and stops at a
    /// non-success result.
    /// </summary>
    public delegate MessagingResult OnceSendMessage(string phoneNumber, string responce, int ModulePlatform);
}
