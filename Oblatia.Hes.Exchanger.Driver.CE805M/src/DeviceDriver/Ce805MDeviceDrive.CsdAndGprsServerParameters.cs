/*
 * Reads and writes a device's CSD and GPRS server settings, one register exchange per method. Each
 * method builds a request parameter object and wraps it in CMD_R_REG for reads or CMD_W_REG for
 * writes. It serializes the command with Protocol.buildCommand and exchanges the bytes through
 * SendAndReceiveAsync. Protocol.GetRegisterData then extracts the register payload for that same
 * command, and a matching *_ANSWER type turns it into a typed result. Write methods return what
 * the device's reply decodes to, not the argument passed in, so callers can compare the two to
 * confirm the write. The methods keep no state of their own between calls.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_DOMAIN_NAME;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_CHANELPINGTIME;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDREREQUEST;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDTIMEOUT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERIP;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERPORT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SYSTEMADDR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SIM_CHG_MAX_TRIES;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using System.Net;


namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
	public partial class Ce805MDeviceDrive
	{

		//--------------------------------------------------------- CSD --------------------------------------------------------

		/// <summary>CSD. Сброс таймаута на неактивность</summary>
		public async Task<byte> ReadCsdParsInactivityRestartTimeout(CancellationToken token = default)
		{
			// The CSD register covers several settings, so a read names one with a
			// CsdParameterCode; this read selects the inactivity restart timeout.
			var Parameter = new CEAR_CSD_PARS(CsdParameterCode.InactivityRestartTimeout);
			var command = new CMD_R_REG(Parameter);

			// Serializes the command into the outgoing frame; this step is synchronous and ignores
			// the token.
			var buff = Protocol.buildCommand(command);
			// The token reaches only the send/receive step, so cancelling aborts the wait for the
			// reply and not the building or the parsing.
			var rcvArray = await SendAndReceiveAsync(buff, token);
			// GetRegisterData is passed the same command instance that was sent, so the reply is
			// decoded for that request; the answer type decodes the payload as a byte.
			return new CEAR_CSD_PARS_ANSWER<byte>(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>CSD. Сброс таймаута на неактивность</summary>
		public async Task<byte> WriteCsdParsInactivityRestartTimeout(byte parameter, CancellationToken token = default)
		{
			// Unlike the read, the write constructor gets only the new value and no
			// CsdParameterCode.
			var Parameter = new CEAR_CSD_PARS_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			// The payload is kept in a local because its length is needed for the slice below.
			var registerData = Protocol.GetRegisterData(rcvArray, command);
			// The CSD write reply is decoded after skipping its first byte. Slice(1, Length - 1)
			// keeps every byte after the first, so a 3-byte payload passes bytes 1 and 2 to the
			// answer parser. An empty payload has no offset 1 to start from, so the slice cannot
			// succeed.
			return new CEAR_CSD_PARS_ANSWER<byte>(registerData.Slice(1, registerData.Length - 1)).Answer;
		}

		/// <summary>CSD. Протокол обмена</summary>
		public async Task<CommunicationProtocol> ReadCsdParsCommunicationProtocol(CancellationToken token = default)
		{
			// Same register as the timeout read, but this CsdParameterCode selects the exchange
			// protocol, and the answer is decoded as a CommunicationProtocol value.
			var Parameter = new CEAR_CSD_PARS(CsdParameterCode.CommunicationProtocol);
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new CEAR_CSD_PARS_ANSWER<CommunicationProtocol>(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>CSD. Протокол обмена</summary>
		public async Task<CommunicationProtocol> WriteCsdParsCommunicationProtocol(CommunicationProtocol parameter, CancellationToken token = default)
		{
			// The value is handed to the CSD write constructor, which is given no parameter code,
			// the same way as the byte-valued timeout write.
			var Parameter = new CEAR_CSD_PARS_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			var registerData = Protocol.GetRegisterData(rcvArray, command);
			// As with the timeout write, the first reply byte is skipped before decoding, so the
			// same non-empty payload rule applies.
			return new CEAR_CSD_PARS_ANSWER<CommunicationProtocol>(registerData.Slice(1, registerData.Length - 1)).Answer;
		}


		//--------------------------------------------------------- GPRS -------------------------------------------------------

		/// <summary>Адрес системного сервера</summary>
		public async Task<IPAddress> ReadGprsSystemAddr(CancellationToken token = default)
		{
			// The GPRS registers each hold one value, so their request objects take no selector
			// code, unlike the CSD register.
			var Parameter = new REG_GPRS_SYSTEMADDR();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SYSTEMADDR_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Адрес системного сервера</summary>
		public async Task<IPAddress> WriteGprsSystemAddr(IPAddress parameter, CancellationToken token = default)
		{
			// The address is handed to the write request unchanged; its encoding is left to
			// REG_GPRS_SYSTEMADDR_WRITE.
			var Parameter = new REG_GPRS_SYSTEMADDR_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			// GPRS write replies are decoded from the whole payload with no leading byte skipped,
			// unlike the CSD writes above.
			return new REG_GPRS_SYSTEMADDR_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>IP - адрес сервера</summary>
		public async Task<IPAddress> ReadGprsServerIp(CancellationToken token = default)
		{
			var Parameter = new REG_GPRS_SERVERIP();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVERIP_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>IP - адрес сервера</summary>
		public async Task<IPAddress> WriteGprsServerIp(IPAddress parameter, CancellationToken token = default)
		{
			var Parameter = new REG_GPRS_SERVERIP_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVERIP_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Доменное имя</summary>
		public async Task<string> ReadDomainName(CancellationToken token = default)
		{
			// The domain name register returns text, and CEAR_DOMAIN_NAME_ANSWER turns its payload
			// into the string.
			var Parameter = new CEAR_DOMAIN_NAME();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new CEAR_DOMAIN_NAME_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Доменное имя</summary>
		public async Task<string> WriteDomainName(string parameter, CancellationToken token = default)
		{
			// The string goes to the write request as given; any length limit or encoding is
			// handled inside CEAR_DOMAIN_NAME_WRITE.
			var Parameter = new CEAR_DOMAIN_NAME_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new CEAR_DOMAIN_NAME_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Порт сервера</summary>
		public async Task<UInt16> ReadGprsServerPort(CancellationToken token = default)
		{
			// The port is read as an unsigned 16-bit value, which covers the full TCP/UDP port
			// range of 0 to 65535.
			var Parameter = new REG_GPRS_SERVERPORT();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVERPORT_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Порт сервера</summary>
		public async Task<UInt16> WriteGprsServerPort(UInt16 parameter, CancellationToken token = default)
		{
			var Parameter = new REG_GPRS_SERVERPORT_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVERPORT_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Таймаут ожидания сообщения с сервера</summary>
		public async Task<UInt16> ReadGprsServCmdTimeout(CancellationToken token = default)
		{
			// The timeout is returned as the raw UInt16 the answer type decodes; this method
			// applies no unit conversion.
			var Parameter = new REG_GPRS_SERVCMDTIMEOUT();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVCMDTIMEOUT_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Таймаут ожидания сообщения с сервера</summary>
		public async Task<UInt16> WriteGprsServCmdTimeout(UInt16 parameter, CancellationToken token = default)
		{
			var Parameter = new REG_GPRS_SERVCMDTIMEOUT_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVCMDTIMEOUT_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Количество повторных запросов сообщения с сервера</summary>
		public async Task<byte> ReadGprsServCmdRerequest(CancellationToken token = default)
		{
			// The rerequest count fits in a single byte, so values are limited to 0–255.
			var Parameter = new REG_GPRS_SERVCMDREREQUEST();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVCMDREREQUEST_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Количество повторных запросов сообщения с сервера</summary>
		public async Task<byte> WriteGprsServCmdRerequest(byte parameter, CancellationToken token = default)
		{
			var Parameter = new REG_GPRS_SERVCMDREREQUEST_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_SERVCMDREREQUEST_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Период пинга канала</summary>
		public async Task<UInt16> ReadGprsChanelPingTime(CancellationToken token = default)
		{
			// The ping period is also a raw UInt16, passed through without scaling.
			var Parameter = new REG_GPRS_CHANELPINGTIME();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_CHANELPINGTIME_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Период пинга канала</summary>
		public async Task<UInt16> WriteGprsChanelPingTime(UInt16 parameter, CancellationToken token = default)
		{
			// The write returns the period decoded from the reply, so a caller can check that the
			// device accepted the value.
			var Parameter = new REG_GPRS_CHANELPINGTIME_WRITE(parameter);
			var command = new CMD_W_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			return new REG_GPRS_CHANELPINGTIME_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}

		/// <summary>Максимальное количество попыток смены SIM-карты</summary>
		public async Task<byte> ReadGprsSimChgMaxTries(CancellationToken token = default)
		{
			// The SIM change limit is a single byte register, read with the same build, send,
			// extract and decode sequence as the other GPRS settings.
			var Parameter = new REG_GPRS_SIM_CHG_MAX_TRIES();
			var command = new CMD_R_REG(Parameter);

			var buff = Protocol.buildCommand(command);
			var rcvArray = await SendAndReceiveAsync(buff, token);
			// The payload is extracted for this exact read command before
			// REG_GPRS_SIM_CHG_MAX_TRIES_ANSWER decodes it to a byte.
			return new REG_GPRS_SIM_CHG_MAX_TRIES_ANSWER(Protocol.GetRegisterData(rcvArray, command)).Answer;
		}
	}
}
