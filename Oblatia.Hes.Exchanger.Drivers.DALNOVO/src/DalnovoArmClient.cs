/*
 * Sends and receives framed packets with the server over the one TCP socket kept in _clientSocket.
 * Outgoing device data is wrapped into a DAC packet, and the server answers with ACK or NAK.
 * Incoming bytes are scanned one at a time by a ChannelLevelStateMachine until it yields a whole
 * frame. Every byte sent or received passes through the Runtime hooks first. Socket errors are
 * handed to Runtime.HandleException and become -1. Bytes read past the end of one frame stay at
 * the start of _receiveBuffer, counted by _pendingCount, so the next receive starts from them;
 * connecting to the server resets that count to zero.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DALNOVO.Properties;
using Oblatia.Hes.Exchanger.Drivers.Common;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using static Oblatia.Hes.Exchanger.Drivers.DALNOVO.DalnovoArmClient;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
    public partial class DalnovoArmClient
    {
        /// <summary>
        /// Bytes waiting unread in the socket's receive queue, or -1 while no socket is stored, as
        /// before logon or after DisconnectAsync clears it.
        /// </summary>
        public int Avalibale => _clientSocket?.Available ?? -1;

        /// <summary>
        /// One buffer is shared by every receive on this instance. Frames are assembled in place
        /// and leftover bytes are moved to its start, so two receives running at once would
        /// interleave their bytes here.
        /// </summary>
        private readonly byte[] _receiveBuffer = new byte[5010];

        /// <summary>
        /// Bytes read after the last returned packet; they start the next packet.
        /// </summary>
        private int _pendingCount;

        /// <summary>
        /// Every send, receive and error path reads _runtime anew, so a new value takes effect on
        /// the next call.
        /// </summary>
        internal Runtime Runtime
        {
            get => _runtime;
            set => _runtime = value;
        }

        /// <summary>
        /// runtime must be non-null, because the send, receive and error paths call it without a
        /// check.
        /// </summary>
        public DalnovoArmClient(Runtime runtime)
        {
            _runtime = runtime;
        }

        /// <summary>
        /// Send block of data to device
        /// </summary>
        /// <param name="systemAddress">device DALNOVO system address</param>
        /// <param name="data">block of data, maybe 7E2 or 7E1</param>
        /// <param name="timeout">timeout</param>
        /// <param name="use7e1">send block of data like 7E1, not 7E2</param>
        /// <returns></returns>
		public int SendToDevice(uint systemAddress, Memory<byte> data, TimeSpan timeout, bool use7e1 = false)
        {
            using CancellationTokenSource cts = new CancellationTokenSource(timeout);
            // The timeout becomes a token that cancels the socket calls. A cancelled read is
            // handled like any other socket error, so a timeout shows up as -1 rather than an
            // exception when HandleException returns.
            return SendToDeviceAsync(systemAddress, data, use7e1, cts.Token).GetAwaiter().GetResult();
        }

        public async ValueTask<int> SendToDeviceAsync(uint systemAddress, Memory<byte> data, bool use7e1 = false, CancellationToken cancellationToken = default)
        {
            ThrowIfClientSocketIsNotConnected();

            // Every exception in this block, including the one built from a NAK, goes to
            // HandleException, and the method then falls through to -1.
            try
            {
                if (use7e1)
                {
                    // The conversion works through ref, so the DAC packet and the length returned
                    // on ACK both use the converted block.
                    Utils.Apply7E1(ref data);
                }

                byte[] dac = DalnovoPacketBuilder.CreateDAC(systemAddress, data);
                await SendAsync(_clientSocket, dac, cancellationToken);

                var response = await ReceiveDalnovoPacket(_clientSocket, cancellationToken);
                if (response is not null && response.Value.MessageType == MessageType.CMD_ACK)
                {
                    return data.Length;
                }
                else if (response is not null && response.Value.MessageType == MessageType.CMD_NAK)
                {
                    // The NAK payload carries the error code in bytes 2 to 5. BitConverter reads
                    // them in the machine's byte order, so on a little-endian machine 05 00 00 00
                    // gives 5.
                    uint errorCode = BitConverter.ToUInt32(response.Value.Payload.Slice(2).ToArray());
                    throw new Exception($"Error : {Humanize((ErrorCode)errorCode)}");
                }
            }
            catch (Exception ex)
            {
                _runtime.HandleException(ex);
            }

            // Reached on a null response, on any other message type, or after a handled exception.
            return -1;
        }

        /// <summary>
        /// Receive response packet from device
        /// </summary>
        /// <param name="systemAddress">device DALNOVO system address</param>
        /// <param name="timout">read timeout</param>
        /// <returns>packet payload</returns>
		public byte[] ReceiveFromDevice(uint systemAddress, TimeSpan timout)
        {
            using CancellationTokenSource cts = new CancellationTokenSource(timout);
            // A cancelled or failed read gives an empty array, not an exception, when
            // HandleException returns.
            return ReceiveFromDeviceAsync(systemAddress, cts.Token).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Receive response packet from device
        /// </summary>
        /// <param name="systemAddress">device DALNOVO system address</param>
        /// <returns>packet payload</returns>
        public async ValueTask<byte[]> ReceiveFromDeviceAsync(uint systemAddress, CancellationToken cancellationToken = default)
        {
            ThrowIfClientSocketIsNotConnected();

            var packet = await ReceiveDalnovoPacket(_clientSocket, cancellationToken);
            // A DAC payload is a four-byte little-endian system address followed by the device
            // data, so a 4-byte payload returns an empty array.
            if (packet is not null && packet.Value.MessageType == MessageType.CMD_DAC)
            {
                uint sa = GetSystemAddressFromPayload(packet.Value.Payload.Slice(0, 4));
                if (sa == systemAddress)
                {
                    return packet.Value.Payload.Slice(4).ToArray();
                }
                else
                {
                    // Unlike in SendToDeviceAsync, exceptions here are not caught and reach the
                    // caller.
                    throw new Exception("Server return response from another device");
                }
            }
            else if (packet is not null && packet.Value.MessageType == MessageType.CMD_NAK)
            {
                uint errorCode = BitConverter.ToUInt32(packet.Value.Payload.Slice(2).ToArray());
                throw new Exception($"Error : {Humanize((ErrorCode)errorCode)}");
            }

            // Returned on a null packet (closed, failed or cancelled read) and on any other
            // message type.
            return Array.Empty<byte>();
        }

        /// <summary>
        /// Receive DALNOVO packet from network stream
        /// </summary>
        /// <param name="socket">client socket</param>
        /// <returns>receivet packet info</returns>
        private async ValueTask<DalnovoPacket?> ReceiveDalnovoPacket(Socket socket, CancellationToken cancellationToken = default)
        {
            // Frame detection state starts over on each call. Bytes carried over in _pendingCount
            // already sit at index 0, so they are scanned first.
            ChannelLevelStateMachine csm = new ChannelLevelStateMachine();
            int pos = 0; // first byte of transmission
            do
            {
                // Pending bytes are used before any socket read. For example, 7 pending bytes are
                // scanned as if they had just been read into positions 0 to 6.
                int readed = _pendingCount > 0 ? _pendingCount : await ReceiveAsync(socket, _receiveBuffer.AsMemory().Slice(pos), cancellationToken);
                _pendingCount = 0;
                // A count of 0 means the peer closed the connection and -1 means a handled error;
                // both end the call with null.
                if (readed <= 0)
                {
                    break;
                }

                for (int i = pos; i < pos + readed; i++)
                {
                    if (csm.Check(_receiveBuffer[i], out ReadOnlyMemory<byte> message))
                    {
                        // Example: pos 0, 20 bytes read, and a frame ending at i = 12 gives 0 + 20
                        // - 12 - 1 = 7 pending bytes (13 to 19), which are moved to the front.
                        _pendingCount = pos + readed - i - 1;
                        _receiveBuffer.AsSpan(i + 1, _pendingCount).CopyTo(_receiveBuffer);
                        // The message is a type byte, the payload and two trailing CRC bytes, so a
                        // 10-byte message gives payload bytes 1 to 7 and CRC bytes 8 and 9.
                        return new DalnovoPacket
                        {
                            MessageType = (MessageType)message.Span[0],
                            Payload = message.Slice(1, message.Length - 2 - 1),
                            CRC16 = message.Slice(message.Length - 2, 2)
                        };
                    }
                }

                // No frame was found yet, so the next read appends after the bytes already
                // scanned.
                pos += readed;

            } while (!cancellationToken.IsCancellationRequested);

            return null;
        }

        /// <summary>
        /// Receive block of bytes from network stream
        /// </summary>
        /// <param name="socket">client socket</param>
        /// <param name="buffer">receive buffer</param>
        /// <returns>count of received bytes</returns>
		private async ValueTask<int> ReceiveAsync(Socket socket, Memory<byte> buffer, CancellationToken cancellationToken = default)
        {
            try
            {
                int readed = await socket.ReceiveAsync(buffer, cancellationToken);
                if (readed > 0)
                {
                    ReadOnlyMemory<byte> received = buffer.Slice(0, readed);
                    // Only the bytes actually received are passed to the hook, not the whole free
                    // part of the buffer.
                    _runtime.OnDataReceived(ref received);
                }

                return readed;
            }
            catch (Exception ex)
            {
                // Exceptions, including cancellation, go to the hook and become -1, which
                // ReceiveDalnovoPacket treats as the end of data.
                _runtime.HandleException(ex);
            }

            return -1;
        }

        /// <summary>
        /// Send request to DALNOVO Server Application
        /// </summary>
        /// <param name="socket">client socket</param>
        /// <param name="message">DALNOVO packet</param>
        private async ValueTask<int> SendAsync(Socket socket, ReadOnlyMemory<byte> message, CancellationToken cancellationToken = default)
        {
            try
            {
                // The hook gets the message by ref and may replace it; whatever it leaves there is
                // what gets sent.
                _runtime.OnDataSend(ref message);
                return await socket.SendAsync(message, cancellationToken);
            }
            catch (Exception ex)
            {
                _runtime.HandleException(ex);
            }
            return -1;
        }

        /// <summary>
        /// Throw if client socket not connected to server
        /// </summary>
        private void ThrowIfClientSocketIsNotConnected()
        {
            // This only checks that a logon stored a socket; a socket the peer has since closed
            // still passes.
            if (_clientSocket == null)
            {
                throw new InvalidOperationException("Socket not connected");
            }
        }

        /// <summary>
        /// Parse system address from payload
        /// </summary>
        /// <param name="payload">block of response bytes</param>
        private static uint GetSystemAddressFromPayload(ReadOnlyMemory<byte> payload)
        {
            // Decodes little-endian: bytes 01 02 03 04 give 0x04030201. The first shift, applied
            // while sa is still zero, has no effect.
            uint sa = 0;
            sa <<= 8;
            sa |= payload.Span[3];
            sa <<= 8;
            sa |= payload.Span[2];
            sa <<= 8;
            sa |= payload.Span[1];
            sa <<= 8;
            sa |= payload.Span[0];

            return sa;
        }

        private string Humanize(ErrorCode error)
        {
            // A code outside these cases makes the switch expression throw
            // SwitchExpressionException.
            return error switch
            {
                ErrorCode.ERR_NOERROR => Resources.ERR_NOERROR,
                ErrorCode.ERR_INTERNAL => Resources.ERR_INTERNAL,
                ErrorCode.ERR_INCORRECTPACKET => Resources.ERR_INCORRECTPACKET,
                ErrorCode.ERR_TOOBIGPACKET => Resources.ERR_TOOBIGPACKET,
                ErrorCode.ERR_DRIVERERROR => Resources.ERR_DRIVERERROR,
                ErrorCode.ERR_DACBUSY => Resources.ERR_DACBUSY,
                ErrorCode.ERR_DACNOTRESP => Resources.ERR_DACNOTRESP,
                ErrorCode.ERR_DACERROR => Resources.ERR_DACERROR,
                ErrorCode.ERR_CONFIGBUSY => Resources.ERR_CONFIGBUSY,
                ErrorCode.ERR_DUPLICATED => Resources.ERR_DUPLICATED,
                ErrorCode.ERR_INTEGRITY => Resources.ERR_INTEGRITY,
                ErrorCode.ERR_READONLY => Resources.ERR_READONLY,
                ErrorCode.ERR_SYSADDRISCLIENT => Resources.ERR_SYSADDRISCLIENT,
                ErrorCode.ERR_NOTAUTHORIZED => Resources.ERR_NOTAUTHORIZED,
                ErrorCode.ERR_BADUSER => Resources.ERR_BADUSER,
            };
        }

        /// <summary>
        /// Payload and CRC16 are slices of the state machine's message, so building a packet copies
        /// no bytes.
        /// </summary>
        private struct DalnovoPacket
        {
            public MessageType MessageType;
            public ReadOnlyMemory<byte> Payload;
            public ReadOnlyMemory<byte> CRC16;
        }
    }
}
