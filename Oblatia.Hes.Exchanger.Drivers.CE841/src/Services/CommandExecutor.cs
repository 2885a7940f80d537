/*
 * Sends framed commands over a channel and waits for the matching reply, with optional retries.
 * SendAndReceiveWithRetryAsync repeats SendAndReceiveAsync. That method builds the frame through
 * the protocol handler, writes it, and reads bytes into a buffer. TryExtractFrame cuts that buffer
 * into checked frames until one carries the command's sequence number. A timeout yields null
 * rather than an exception, so callers can tell it apart from their own cancellation. Wait time
 * and retry count are read from the device configuration once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Handlers;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.BaseResponces;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.Hes.Exchanger.Drivers.CE841.Services
{
    public class CommandExecutor
    {
        private readonly Channel _channel;
        private readonly Runtime _runtime;
        private readonly CcoProtocolHandler _protocolHandler;
        private readonly DeviceConfiguration _deviceConfiguration;
        /// <summary>
        /// Deadline for one attempt to get a reply; a call can replace it through overrideWait.
        /// </summary>
        private readonly TimeSpan _ccoWaitTime;
        /// <summary>
        /// Number of extra attempts after the first; a value of 2 means three sends in total.
        /// </summary>
        private readonly int _ccoResendCount;

        public CommandExecutor(
            Channel channel,
            CcoProtocolHandler protocolHandler,
            DeviceConfiguration deviceConfiguration,
            Runtime runtime)
        {
            _channel = channel;
            _protocolHandler = protocolHandler;
            _deviceConfiguration = deviceConfiguration;
            // The "c" format is the invariant TimeSpan form, e.g. "00:00:05" for five seconds; a
            // value in another form makes ParseExact throw here, at construction.
            _ccoWaitTime = TimeSpan.ParseExact(_deviceConfiguration.ProtocolConfig["CCO_WAIT_TIME"], "c", System.Globalization.CultureInfo.InvariantCulture);
            _ccoResendCount = Convert.ToInt32(_deviceConfiguration.ProtocolConfig["CCO_RESEND_COUNT"]);
            _runtime = runtime;
        }

        /// <summary>
        /// Отправка команды и ожидание ответа (без ретраев)
        /// </summary>
        /// <param name="command">Команда</param>
        /// <param name="cancellationToken">Токен отмены</param>
        /// <returns>Ответ команды</returns>
        public async Task<CommandResponse> SendAndReceiveAsync(CcoCommand command, CancellationToken cancellationToken, TimeSpan? overrideWait = null)
        {
            byte[] sendBuffer = _protocolHandler.BuildFullFrame(command);

            // A separate source lets the catch tell an expired deadline from cancellation by the
            // caller; both feed one linked token used for the write, the reads and the delay.
            var timeoutCts = new CancellationTokenSource();
            timeoutCts.CancelAfter(overrideWait ?? _ccoWaitTime);
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
                cancellationToken, timeoutCts.Token);
            var linkedToken = linkedCts.Token;

            await _channel.WriteAsync(sendBuffer, 0, sendBuffer.Length, linkedToken).ConfigureAwait(false);

            // Holds bytes across reads, since one read may carry part of a frame, several frames,
            // or noise.
            var accumulatedBytes = new List<byte>();
            var readBuffer = new byte[4096];

            while (!linkedToken.IsCancellationRequested)
            {
                try
                {
                    int bytesRead = await _channel.ReadAsync(readBuffer, linkedToken).ConfigureAwait(false);
                    if (bytesRead > 0)
                    {
                        for (int i = 0; i < bytesRead; i++)
                            accumulatedBytes.Add(readBuffer[i]);

                        // Drains every complete frame now buffered; frames with another sequence
                        // number are dropped.
                        while (TryExtractFrame(accumulatedBytes, out var frameBytes))
                        {
                            // Byte 9 of the whole frame, counted from the 0x68 start byte, is
                            // compared with the command's sequence number.
                            if (frameBytes[9] == command.SequenceNumber)
                            {
                                return _protocolHandler.ParseResponse(command, frameBytes);
                            }
                        }
                    }
                    else
                    {
                        // A zero-byte read brings no data; the short pause keeps the loop from
                        // spinning.
                        await Task.Delay(10, linkedToken).ConfigureAwait(false);
                    }
                }
                catch (OperationCanceledException)
                {
                    // A timeout alone returns null; if the caller's token is also cancelled, the
                    // exception propagates.
                    if (timeoutCts.IsCancellationRequested && !cancellationToken.IsCancellationRequested)
                        return null; // timeout
                    throw;
                }
            }

            // Reached when the token is cancelled between iterations without a throw; the same
            // rule as in the catch applies.
            if (timeoutCts.IsCancellationRequested && !cancellationToken.IsCancellationRequested)
                return null; // timeout

            throw new OperationCanceledException();
        }

        /// <summary>
        /// Finds the first valid frame in the buffer, returns it, and removes it together with any
        /// bytes before it. Layout: 0x68, a two-byte little-endian total length L, a type byte, L-6
        /// payload bytes, a checksum, then 0x16. With L = 8 the payload sits at offsets 4–5, the
        /// checksum at 6 and 0x16 at 7.
        /// </summary>
        private static bool TryExtractFrame(List<byte> accumulatedBytes, out byte[] frame)
        {
            frame = null;

            if (accumulatedBytes == null || accumulatedBytes.Count == 0)
                return false;

            int startIndex = 0;

            while (startIndex < accumulatedBytes.Count)
            {
                int i = startIndex;

                if (accumulatedBytes[i] != 0x68)
                {
                    startIndex++;
                    continue;
                }

                int available = accumulatedBytes.Count - i;
                // Too few bytes to read the length yet: stop and leave the buffer untouched so a
                // later read can complete it.
                if (available < 3)
                    break;

                int lengthOffset = i + 1;
                ushort rawLength = (ushort)(accumulatedBytes[lengthOffset] | (accumulatedBytes[lengthOffset + 1] << 8));

                // A length under 6 cannot hold start, length, type, checksum and end, so this 0x68
                // is treated as noise and the scan moves on by one byte.
                if (rawLength < 6 || rawLength > ushort.MaxValue)
                {
                    startIndex++;
                    continue;
                }

                // The whole declared frame has not arrived yet, so the scan waits for more reads.
                if (available < rawLength)
                    break;

                int endIndex = i + rawLength - 1;

                if (accumulatedBytes[endIndex] != 0x16)
                {
                    startIndex++;
                    continue;
                }

                int typeOffset = i + 3;
                int payloadOffset = i + 4;
                int payloadLength = rawLength - 6;
                int checksumOffset = endIndex - 1;

                if (payloadLength < 0 || checksumOffset <= payloadOffset - 1)
                {
                    startIndex++;
                    continue;
                }

                // The checksum is the byte sum mod 256 of the type and payload; type 0x41 with
                // payload 0x01 0x02 gives 0x44.
                byte checksum = 0;
                checksum += accumulatedBytes[typeOffset];
                for (int j = 0; j < payloadLength; j++)
                    checksum += accumulatedBytes[payloadOffset + j];

                if (accumulatedBytes[checksumOffset] != checksum)
                {
                    startIndex++;
                    continue;
                }

                frame = accumulatedBytes.Skip(i).Take(rawLength).ToArray();
                int removeCount = i + rawLength;
                // Removing from index 0 also discards the noise skipped before the frame.
                accumulatedBytes.RemoveRange(0, removeCount);
                return true;
            }

            // When no frame is found, the buffer is capped: past 65536 bytes only the last three
            // are kept, enough for a start byte and its two length bytes.
            if (accumulatedBytes.Count > 65536)
            {
                int keepSize = 3;
                int removeCount = accumulatedBytes.Count - keepSize;
                if (removeCount > 0)
                    accumulatedBytes.RemoveRange(0, removeCount);
            }

            return false;
        }

        /// <summary>
        /// Отправка команды с ретраями
        /// </summary>
        public async Task<CommandResponse> SendAndReceiveWithRetryAsync(CcoCommand command, CancellationToken token = default, TimeSpan? overrideWait = null)
        {
            string attemptMsg = LocalizationHelper.Get("Info_Attempt");
            string deviceTimeoutMsg = LocalizationHelper.Get("Error_DeviceTimeout");
            string executeCommandErrorMsg = LocalizationHelper.Get("Error_ExecuteCommand");

            CommandResponse lastResponse = null;

            // Runs _ccoResendCount + 1 attempts in total.
            for (int attempt = 0; attempt <= _ccoResendCount; attempt++)
            {
                try
                {
                    var response = await SendAndReceiveAsync(command, token, overrideWait).ConfigureAwait(false);

                    // null means the deadline passed with no matching reply.
                    if (response == null)
                    {
                        _runtime.LogError($"{attemptMsg} {attempt + 1}: {deviceTimeoutMsg}");
                        lastResponse = null;
                    }
                    else if (!response.IsSuccess)
                    {
                        string error = response.Error;
                        _runtime.LogError($"{attemptMsg} {attempt + 1}: {error}");
                        // Kept so that, if the final attempt also fails this way, the device's
                        // error reply goes back to the caller instead of null.
                        lastResponse = response;
                    }
                    else
                    {
                        return response;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is not retried.
                    throw;
                }
                catch (Exception ex)
                {
                    // Other failures, such as channel or parse errors, are logged and count as one
                    // attempt.
                    _runtime.LogError($"{attemptMsg} {attempt + 1}: {ex.Message}");
                    lastResponse = null;
                }

                // A 200 ms pause separates attempts, with none after the last; the pause itself
                // honours the token.
                if (attempt < _ccoResendCount)
                    await Task.Delay(200, token).ConfigureAwait(false);
            }

            string failedMsg = LocalizationHelper.Get("Error_AllAttemptsFailed");
            _runtime.LogError(string.Format(failedMsg, _ccoResendCount + 1));

            // lastResponse reflects only the final attempt: a timeout or exception there returns
            // null even if earlier attempts got replies.
            if (lastResponse != null && !lastResponse.IsSuccess)
                return lastResponse;

            return null;
        }
    }
}
