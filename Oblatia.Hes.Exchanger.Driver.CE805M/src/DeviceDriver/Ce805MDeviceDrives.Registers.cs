#region Files Name

//Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver/Ce805MDeviceDrives.Registers.cs

#endregion

#region Using Directives


using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.StateSCI;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

#endregion

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
    /// <summary>
    /// Запись параметров устройства
    /// </summary>
    public async Task<TcpServerParams> WriteTcpServerParams(TcpServerParams parameter, CancellationToken token = default)
    {
        // The caller's TcpServerParams is wrapped in a write-register model, which CMD_W_REG then
        // wraps as a write command. Every write method in this class has this two-layer shape, and
        // every read method wraps a parameterless register model in CMD_R_REG instead.
        CEAR_TCP_SERVER_PARAMS_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        // Protocol.buildCommand returns the request bytes directly without awaiting, so the token
        // plays no part until the exchange below.
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        // The token reaches only SendAndReceiveAsync, so cancellation can interrupt the exchange
        // itself. Nothing here catches exceptions, so a failed or cancelled exchange propagates to
        // the caller and the decoding steps below never run.
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        // The same cmdModel instance that built the request is handed to GetRegisterData, so
        // extraction is tied to the command actually sent. Every register method in this class
        // passes 0 as the last argument.
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        // The result is decoded from the device's reply rather than echoed from the parameter, so
        // the caller sees what the device reports after the write.
        CEAR_TCP_SERVER_PARAMS_ANSWER answer = new(respondDate); return answer.Answer;
    }

    /// <summary>
    /// Чтение конфигурации допустимых хешей прошивок. 
    /// </summary>
    public async Task<CEAC_R_CONFIG_HASHES_Answer> ReadHashConfiguration(CancellationToken cToken)
    {
        // This command needs neither a register model nor a CMD_R_REG wrapper: the command object
        // itself is passed to buildCommand.
        CEAC_R_CONFIG_HASHES cmd = new();
        Memory<byte> command = Protocol.buildCommand(cmd);
        // cToken has no default value, unlike the token in every other method here, so callers
        // must pass one explicitly.
        Memory<byte> respond = await SendAndReceiveAsync(command, cToken);
        // The reply is parsed by ParseToUspdProtocolLayer with the request object instead of
        // GetRegisterData, and the whole answer object is returned rather than an extracted Answer
        // value.
        return new CEAC_R_CONFIG_HASHES_Answer(Protocol.ParseToUspdProtocolLayer(cmd, respond));
    }

    /// <summary>
    /// Чтение ID объекта
    /// </summary>
    /// <param name="token"></param>
    /// <returns></returns>
    public async Task<string> ReadObjectId(CancellationToken token = default)
    {
        // The read register model takes no arguments; only the CMD_R_REG wrapper marks the request
        // as a read.
        REG_OBJECT_ID register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        // Reading and writing the object ID both use REG_OBJECT_ID_ANSWER, so the payload is
        // decoded into a string the same way in both directions.
        REG_OBJECT_ID_ANSWER answer = new(respondDate); return answer.Answer;
    }

    /// <summary>
    /// Запись ID объекта
    /// </summary>
    public async Task<string> WriteObjectId(string parameter, CancellationToken token = default)
    {
        // The string goes to the write register model as given; this method applies no length or
        // content check to it.
        REG_OBJECT_ID_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        // The returned ID is decoded from the device's reply to the write, which lets a caller
        // compare it with the string it sent.
        REG_OBJECT_ID_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение ID УСПД
    /// </summary>
    public async Task<string> ReadUspdId(CancellationToken token = default)
    {
        REG_USPD_ID register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_USPD_ID_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись ID УСПД
    /// </summary>
    public async Task<string> WriteUspdId(string parameter, CancellationToken token = default)
    {
        // As in WriteObjectId, the string reaches the register model unchecked here, and the reply
        // is decoded by the same REG_USPD_ID_ANSWER type that ReadUspdId uses.
        REG_USPD_ID_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_USPD_ID_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение сетевого адреса УСПД.
    /// </summary>
    public async Task<byte> ReadUspdAddr(CancellationToken token = default)
    {
        // The address is returned as a byte, so the decoded value lies in the range 0 to 255.
        REG_USPD_ADDR register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_USPD_ADDR_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись сетевого адреса УСПД
    /// </summary>
    public async Task<byte> WriteUspdAddr(byte parameter, CancellationToken token = default)
    {
        // Because the parameter is a byte, an address outside 0 to 255 cannot be passed. The
        // returned address is whatever the device's reply to the write decodes to.
        REG_USPD_ADDR_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_USPD_ADDR_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение таймаута сессии
    /// </summary>
    public async Task<byte> ReadSessionTimeout(CancellationToken token = default)
    {
        // The session timeout is carried as a single byte in both directions, so it ranges from 0
        // to 255 in the device's unit.
        REG_SESSION_TIMEOUT register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_SESSION_TIMEOUT_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись таймаута сессии
    /// </summary>
    public async Task<byte> WriteSessionTimeout(byte parameter, CancellationToken token = default)
    {
        // The write and the read share REG_SESSION_TIMEOUT_ANSWER, so a value that is written and
        // then read back goes through identical decoding.
        REG_SESSION_TIMEOUT_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_SESSION_TIMEOUT_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение прямого доступа устрйоства
    /// </summary>
    public async Task<DirectInterfaceAccess> ReadDirectAccess(CancellationToken token = default)
    {
        // The answer class turns the register payload into a DirectInterfaceAccess object; this
        // method only forwards its Answer.
        REG_DIRECT_ACCESS register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_DIRECT_ACCESS_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись прямого доступа устрйоства
    /// </summary>
    public async Task<DirectInterfaceAccess> WriteDirectAccess(DirectInterfaceAccess parameter, CancellationToken token = default)
    {
        // The DirectInterfaceAccess argument is handed to the register model as is, with no
        // validation in this method.
        REG_DIRECT_ACCESS_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_DIRECT_ACCESS_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение управляющей уставки пропуска медленных, не совпадающих с PPS меток.
    /// </summary>
    public async Task<byte> ReadMwdiMaxTimeDiff(CancellationToken token = default)
    {
        // The setpoint is a single byte from 0 to 255 and is read through the same pipeline as the
        // other byte registers.
        REG_MWDI_MAX_TIME_DIFF register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_MWDI_MAX_TIME_DIFF_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись управляющей уставки пропуска медленных, не совпадающих с PPS меток.
    /// </summary>
    public async Task<byte> WriteMwdiMaxTimeDiff(byte parameter, CancellationToken token = default)
    {
        // The returned setpoint is decoded from the device's reply using the same answer type as
        // ReadMwdiMaxTimeDiff.
        REG_MWDI_MAX_TIME_DIFF_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        REG_MWDI_MAX_TIME_DIFF_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение приоритета используемого интерфейса
    /// </summary>
    public async Task<InterfacesPriorityEnum> ReadInterfacesPriority(CancellationToken token = default)
    {
        // The answer class maps the payload to InterfacesPriorityEnum; this method only forwards
        // that value.
        CEAR_INTERFACES_PRIORITY register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        CEAR_INTERFACES_PRIORITY_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись приоритета используемого интерфейса
    /// </summary>
    public async Task<InterfacesPriorityEnum> WriteInterfacesPriority(InterfacesPriorityEnum parameter, CancellationToken token = default)
    {
        // The enum value goes to the write register model. The returned priority comes from the
        // device's reply, decoded by the same answer type as the read.
        CEAR_INTERFACES_PRIORITY_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        CEAR_INTERFACES_PRIORITY_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение настроек Ethernet
    /// </summary>
    public async Task<NetworkSettings> ReadEthernetParameters(CancellationToken token = default)
    {
        // The Ethernet settings come back as a NetworkSettings object that
        // CEAR_ETHERNET_PARAMETERS_ANSWER builds from the register payload.
        CEAR_ETHERNET_PARAMETERS register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        CEAR_ETHERNET_PARAMETERS_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись настроек Ethernet
    /// </summary>
    public async Task<NetworkSettings> WriteEthernetParameters(NetworkSettings parameter, CancellationToken token = default)
    {
        // The write and the read share CEAR_ETHERNET_PARAMETERS_ANSWER, so the returned
        // NetworkSettings reflects the device's reply rather than the object passed in.
        CEAR_ETHERNET_PARAMETERS_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        CEAR_ETHERNET_PARAMETERS_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Чтение настроек WIFI
    /// </summary>
    public async Task<WifiSettings> ReadWifiParameters(CancellationToken token = default)
    {
        // This read register type is written with its full name because its namespace is not among
        // this file's using directives, while the write type below resolves without it.
        Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Новая_папка.CEAR_WIFI_PARAMETERS register = new();
        CMD_R_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        CEAR_WIFI_PARAMETERS_ANSWER answer = new(respondDate); return answer.Answer;
    }


    /// <summary>
    /// Запись настроек WIFI
    /// </summary>
    public async Task<WifiSettings> WriteWifiParameters(WifiSettings parameter, CancellationToken token = default)
    {
        CEAR_WIFI_PARAMETERS_WRITE register = new(parameter);
        CMD_W_REG cmdModel = new(register);
        Memory<byte> command = Protocol.buildCommand(cmdModel);
        Memory<byte> respond = await SendAndReceiveAsync(command, token);
        Memory<byte> respondDate = Protocol.GetRegisterData(respond, cmdModel, 0);
        // Both Wi-Fi methods decode through CEAR_WIFI_PARAMETERS_ANSWER, so reading and writing
        // return WifiSettings built the same way.
        CEAR_WIFI_PARAMETERS_ANSWER answer = new(respondDate); return answer.Answer;
    }

}
