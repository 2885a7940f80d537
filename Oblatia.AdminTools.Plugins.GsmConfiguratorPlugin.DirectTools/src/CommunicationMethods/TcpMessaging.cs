/*
 * Exchanges text commands with a module over an IAtNetCommChannel and turns its replies into
 * MessagingResult values. Open and Close are the only members here that connect or disconnect the
 * channel, and both report channel errors only through Message. Send and SendCtrl walk a list of
 * messages in order, write each one (optionally wrapped in an MCP frame), wait up to 5000 ms for a
 * single read, and stop at the first failure; decoded replies reach subscribers of
 * OnOnceSendMessage. SendCtrl also splits replies into lines, matches them against the request's
 * command names and handles the wakeup and exit commands itself, while SendExit only writes and
 * drains replies.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Helpers;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Parsers;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using Microsoft.Extensions.Logging;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods
{
    /// <summary>
    /// Messaging implementation over TCP
    /// </summary>
    public class TcpMessaging
    {
        /// <summary>
        /// Handler type for OnOnceSendMessage; every call in this class passes null as phoneNumber,
        /// the reply text as response, and the caller's platform value unchanged.
        /// </summary>
        public delegate MessagingResult OnceSendMessage(string phoneNumber, string response, int ModulePlatform);

        /// <summary>
        /// Shared by all sends; each attempt makes one write and one read, so a reply split across
        /// several reads is not joined here.
        /// </summary>
        private IAtNetCommChannel _channel;
        /// <summary>
        /// Optional; every log call uses the null-conditional operator, so a null logger simply
        /// turns logging off.
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Wakeup command
        /// </summary>
        private readonly string WAKEUP_COMMAND = "+++***!!!***+++";

        /// <summary>
        /// Exit command
        /// </summary>
        private readonly string EXIT_COMMAND = "exit";

        /// <summary>
        /// Событие однократной отправки сообщения
        /// </summary>
        public event OnceSendMessage OnOnceSendMessage;

        /// <summary>
        /// Stores the channel without connecting it; connecting happens only in Open.
        /// </summary>
        public TcpMessaging(IAtNetCommChannel channel, ILogger logger = null)
        {
            _channel = channel;
            _logger = logger;
        }

        /// <summary>
        /// Открытие порта
        /// </summary>
        public MessagingResult Open()
        {
            var tcp_result = MessagingResult.Success();

            // With no channel the method returns Success without trying to connect.
            if (_channel != null)
            {
                // Connect is called only when the state is Disconnect; a
                // failed connect still returns Success, with the error text placed only in
                // Message.
                if (_channel.ConnectionState == ConnectionStates.Disconnect)
                {
                    var tcpOpenResult = _channel.Connect();
                    if (tcpOpenResult.ResultCode != ResultCode.Success)
                    {
                        tcp_result.Message = tcpOpenResult.ErrorDescription;
                    }
                }
            }

            return tcp_result;
        }

        /// <summary>
        /// Отправка списка сообщений
        /// </summary>
        /// <param name="messages">Список сообщений для отправки</param>
        /// <returns>Результат операции</returns>
        public async Task<MessagingResult> Send(List<string> messages, int ModulePlatform, CancellationToken token, bool isUseMcp)
        {
            // RecivedMessage is replaced, not appended, on each reply, so after several messages
            // it holds only the last frame.
            var result = MessagingResult.Success();
            result.RecivedMessage = new List<string>();

            foreach (var message in messages)
            {
                // Cancellation is checked only between messages; the token is not passed to the
                // write or read, so an exchange already started runs to its 5000 ms timeouts.
                if (token.IsCancellationRequested)
                {
                    return MessagingResult.UserStop();
                }

                // With repTime at 1 the body runs once, so break only ends this message's single
                // attempt and moves on to the next message; there is no retry.
                var repTime = 1;
                for (int i = 0; i < repTime; i++)
                {
                    _logger?.LogDebug("Send to module ---> " + message);

                    var messageBytes = new byte[1024];

                    // In framed mode the ASCII bytes are wrapped by Mcp.MCP_for_NB; otherwise the
                    // message goes out as plain ASCII with no terminator added here.
                    if (isUseMcp)
                    {
                        messageBytes = Mcp.MCP_for_NB(Encoding.ASCII.GetBytes(message));
                    }
                    else
                    {
                        messageBytes = Encoding.ASCII.GetBytes(message);
                    }


                    await _channel.WriteAsync(messageBytes, 5000);

                    var buffer = new byte[4096];
                    // Only this one read is used, taking at most 4096 bytes of the reply.
                    var readBytes = await _channel.ReadAsync(buffer, 5000);

                    if (readBytes > 0)
                    {
                        var fullFrame = String.Empty;

                        if (isUseMcp)
                        {
                            // Copies exactly readBytes bytes so the MCP parser sees only the
                            // received data, not the unused tail of the 4096-byte buffer.
                            var buffer_1 = new List<byte>();

                            for (int it_1 = 0; it_1 < readBytes; it_1++)
                            {
                                buffer_1.Add(buffer[it_1]);
                            }

                            fullFrame = Mcp.MCP_ParsePacket_CmdWrite(buffer_1.ToArray());
                        }
                        else
                        {
                            fullFrame = Encoding.ASCII.GetString(buffer, 0, readBytes);
                        }

                        result.RecivedMessage = new List<string> { fullFrame };
                        _logger?.LogDebug("Get from module <--- " + result.RecivedMessage[0]);
                        // The handler's result replaces the accumulated result, including
                        // RecivedMessage; with no subscriber or a null handler result, the
                        // accumulated result is kept.
                        result = OnOnceSendMessage?.Invoke(null, result.RecivedMessage[0], ModulePlatform) ?? result;

                        // A null or successful handler result ends this message; any other result
                        // is returned at once and later messages are not sent.
                        if (result == null || result.Result == Results.Success)
                        {
                            break;
                        }

                        return result;
                    }
                    else if (result.Result == Results.DataError || result.Result == Results.SignalDoesNotMatch) // в случае ошибки парсинга возвращаем ошибку сразу, без повторной отправки
                        {
                        return result;
                    }
                    else
                    {
                        // An empty read otherwise becomes a TimeOut result, which the check after
                        // the loop returns.
                        result = new MessagingResult
                        {
                            Message = Resources.NOT_ANSWER_FROM_MODULE,
                            Result = Results.TimeOut
                        };
                    }
                }

                // Reached only when the last result already reports a timeout; a read of zero
                // bytes sets TimeOut in this method.
                if (result.Result == Results.TimeOut)
                {
                    return new MessagingResult
                    {
                        Message = Resources.NOT_ANSWER_FROM_MODULE,
                        Result = Results.TimeOut
                    };
                }
            }

            // Reached when no message stopped the loop early; an empty list gives Success with an
            // empty RecivedMessage.
            return result;
        }

        public async Task<MessagingResult> SendCtrl(List<string> messages, int ModulePlatform, CancellationToken token, bool isUseMcp)
        {
            var result = MessagingResult.Success();
            var parser = new TextProtocolMessageParser(new[] { "\n" });
            result.RecivedMessage = new List<string>();

            // Buffers are rented from the shared pool and returned in finally blocks, which also
            // run on the early returns inside the try, so every path gives them back.
            var pool = ArrayPool<byte>.Shared;

            foreach (var message in messages)
            {
                if (token.IsCancellationRequested)
                    return MessagingResult.UserStop();

                var repTime = 1;
                for (int i = 0; i < repTime; i++)
                {
                    _logger?.LogDebug("Send to module ---> " + message);

                    // PacketCreator.CreatePacket builds the outgoing bytes in both modes; in
                    // framed mode that packet is then wrapped by Mcp.MCP_for_NB.
                    var request = isUseMcp
                        ? Mcp.MCP_for_NB(PacketCreator.CreatePacket(message))
                        : PacketCreator.CreatePacket(message);

                    await _channel.WriteAsync(request, 5000);

                    // Rent may return an array longer than 4096 bytes, and the whole array is
                    // offered to ReadAsync.
                    var buffer = pool.Rent(4096);
                    try
                    {
                        var readBytes = await _channel.ReadAsync(buffer, 5000);
                        // Same rule as Send: a carried-over parse error is returned as is, and any
                        // other empty read ends the call with TimeOut.
                        if (readBytes <= 0)
                        {
                            if (result.Result is Results.DataError or Results.SignalDoesNotMatch)
                                return result;

                            return new MessagingResult
                            {
                                Message = Resources.NOT_ANSWER_FROM_MODULE,
                                Result = Results.TimeOut
                            };
                        }

                        var fullFrame = string.Empty;
                        var lines = new List<string>();

                        if (isUseMcp)
                        {
                            // The rented array holds at least readBytes bytes; only the first
                            // readBytes are copied into it from the reply.
                            var packet = pool.Rent(readBytes);
                            try
                            {
                                Array.Copy(buffer, 0, packet, 0, readBytes);
                                fullFrame = Mcp.MCP_ParsePacket_CmdWrite(packet);
                                // The decoded frame is turned back into ASCII bytes so the same
                                // line parser serves both modes.
                                lines = parser.Parse(Encoding.ASCII.GetBytes(fullFrame).AsSpan()).Lines;
                            }
                            finally { pool.Return(packet); }
                        }
                        else
                        {
                            // The parser splits on "\n" only, so each element of lines is one
                            // reply line; in framed mode lines is parsed from the decoded frame.
                            lines = parser.Parse(buffer.AsSpan(0, readBytes)).Lines;
                            // The logged text rebuilds the reply by joining the parsed lines with
                            // "\n".
                            fullFrame = string.Join("\n", lines);
                        }

                        _logger?.LogDebug("Get from module <--- " + fullFrame);

                        // The wakeup and exit replies are judged from the first line only, and the
                        // method returns at once without sending any later messages in the list.
                        if (message == WAKEUP_COMMAND)
                        {
                            result = ParseResponseWakeUp(lines[0]);
                            return result;
                        }

                        if (message == EXIT_COMMAND)
                        {
                            result = ParseResponseExit(lines[0]);
                            return result;
                        }

                        // ParseResponse passes each matched command line to OnOnceSendMessage
                        // itself, and any non-success result stops the whole list.
                        result = ParseResponse(lines, message, ModulePlatform);

                        if (result != null && result.Result != Results.Success)
                        {
                            return result;
                        }

                        break;
                    }
                    finally
                    {
                        pool.Return(buffer);
                    }
                }

                if (result.Result == Results.TimeOut)
                {
                    return new MessagingResult
                    {
                        Message = Resources.NOT_ANSWER_FROM_MODULE,
                        Result = Results.TimeOut
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Выпоняет отправку exit
        /// </summary>
        /// <param name="messages">Список отправляемых сообщений</param>
        /// <param name="timeout">Время ожидания ответа от модуля</param>
        /// <param name="token">Токен прерывания отправки</param>
        /// <returns></returns>
        public async Task SendExit(List<string> messages, int timeout, CancellationToken token)
        {
            var pool = ArrayPool<byte>.Shared;

            foreach (var message in messages)
            {
                var repTime = 1;
                for (int i = 0; i < repTime; i++)
                {
                    _logger?.LogDebug("Send to module ---> " + message);
                    // Unlike SendCtrl, the packet is never wrapped in an MCP frame, and the
                    // caller's timeout applies only to this write; every message is written even
                    // when the token is already cancelled.
                    await _channel.WriteAsync(PacketCreator.CreatePacket(message), timeout);
                    var buffer = pool.Rent(4096);
                    try
                    {
                        var startTime = DateTime.UtcNow;
                        // Draining lasts at most 10 seconds per message, or less if the token is
                        // cancelled; reads use 1000 ms timeouts and their contents are discarded.
                        var timeoutSeconds = 10;

                        while (!token.IsCancellationRequested && (DateTime.UtcNow - startTime).TotalSeconds < timeoutSeconds)
                        {
                            var readChunk = await _channel.ReadAsync(buffer, 1000);
                            // A read of 0 bytes ends draining before the 10 seconds are up.
                            if (readChunk == 0)
                            {
                                break;
                            }
                        }

                        // Throws OperationCanceledException if the token was cancelled, so a
                        // cancelled call never completes normally even after its write went out,
                        // and later messages are not sent.
                        token.ThrowIfCancellationRequested();
                    }
                    finally
                    {
                        pool.Return(buffer);
                    }

                }
            }
        }

        /// <summary>
        /// Парсит результат опроса в активированый конфигурационный режим модуля
        /// </summary>
        /// <param name="response">Ответ от модуля</param>
        /// <returns>Результат операции</returns>
        private static MessagingResult ParseResponseWakeUp(string response)
        {
            var result = MessagingResult.Success();

            // A null line throws AtException instead of returning an error result, so the caller
            // of SendCtrl sees it as an exception.
            if (response == null)
            {
                throw new AtException(MessageType.Error, Resources.ErrorOpenConfMode);
            }

            // The whole first reply line is searched for the marker text, so other text around it
            // is allowed.
            if (response.Contains("tcp sms mode active"))
            {

                return result;
            }

            return MessagingResult.Error(Resources.ErrorFailedOpenConfMode);
        }

        /// <summary>
        /// Парсит результаты выполнения запроса и mcp-заголовков команд ответа
        /// </summary>
        /// <param name="response">Ответ модуля</param>
        /// <param name="message">Запрос(ы)</param>
        /// <returns>Результат парсинга команд ответа и запроса</returns>
        private MessagingResult ParseResponse(List<string> response, string message, int modulePlatform)
        {
            var result = MessagingResult.Success();
            var commandParse = new CommandNameParser();
            // Command names are taken from the request before the CRC line is stripped below, so
            // the count compared with the reply lines is the one the parser returns for the full
            // request.
            var commandNamesResult = commandParse.ExtractCommandsNamesValues(message);

            // Проверка на корректный ответ
            if (response == null)
            {
                throw new AtException(MessageType.Error, Resources.ErrorNoResponseReadWriteCommand);
            }
            if(response.Count == 0)
            {
                return MessagingResult.Error(Resources.ErrorEmptyResult);
            }
            // When counts differ, a first line of "E02" or "E03" maps to its own error, and the
            // E03 error is also used whenever the reply has exactly one line; for example three
            // commands answered by one line give ERR_03_CTRL, while two reply lines starting with
            // neither code give the mismatch error.
            if (commandNamesResult.Count != response.Count)
            {
                if (response[0] == "E02")
                {
                    return MessagingResult.Error(Resources.ERR_02_CTRL);
                }
                else if (response[0] == "E03" || response.Count == 1)
                {
                    return MessagingResult.Error(Resources.ERR_03_CTRL);
                }

                return MessagingResult.Error(Resources.ErrorResponsesAndRequestsDoNotMatch);
            }

            // Объединяем команды и значения для однократной отправки
            var mergeCollerctionResult = new List<string>();

            if (message.Contains("CRC="))
            {
                // Removes a line starting with "CRC=" together with the newline before it, so a
                // CRC line alone does not make a read request look like a write in the "=" test
                // below; for example "A\nCRC=..." becomes "A".
                message = Regex.Replace(message, @"\nCRC=.*$", "", RegexOptions.Multiline);
            }

            // Any "=" left in the request selects the write format; otherwise replies are merged
            // as read answers.
            if (message.Contains("="))
            {
                mergeCollerctionResult = MergeCollectionsWriting(commandNamesResult, response);
            }
            else
            {
                mergeCollerctionResult = MergeCollections(commandNamesResult, response);
            }

            // Handler results are ignored here, so once the counts match this method returns
            // Success whatever the handlers report.
            foreach (var command in mergeCollerctionResult)
            {
                OnOnceSendMessage?.Invoke(null, command, modulePlatform);
            }

            return result;
        }

        /// <summary>
        /// Парсит результат опроса при переводе в неконфигурационный режим
        /// </summary>
        /// <param name="response">Ответ от модуля</param>
        /// <returns>Результат операции</returns>
        private MessagingResult ParseResponseExit(string response)
        {
            var result = MessagingResult.Success();

            if (response == null)
            {
                throw new AtException(MessageType.Error, Resources.ErrorNoResponseCloseConfMode);
            }

            // As with wakeup, the marker may appear anywhere in the first line, and a null line
            // throws AtException.
            if (response.Contains("tcp sms exit"))
            {
                return result;
            }

            return MessagingResult.Error(Resources.ErrorFailedExitConfMode);
        }

        /// <summary>
        /// Закрывает соединение
        /// </summary>
        /// <returns>Результат операции</returns>
        public MessagingResult Close()
        {
            var tcp_result = MessagingResult.Success();

            if (_channel != null)
            {
                // Disconnect is attempted in every state other than Disconnect; a failure is
                // reported only in Message, with the result still Success.
                if (_channel.ConnectionState != ConnectionStates.Disconnect)
                {
                    var tcpOpenResult = _channel.Disconnect();
                    if (tcpOpenResult.ResultCode != ResultCode.Success)
                    {
                        tcp_result.Message = tcpOpenResult.ErrorDescription;
                    }
                }
            }
            return tcp_result;
        }

        /// <summary>
        /// Объединяет 2 листа в лист сторк
        /// </summary>
        /// <param name="commands">Лист с именами команд</param>
        /// <param name="values">Лист со значениями команд</param>
        /// <returns>Лист  объединенных команд</returns>
        public List<string> MergeCollections(List<string> commands, List<string> values)
        {
            // Precondition: values must have at least as many entries as commands, or indexing
            // throws; ParseResponse calls this only with equal counts.
            if (commands == null || values == null)
            {
                throw new ArgumentNullException(Resources.ErrorEmptyListCollections);
            }

            var outerList = new List<string>();

            for (int i = 0; i < commands.Count; i++)
            {
                // A three-character value starting with "E0", such as "E05", is treated as a
                // module error code: it is logged and that command is left out, so the output can
                // be shorter than commands.
                if (values[i].StartsWith("E0") && values[i].Length == 3)
                {
                    var parse = new ParseStatusResponse();
                    _logger?.LogError($"{Resources.ErrorReadingParameter} {commands[i]}: {parse.GetLocalizedErrors(values[i])}");
                }
                else
                {

                    // For example command "X" with value "5" gives "AT+X? +X:5 OK".
                    outerList.Add($"AT+{commands[i]}? +{commands[i]}:{values[i]} OK");
                }
            }

            return outerList;
        }

        public List<string> MergeCollectionsWriting(List<string> commands, List<string> values)
        {
            if (commands == null || values == null)
            {
                throw new ArgumentNullException(Resources.ErrorEmptyListCollections);
            }

            var outerList = new List<string>();

            for (int i = 0; i < commands.Count; i++)
            {
                // No error-code filtering here, and the same count precondition applies; command
                // "X" with value "V" gives "AT+X V".
                outerList.Add("AT+" + commands[i] + " " + values[i]);
            }

            return outerList;
        }
    }
}
