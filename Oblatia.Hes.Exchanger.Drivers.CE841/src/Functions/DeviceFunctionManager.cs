/*
 * Offers operator functions on a device: forwarding a payload to a slave node, an echo test of a
 * slave node, and adding or removing slave nodes in the controller. Forward and echo each read the
 * master node address first, then send a JSON array of master address, slave address and hex
 * payload, waiting up to the configured forward wait time. Add and remove share
 * ProcessBatchesAsync, which validates every address, splits the list into groups and sends one
 * command per group, built by a factory the caller supplies. Device failures are reported through
 * the runtime log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CE841.Services;
using CcoCommand = Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands.CcoCommand;

namespace Oblatia.Hes.Exchanger.Drivers.CE841.Functions
{
    // Предоставляет пользовательские функции устройства.
    public class DeviceFunctionManager
    {
        private readonly CommandExecutor _commandExecutor;
        private readonly Runtime _runtime;
        private readonly DeviceConfiguration _deviceConfiguration;
        /// <summary>
        /// Passed as the wait argument only to the forward and echo commands; the master-address
        /// reads and the batch commands omit it and get whatever the executor applies without one.
        /// </summary>
        private readonly TimeSpan _ccoForwardDataWaitTime;
        /// <summary>
        /// Inclusive bounds, in bytes, for a randomly generated payload: 1 and 600 pass, 0 and 601
        /// are rejected.
        /// </summary>
        private const int MinPayload = 1;
        private const int MaxPayload = 600;
        /// <summary>
        /// Maximum addresses per node command; 45 addresses go out as batches of 20, 20 and 5.
        /// </summary>
        private const int batchSize = 20;

        // Конструктор DeviceFunctionManager.
        public DeviceFunctionManager(CommandExecutor commandExecutor, Runtime runtime, DeviceConfiguration deviceConfiguration)
        {
            _commandExecutor = commandExecutor;
            _runtime = runtime;
            _deviceConfiguration = deviceConfiguration;
            // Parsed with the invariant "c" format, so "00:00:30" means 30 seconds; a value not in
            // that format makes the constructor throw a FormatException.
            _ccoForwardDataWaitTime = TimeSpan.ParseExact(_deviceConfiguration.ProtocolConfig["CCO_FORWARD_DATA_WAIT_TIME"], "c", CultureInfo.InvariantCulture);
        }

        // Проверка достижимости узлов связи.
        public async Task<string> ExecuteForwardDataAsync(string slaveAddress, long? payloadLength = null, string payloadHex = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrWhiteSpace(slaveAddress))
            {
                throw new ArgumentNullException(nameof(slaveAddress));
            }

            // At least one source of payload is required: an explicit hex string or a length for
            // random bytes.
            if (payloadLength == null && string.IsNullOrWhiteSpace(payloadHex))
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_Payload"));
            }

            // The length range is checked only when no hex string is given; if hex is supplied,
            // payloadLength is ignored.
            if (string.IsNullOrWhiteSpace(payloadHex) && payloadLength.HasValue && payloadLength.Value is < MinPayload or > MaxPayload)
            {
                throw new ArgumentOutOfRangeException(nameof(payloadLength), LocalizationHelper.Get("Error_PayloadLength"));
            }

            if (!string.IsNullOrWhiteSpace(payloadHex))
            {
                // Each byte needs two hex digits, so "ABC" is rejected. These argument checks run
                // before the try block, so their exceptions are thrown without being logged.
                if (payloadHex.Length % 2 != 0)
                {
                    throw new ArgumentException(LocalizationHelper.Get("Error_PayloadLength"));
                }

                foreach (var c in payloadHex)
                {
                    if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')))
                    {
                        throw new ArgumentException(LocalizationHelper.Get("Error_Payload"));
                    }
                }
            }

            // Cancellation and IOException are logged and rethrown wrapped with a localized
            // message and the original as inner exception; any other exception is logged and
            // rethrown unchanged.
            try
            {
                // The master address is read again on every call and becomes the first element of
                // the forwarded array.
                var masterRead = await _commandExecutor.SendAndReceiveWithRetryAsync(new GetMasterNodeAddressCommand(), cancellationToken).ConfigureAwait(false);

                if (masterRead == null)
                {
                    var error = LocalizationHelper.Get("Error_DeviceTimeout");
                    _runtime.LogError(error, memberName: "ExecuteForwardDataAsync");

                    return null;
                }

                if (!masterRead.IsSuccess)
                {
                    _runtime.LogError(masterRead.Error ?? "", memberName: "ExecuteForwardDataAsync");
                    return null;
                }

                // The address is whatever Data.ToString() yields; a blank result stops the call
                // with null.
                var  masterAddress = masterRead?.Data?.ToString();

                if (string.IsNullOrWhiteSpace(masterAddress))
                {
                    _runtime.LogError(LocalizationHelper.Get("Error_MasterAddress"), memberName: "ExecuteForwardDataAsync");
                    return null;
                }

                string payloadHexValue;
                if (!string.IsNullOrWhiteSpace(payloadHex))
                {
                    // Uppercased so an explicit payload has the same letter case as the random one
                    // produced below.
                    payloadHexValue = payloadHex.ToUpperInvariant();
                }
                else
                {
                    // payloadLength is non-null here because the checks above reject a blank hex
                    // string without a length. With length 3 the random bytes become, say,
                    // "1F-A0-03" from BitConverter and "1FA003" after removing the dashes.
                    byte[] requestData = new byte[payloadLength.Value];
                    System.Security.Cryptography.RandomNumberGenerator.Fill(requestData);
                    payloadHexValue = BitConverter.ToString(requestData).Replace("-", "");
                }

                // The order is fixed: master address, slave address, payload hex.
                string[] jsonArray = [masterAddress, slaveAddress, payloadHexValue];
                string jsonPayload = System.Text.Json.JsonSerializer.Serialize(jsonArray);

                var forwardResponse = await _commandExecutor.SendAndReceiveWithRetryAsync(new ForwardDataLongMessageCommand(jsonPayload), cancellationToken, _ccoForwardDataWaitTime).ConfigureAwait(false);

                if (forwardResponse == null)
                {
                    var error = LocalizationHelper.Get("Error_DeviceTimeout");
                    _runtime.LogError(error, memberName: "ExecuteForwardDataAsync");
                    return null;
                }

                if (!forwardResponse.IsSuccess)
                {
                    _runtime.LogError(forwardResponse.Error ?? "", memberName: "ExecuteForwardDataAsync");
                    return null;
                }

                // The reply is turned into a readable string by its runtime type: a confirmation
                // with its wait time, a denial with its numeric and named status, the long-message
                // response itself, or the type name of anything else.
                switch (forwardResponse.Data)
                {
                    case ConfirmResponse confirmResponse:
                        return $"Confirm: WaitTimeSeconds={confirmResponse.WaitTimeSeconds}";
                    case DenyResponse denyResponse:
                        return $"Deny: ErrorStatus={(int)denyResponse.ErrorStatus} ({denyResponse.ErrorStatus})";
                    case ForwardDataLongMessageResponse dataResponse:
                        return $"DataResponse: {dataResponse}";
                    default:
                        return $"Unknown response type: {forwardResponse.Data.GetType().Name}";
                }
            }
            catch (OperationCanceledException ex)
            {
                var error = LocalizationHelper.Get("Error_Cancel");
                _runtime.LogWarning(error, memberName: "ExecuteForwardDataAsync");
                throw new OperationCanceledException(error, ex);
            }
            catch (IOException ex)
            {
                var error = LocalizationHelper.Get("Error_DeviceTimeout");
                _runtime.LogError(error, memberName: "ExecuteForwardDataAsync");
                throw new IOException(error, ex);
            }
            catch (Exception)
            {
                var error = LocalizationHelper.Get("Error_Unexpected");
                _runtime.LogError(error, memberName: "ExecuteForwardDataAsync");
                throw;
            }
        }

        // Эхо-тест узла связи: узел возвращает посланные ему случайные байты (AFN 05H F19).
        public async Task<bool> ExecutePingEchoAsync(string slaveAddress, long payloadLength, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrWhiteSpace(slaveAddress))
                throw new ArgumentNullException(nameof(slaveAddress));
            // Unlike forwarding, the echo always sends random bytes, so the length is mandatory
            // and always range-checked.
            if (payloadLength is < MinPayload or > MaxPayload)
                throw new ArgumentOutOfRangeException(nameof(payloadLength), LocalizationHelper.Get("Error_PayloadLength"));

            var masterRead = await _commandExecutor.SendAndReceiveWithRetryAsync(new GetMasterNodeAddressCommand(), cancellationToken).ConfigureAwait(false);
            // A null reply and an unsuccessful reply both leave masterAddress null; the log then
            // prefers the reply's own error text over the generic message.
            var masterAddress = masterRead is { IsSuccess: true } ? masterRead.Data?.ToString() : null;
            if (string.IsNullOrWhiteSpace(masterAddress))
            {
                _runtime.LogError(masterRead?.Error ?? LocalizationHelper.Get("Error_MasterAddress"));
                return false;
            }

            byte[] requestData = new byte[payloadLength];
            System.Security.Cryptography.RandomNumberGenerator.Fill(requestData);
            // Convert.ToHexString yields uppercase hex without separators, the same form
            // ExecuteForwardDataAsync builds.
            string jsonPayload = JsonSerializer.Serialize(new[] { masterAddress, slaveAddress, Convert.ToHexString(requestData) });

            var response = await _commandExecutor.SendAndReceiveWithRetryAsync(new PingEchoCommand(jsonPayload), cancellationToken, _ccoForwardDataWaitTime).ConfigureAwait(false);
            if (response == null)
                _runtime.LogError(LocalizationHelper.Get("Error_DeviceTimeout"));
            // The result is true only for a non-null reply with IsSuccess set; this method does
            // not itself compare any returned bytes with requestData. Exceptions from the executor
            // are not caught here and reach the caller.
            return response?.IsSuccess == true;
        }

        // Добавляет узлы связи в контроллер.
        public async Task ExecuteAddNodeAsync(IEnumerable<string> nodeAddresses, CancellationToken cancellationToken = default)
        {
            // sentCount counts addresses in batches the device accepted, totalAttempted counts all
            // validated addresses; partial success, such as 25 of 45, still logs as info.
            var (sentCount, totalAttempted) = await ProcessBatchesAsync(nodeAddresses, batch => new AddSlaveNodeCommand(batch), cancellationToken).ConfigureAwait(false);

            if (sentCount > 0)
            {
                _runtime.LogInfo(string.Format(LocalizationHelper.Get("Info_AddCorrectAddresses"), sentCount, totalAttempted));
            }
            else
            {
                _runtime.LogError(LocalizationHelper.Get("Error_AddNode"));
            }
        }

        // Удаляет узлы связи из контроллера.
        public async Task ExecuteRemoveNodeAsync(IEnumerable<string> nodeAddresses, CancellationToken cancellationToken = default)
        {
            // Same batching path as adding, differing only in the command each batch is wrapped
            // in.
            var (sentCount, totalAttempted) = await ProcessBatchesAsync(nodeAddresses, batch => new RemoveSlaveNodeCommand(batch), cancellationToken).ConfigureAwait(false);

            if (sentCount > 0)
            {
                _runtime.LogInfo(string.Format(LocalizationHelper.Get("Info_RemoveCorrectAddresses"), sentCount, totalAttempted));
            }
            else
            {
                _runtime.LogError(LocalizationHelper.Get("Error_RemoveNode"));
            }
        }

        // Обрабатывает пакеты SlaveNode: валидация, разбивка батчами, отправка через указанную фабрику команд.
        // Возвращает количество успешно отправленных адресов (всего и валидных).
        private async Task<(int sentCount, int totalValid)> ProcessBatchesAsync(IEnumerable<string> nodeAddresses, Func<List<SlaveNodeInfo>, CcoCommand> commandFactory, CancellationToken cancellationToken = default)
        {
            if (nodeAddresses == null)
            {
                throw new ArgumentNullException(nameof(nodeAddresses));
            }

            // One to twelve digits with nothing else, so "000123" passes while "12a", "" and a
            // 13-digit string fail; without RegexOptions.ECMAScript, \d also accepts non-ASCII
            // Unicode digits.
            var addrRegex = new Regex(@"^\d{1,12}$", RegexOptions.Compiled);

            // Validation is all-or-nothing: one bad address throws before any batch is sent.
            // Duplicates are neither removed nor reported, and nodeAddresses is enumerated again
            // below.
            var invalid = nodeAddresses.Where(a => string.IsNullOrWhiteSpace(a) || !addrRegex.IsMatch(a)).ToList();

            if (invalid.Any())
            {
                var error = string.Format(LocalizationHelper.Get("Error_InvalidAddresses"), invalid.Count);
                _runtime.LogError(error, memberName: nameof(ProcessBatchesAsync));
                throw new ArgumentException(error);
            }

            // An empty sequence passes validation, the loop below never runs, and (0, 0) is
            // returned, which the callers log as an error.
            var nodes = nodeAddresses.Select(addr => new SlaveNodeInfo { Address = addr }).ToList();
            int totalValid = nodes.Count;
            int totalSent = 0;
            int batchIndex = 0;

            for (int i = 0; i < nodes.Count; i += batchSize)
            {
                try
                {
                    // Cancellation is checked before each batch, so a cancel between batches stops
                    // the remaining ones.
                    cancellationToken.ThrowIfCancellationRequested();

                    batchIndex++;

                    var batch = nodes.Skip(i).Take(batchSize).ToList();
                    var batchCount = batch.Count;

                    _runtime.LogInfo(string.Format(LocalizationHelper.Get("Info_BatchSending"), batchIndex, batchCount));

                    var command = commandFactory(batch);

                    // Each batch uses the executor's retry logic; a null reply or an unsuccessful
                    // one skips the batch with continue, and later batches are still sent.
                    var response = await _commandExecutor.SendAndReceiveWithRetryAsync(command, cancellationToken).ConfigureAwait(false);

                     if (response == null)
                    {
                        var error = LocalizationHelper.Get("Error_DeviceTimeout");
                        _runtime.LogError(string.Format(LocalizationHelper.Get("Error_BatchSending"), batchIndex, error), memberName: nameof(ProcessBatchesAsync));
                        continue;
                    }

                    if (!response.IsSuccess)
                    {
                        _runtime.LogError(string.Format(LocalizationHelper.Get("Error_BatchSending"), batchIndex, response.Error), memberName: nameof(ProcessBatchesAsync));
                        continue;
                    }

                    // Counted only after the device accepted the batch, so failed batches never
                    // add to the total.
                    totalSent += batchCount;
                    _runtime.LogInfo(string.Format(LocalizationHelper.Get("Info_BatchSendingSuccess"), batchIndex, batchCount));
                }
                catch (OperationCanceledException ex)
                {
                    var error = LocalizationHelper.Get("Error_Cancel");
                    _runtime.LogWarning(error, memberName: nameof(ProcessBatchesAsync));
                    throw new OperationCanceledException(error, ex);
                }
                catch (IOException)
                {
                    var error = LocalizationHelper.Get("Error_DeviceTimeout");
                    _runtime.LogError(string.Format(LocalizationHelper.Get("Error_BatchSending"), batchIndex, error), memberName: nameof(ProcessBatchesAsync));
                }
                catch (Exception ex)
                {
                    _runtime.LogError(string.Format(LocalizationHelper.Get("Error_BatchSending"), batchIndex, ex.Message), memberName: nameof(ProcessBatchesAsync));
                }
            }

            // With 45 addresses and only the second batch failing, the result is (25, 45).
            return (totalSent, totalValid);
        }
    }
}
