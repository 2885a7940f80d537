using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.Errors;
using Oblatia.Hes.Exchanger.Drivers.CE901.Validators;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Services;

/// <summary>
///     Сервис для выполнения команд на приборе учета и обработки полученных результатов.
/// </summary>
public class CommandExecutor
{
    private readonly Channel _channel;
    private readonly DeviceConfiguration _deviceConfiguration;
    private readonly Runtime _runtime;
    private DeviceCommandMap _commandMap;
    private ResponseValidator _validator;
    private readonly int _iecResendCount;
    private readonly int _iecWaitTime;
    private readonly int _iecMessageDelay;

    public CommandExecutor(Channel channel, DeviceConfiguration deviceConfiguration, Runtime runtime, DeviceCommandMap commandMap)
    {
        _channel = channel;
        _deviceConfiguration = deviceConfiguration;
        _runtime = runtime;
        _commandMap = commandMap;
        _validator = new ResponseValidator(_commandMap);

        // These three values are read once, so changing the configuration later has no effect on
        // an existing executor. Missing keys throw, and text that is not a number makes Convert
        // throw.
        _iecResendCount = Convert.ToInt32(_deviceConfiguration.ProtocolConfig["IEC_RESEND_COUNT"]);
        _iecWaitTime = Convert.ToInt32(_deviceConfiguration.ProtocolConfig["IEC_WAIT_TIME"]);
        _iecMessageDelay = Convert.ToInt32(_deviceConfiguration.ProtocolConfig["IEC_MESSAGE_DELAY"]);
    }

    public void UpdateCommandMap(DeviceCommandMap newMap)
    {
        _commandMap = newMap;
        _validator = new ResponseValidator(_commandMap);
    }

    /// <summary>
    ///     Выполняет указанную команду - производит запись переданных аргументов в канал и попытку чтения ответного сообщения.
    /// </summary>
    /// <param name="command">Команда для выполнения</param>
    /// <param name="token">Токен отмены</param>
    /// <returns></returns>
    public async Task<string> ExecuteRawCommandAsync(string command, CancellationToken token = default)
    {
        // Write, delay and read share a fixed limit of one second, so an IEC_MESSAGE_DELAY of 1000
        // ms or more always ends without a reply.
        var timeoutCts = new CancellationTokenSource();
        timeoutCts.CancelAfter(1000);

        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCts.Token);
        var linkedToken = linkedCts.Token;

        var commandBytes = Encoding.ASCII.GetBytes(command);
        var response = new StringBuilder();

        try
        {
            await _channel.WriteAsync(commandBytes, 0, commandBytes.Length, linkedToken).ConfigureAwait(false);

            // The pause gives the meter time to answer before the read; a timeout here ends like
            // one in the read, without a reply.
            await Task.Delay(_iecMessageDelay, linkedToken);

            linkedToken.ThrowIfCancellationRequested();

            // Reads of at most 256 bytes go on until the reply's end has come, the line gives
            // nothing more or the limit ends them; what came until then is the reply.
            var responseBuffer = new byte[256];
            int bytesRead;
            do
            {
                bytesRead = await _channel.ReadAsync(responseBuffer, linkedToken).ConfigureAwait(false);
                response.Append(Encoding.ASCII.GetString(responseBuffer, 0, bytesRead));
            }
            while (bytesRead > 0 && !IsReplyEnd(response.ToString()));

            return response.ToString();
        }
        catch (OperationCanceledException) when (timeoutCts.IsCancellationRequested
                                                 && !token.IsCancellationRequested)
        {
            return response.ToString();
        }
    }

    /// <summary>
    ///     A reply ends with ETX and its BCC, or with CR LF after the identification "/...", or
    ///     is a lone ACK or NAK.
    /// </summary>
    private static bool IsReplyEnd(string reply) =>
        reply is [LibraryConstants.ACK or LibraryConstants.NAK]
        || reply.Length > 1 && (reply[^2] == LibraryConstants.ETX || reply[0] == '/' && reply.EndsWith("\r\n"));

    /// <summary>
    ///     Выполняет указанную команду с обработкой и логированием ответа.
    /// </summary>
    /// <param name="command">Команда для выполнения</param>
    /// <param name="token">Токен отмены</param>
    /// <returns>Ответ прибора учёта.</returns>
    /// <exception cref="ResponseValidationException">В случае отсутствия подключения к ПУ.</exception>
    /// <exception cref="OperationCanceledException">Если выполнение команды было отменено.</exception>
    /// <exception cref="InvalidOperationException">В случае возникновения иных ошибок.</exception>
    public async Task<string> ExecuteWithRetryAsync(string command, CancellationToken token = default)
    {
        if (!_channel.IsOpen)
        {
            var comPortErrorMessage = LocalizationHelper.Get("Error_COMPort");
            _runtime.LogError(comPortErrorMessage);
            throw new ResponseValidationException(comPortErrorMessage);
        }

        var commandError = LocalizationHelper.Get("Error_CommandExecution");
        Exception? lastException = null;

        // A count of N makes N+1 attempts; for example, IEC_RESEND_COUNT of 2 gives three tries
        // with two waits between them.
        for (var attempt = 0; attempt <= _iecResendCount; attempt++)
        {
            try
            {
                var response = await ExecuteRawCommandAsync(command, token).ConfigureAwait(false);
                _validator.ValidateRawResponse(response, command);
                return response;
            }
            catch (ResponseValidationException ex)
            {
                lastException = ex;

                var logMessage = LocalizationHelper.Get("Log_Attempt");
                _runtime.LogError($"{logMessage} {attempt + 1}: {ex.Message}");
            }
            catch (OperationCanceledException)
            {
                _runtime.LogWarning(LocalizationHelper.Get("Error_Cancel"));
                throw;
            }
            catch (Exception ex)
            {
                // Unexpected errors are retried too, and are wrapped so the final message carries
                // the command error prefix.
                lastException = new InvalidOperationException(commandError + ": " + ex.Message, ex);
            }

            // There is no wait after the last attempt, so a failure is reported right away.
            if (attempt < _iecResendCount)
            {
                await Task.Delay(_iecWaitTime, token);
            }
        }

        var resultMessage = lastException?.Message ?? commandError;

        _runtime.LogError(resultMessage);
        // Whatever the last error was, the caller always gets a ResponseValidationException.
        throw new ResponseValidationException(resultMessage);
    }

    /// <summary>
    ///     Выполняет команду прибора учёта с добавлением байта контрольной суммы (BCC) в конец, если она предусмотрена решением
    ///     ГНМЦМ ВНИИМС.
    /// </summary>
    /// <param name="command">Команд с контрольной суммой к выполнению.</param>
    /// <param name="token">Маркер для проверки отмены.</param>
    /// <returns></returns>
    public Task<string> ExecuteCommandWithBccAsync(string command, CancellationToken token = default)
    {
        var instructionWithBcc = ControlCodeCalculation.AppendBcc(command);

        return ExecuteWithRetryAsync(instructionWithBcc, token);
    }

}
