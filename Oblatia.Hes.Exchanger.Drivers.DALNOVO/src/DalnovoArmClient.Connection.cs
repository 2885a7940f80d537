using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
    public partial class DalnovoArmClient
    {
        private const byte dc1 = 0x11;
        private const byte dc2 = 0x12;

        // client socket
        private Socket _clientSocket;
        private Runtime _runtime;

        /// <summary>
        /// Connect to server DALNOVO application
        /// </summary>
        /// <param name="serverArmEndPoint">DALNOVO any apllication endpoint</param>
        /// <param name="username">accound username</param>
        /// <param name="password">accound password</param>
        /// <returns></returns>
        public bool ConnectToServer(IPEndPoint serverArmEndPoint, string username, string password, CancellationToken cancellationToken)
		{
			return ConnectToServerAsync(serverArmEndPoint, username, password, cancellationToken).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Connect to server DALNOVO application
		/// </summary>
		/// <param name="serverArmEndPoint">DALNOVO any apllication endpoint</param>
		/// <param name="username">accound username</param>
		/// <param name="password">accound password</param>
		/// <returns></returns>
		public async ValueTask<bool> ConnectToServerAsync(IPEndPoint serverArmEndPoint, string username, string password, CancellationToken cancellationToken = default)
		{
			// BEGIN CONNECT
			Socket clientSocket = new Socket(serverArmEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			_pendingCount = 0;

			await clientSocket.ConnectAsync(serverArmEndPoint, cancellationToken);

			// FORM LOG_ON PACKET
			byte[] logOnPacket = DalnovoPacketBuilder.BuildPacket(MessageType.CMD_LOGON,
															   Encoding.ASCII.GetBytes($"{username}\0{password}\0"));

			// SEND REQUEST
			await SendAsync(clientSocket, logOnPacket, cancellationToken);

			// RECEIVE RESPONSE
			DalnovoPacket? response = await ReceiveDalnovoPacket(clientSocket, cancellationToken);

			// RESPONSE PROCESSING
			if (response is not null && response.Value.MessageType == MessageType.CMD_ACK)
			{
				// CLOSE PREVIOUS CONNECTION IF ANY
				_clientSocket?.Close();
				_clientSocket?.Dispose();

				// MARK AS ACTIVE
				_clientSocket = clientSocket;

				return true;
			}
			else if (response is not null && response.Value.MessageType == MessageType.CMD_NAK)
			{
				uint errorCode = BitConverter.ToUInt32(response.Value.Payload.Slice(2).ToArray());
				clientSocket.Dispose();
				throw new Exception($"Error : {Humanize((ErrorCode)errorCode)}");
			}

			clientSocket.Dispose();
			return false;
		}

		/// <summary>
		/// Connect logically to device system address
		/// </summary>
		/// <param name="systemAddress">device address</param>
		/// <returns></returns>
		public uint ConnectToDevice(uint systemAddress, string serialNumber, TimeSpan timeout, CancellationToken cancellationToken)
		{
			using CancellationTokenSource cts = new CancellationTokenSource(timeout);
			using CancellationTokenSource lcts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cts.Token);
			return ConnectToDeviceAsync(systemAddress, serialNumber, lcts.Token).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Connect logically to device system address
		/// </summary>
		/// <param name="systemAddress">device address</param>
		/// <returns></returns>
		public async ValueTask<uint> ConnectToDeviceAsync(uint systemAddress, string serialNumber, CancellationToken cancellationToken = default)
		{
			ThrowIfClientSocketIsNotConnected();

			if (systemAddress == 0 && string.IsNullOrWhiteSpace(serialNumber))
			{
				throw new ArgumentException("System address or serial number required");
			}

			// FORM DAC_CONTROL
			byte[] dacControll = DalnovoPacketBuilder.CreateDACControl(dc2, systemAddress, serialNumber);

			// SEND REQUEST
			await SendAsync(_clientSocket, dacControll, cancellationToken);

			// RECEIVE RESPONSE
			DalnovoPacket? response = await ReceiveDalnovoPacket(_clientSocket, cancellationToken);

			// RESPONSE PROCESSING
			if (response is not null && response.Value.MessageType == MessageType.CMD_ACK)
			{
				bool hasSysAddressInResponse = response.Value.Payload.Length == 6;

				return hasSysAddressInResponse
					? GetSystemAddressFromPayload(response.Value.Payload.Slice(2))
					: systemAddress;
			}
			else if (response is not null && response.Value.MessageType == MessageType.CMD_NAK)
			{
				uint errorCode = BitConverter.ToUInt32(response.Value.Payload.Slice(2).ToArray());
				throw new Exception($"Error : {Humanize((ErrorCode)errorCode)}");
			}

			return 0;
		}

		/// <summary>
		/// Disconnect logically from device system address
		/// </summary>
		/// <param name="systemAddress">device address</param>
		/// <returns></returns>
		public bool DisconnectFromDevice(uint systemAddress, TimeSpan timeout)
		{
			using (var cts = new CancellationTokenSource(timeout))
			{
				bool res = false;
				var task = Task.Run(async () =>
				{
					res = await DisconnectFromDeviceAsync(systemAddress, cts.Token);
				});

				task.Wait();
				return res;
			};
		}

		/// <summary>
		/// Disconnect logically from device system address
		/// </summary>
		/// <param name="systemAddress">device address</param>
		/// <returns></returns>
		public async ValueTask<bool> DisconnectFromDeviceAsync(uint systemAddress, CancellationToken cancellationToken = default)
        {
            ThrowIfClientSocketIsNotConnected();

            if (systemAddress == 0)
                return false;

            // FORM DISCONNECT_CONTROL
            byte[] message = DalnovoPacketBuilder.CreateDACControl(dc1, systemAddress, "");

            // SEND REQUEST
            await SendAsync(_clientSocket, message, cancellationToken);

            // RECEIVE RESPONSE
            DalnovoPacket? response = await ReceiveDalnovoPacket(_clientSocket, cancellationToken);

			// RESPONSE PROCESSING
			return response is not null && response.Value.MessageType == MessageType.CMD_ACK;
        }

		/// <summary>
		/// Disconnect from AnyServer
		/// </summary>
		public void Disconnect()
		{
			var task = Task.Run(async () => await DisconnectAsync());
			task.Wait();
		}

		/// <summary>
		/// Disconnect from AnyServer
		/// </summary>
		public async ValueTask DisconnectAsync(CancellationToken cancellationToken = default)
		{
			ThrowIfClientSocketIsNotConnected();

            // FORM LOG_OFF PACKET
            byte[] logoff = DalnovoPacketBuilder.BuildPacket(MessageType.CMD_LOGOFF);

			// SEND REQUEST
			await SendAsync(_clientSocket, logoff, cancellationToken);

			_clientSocket?.Dispose();

			_clientSocket = null;
		}
	}
}
