using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Authorization;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;
using Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions;
using System.Text;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_PROF_TIME_PERIOD;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
    public Channel Channel;
    internal CE_A_Settings Settings { get; private set; }
    private String _username_auth = string.Empty;
    private String _password_auth = string.Empty;
    public readonly UspdProtocol Protocol;
    public UInt32 ResponseTimeout { get; set; } = 60;

    public Ce805MDeviceDrive(Channel channel, string userName, string password, CE_A_Settings ceaSettings)
    {
        Channel = channel;
        // A null settings object is replaced with defaults, so Settings is never null after
        // construction.
        Settings = ceaSettings ?? new CE_A_Settings();
        _username_auth = userName;
        _password_auth = password;

        Protocol = new UspdProtocol();
    }

    private Byte _seedReqCount = 1;
    public async Task<CMD_GET_SEED_ANSWER> GetSeedAsync(Byte _seedReqCount, CancellationToken token = default)
    {
        var cmdModel = new CMD_GET_SEED(_seedReqCount);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var result = new CMD_GET_SEED_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));
        // A mismatched counter means the reply belongs to a different seed request, so it is
        // rejected rather than used for login.
        if (result.RequestCounter != _seedReqCount)
        {
            {
                throw new WrongAnswerSeedReqCounterException($"Отправлено {nameof(_seedReqCount)}: {_seedReqCount}," +
                                                                $"Получено {nameof(_seedReqCount)}: {result.RequestCounter}");
            }
        }

        return result;
    }

#if CE805M_REPEATS // repeat of LoginAsync; the fuller one in LoginRelayStatesAccountingGroups fetches a seed when none is given and sends the session timeout
    public async Task<UserPermissions> LoginAsync(
       String username, String password,
       Memory<byte> seedBytes = default, Byte seedReqCount = 1,
       CancellationToken token = default)
    {
        var cmdModel = new CMD_LOGIN(username, password, seedBytes, seedReqCount);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var loginLayer = Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes);
        var result = new CMD_LOGIN_ANSWER(loginLayer).UserPermissions;
        return result;
    }
#endif

    public async Task<bool> LogoutAsync(CancellationToken token = default)
    {
        var cmdModel = new CMD_LOGOUT();
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var layer = Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes);
        // Logout is treated as successful only when the parsed protocol layer is empty.
        return layer.IsEmpty;
    }

    public async Task<UserPermissions> OpenSessionAsync(CancellationToken token = default)
    {
        CMD_GET_SEED_ANSWER seedCommadAsnswer = null;

        _seedReqCount = 1;
        try
        {
            // The seed request counter is reset to 1 for every new session; GetSeedAsync rejects a
            // reply whose counter differs.
            seedCommadAsnswer = await GetSeedAsync(_seedReqCount, token);

            // Login must follow the seed request because it uses the seed the device just
            // returned.
            return await LoginAsync(_username_auth, _password_auth, seedCommadAsnswer.PseudoRandomNamber, 1, token);
        }
        catch (InnerUSPDErrorException e)
        {
            // When the device reports the user as no longer valid, the session and channel are
            // closed before the error is rethrown; other device errors leave the channel open.
            if (e.ErrorCode == BscErr.srvUserNoLongerValid)
            {
                await CloseSessionAndChannelAsync(token);
            }

            throw e;
        }
    }

    public async Task<bool> CloseSessionAndChannelAsync(CancellationToken token = default)
    {
        var res = await LogoutAsync(token);

        // Logout runs before the channel is closed because it needs the channel; if logout throws,
        // the channel is not closed.
        await DisconnectAsync(token);
        

        return res;
    }

    internal async Task DisconnectAsync(CancellationToken token = default)
    {
        // Channel.Close runs on a thread-pool thread; the token is not passed to it, so closing
        // cannot be cancelled.
        await Task.Run(() =>
        {
            Channel.Close();
        });
    }

    public async Task<CMD_R_TIME_ANSWER> ReadTimeAsync(CancellationToken token = default)
    {
        var cmdModel = new CMD_R_TIME();
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        return new CMD_R_TIME_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));

    }

    internal async Task<DateTime> WriteTimeAsync(DateTime time, CancellationToken token = default)
    {
        var cmdModel = new CMD_W_TIME(time);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        // The device echoes the time it set, returned as UTC.
        return new CMD_W_TIME_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes)).DateTimeUTC;

    }

    /// <summary>
    /// The device returns the correction it actually applied, which the caller can compare with the
    /// requested offset in seconds.
    /// </summary>
    public async Task<sbyte> CorrectTimeAsync(sbyte seconds, CancellationToken token = default)
    {
        var cmdModel = new CMD_CORR_TIME(seconds);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        return new CMD_CORR_TIME_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes)).CorrectionOffest;
    }

    public async Task<string> GetSerialNumber(CancellationToken token = default)
    {
        var regModel = new REG_SN();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        // Register data at index 0 is decoded as UTF-8 text; the result keeps whatever padding
        // bytes the device includes.
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }

    public async Task<string> ReadVersionAsync(CancellationToken token = default)
    {
        var regModel = new REG_VERSION();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }


    public async Task<string> ReadDateBuildVersionAsync(CancellationToken token = default)
    {
        var regModel = new REG_BUILD();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }


    public async Task<string> ReadDateBuildApplVersionAsync(CancellationToken token = default)
    {
        // The build date of application 1 is requested; the same id is passed both into the
        // register request and as the index used to pick its data from the reply.
        Byte hesesApplID = 1;
        var regModel = new REG_BUILD(new[] { hesesApplID });
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, hesesApplID);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }

    public async Task<string> GetDeviceType(CancellationToken token = default)
    {
        var regModel = new REG_DEV_TYPE();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }


    public async Task<string> GetDeviceName(CancellationToken token = default)
    {
        var regModel = new REG_DEV_NAME();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return Encoding.UTF8.GetString(answerRegs.ToArray());
    }

    // Read countt of client connected devices
    public async Task<UInt16> ReadSCICountAsync(CancellationToken token = default)
    {
        var cmdModel = new CEAC_R_CONFIG_SUMMARY();
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        return new CEAC_R_CONFIG_SUMMARY_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes)).CountSCSI;
    }

    private async Task<Memory<byte>> SendAndReceiveAsync(
    Memory<byte> cmd,
    CancellationToken userToken = default)
    {
        // The timeout token is created before the drain, write and Task.Delay steps, so
        // ResponseTimeout (seconds, default 60) bounds the whole exchange, not each read. Example:
        // with 60, a reply arriving 61 s after entry is reported as a timeout.
        using var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(ResponseTimeout));

        try
        {
            userToken.ThrowIfCancellationRequested();
            // 1. Очистка буфера (чтение мусора)
            using (var clearCts = new CancellationTokenSource(50)) // Фиксированное время на очистку
            {
                try
                {
                    // Stale bytes are drained for a fixed 50 ms so that a late reply to an earlier
                    // command is not parsed as the answer to this one. Cancellation of this read
                    // is expected and swallowed.
                    await Channel.ReadAsync(System.Buffers.ArrayPool<byte>.Shared.Rent(4098), clearCts.Token);
                }
                catch (OperationCanceledException ) { /* Нормально */ }
            }
            
            // 2. Отправка команды
            var buffer = cmd.ToArray();
            // The write uses only the caller's token, so a stalled write is not cut off by
            // ResponseTimeout.
            await Channel.WriteAsync(buffer, 0, cmd.Length, userToken).ConfigureAwait(false);

            // 3. Чтение ответа
            byte[] responseBuffer = new Byte[4098];
            // 4. Активное чтение с таймаутом
            int readed = 0;
            do
            {
                // The 100 ms pause before each read gives the device time to answer; it uses the
                // timeout token, so an expired timeout also ends the wait here.
                await Task.Delay(100, timeoutCts.Token).ConfigureAwait(false);
                // Only one read that returns at least one byte is taken; a frame split across
                // several reads is not reassembled here, so everything after the first non-empty
                // chunk is left in the channel.
                readed = await Channel.ReadAsync(responseBuffer, timeoutCts.Token).ConfigureAwait(false);
            }
            while (readed == 0);

            // The reply is cut after the last byte equal to 3, taken as the frame terminator.
            // Bytes after it, including the unused tail of the 4098-byte buffer, are dropped. If
            // no 3 is present, FindLastIndex returns -1 and the range becomes [..0], an empty
            // reply.
            int lastByteIndex = Array.FindLastIndex(responseBuffer, el => el == 3);
            Memory<byte> responseMemory = responseBuffer[..(lastByteIndex + 1)];

            // 5. Возврат результата
            return responseMemory;
        }
        catch (OperationCanceledException)
        {
            // Both the user token and the timeout surface as OperationCanceledException; the user
            // token is checked first so a user cancel is never reported as a device timeout.
            if (userToken.IsCancellationRequested)
            {
                // Операция отменена пользователем
                throw new UserOperationCanceledException("Операция отменена пользователем", userToken);
            }

            // Устройство не ответило 
            throw new DeviceResponseTimeOutException(ResponseTimeout, $"Устройство не ответило за {ResponseTimeout}секунд");
        }
    }

    public async Task<CEAC_DIRECT_ACCESS_CONTROL_ANSWER> DirectAccessControl(
        DirectAccessControl accessControl,
        CancellationToken token = default)
    {

        var cmdModel = new CEAC_DIRECT_ACCESS_CONTROL(
            accessControl.Action, accessControl.SlaveInterface, accessControl.Timeout, accessControl.ByteToByteInterval);

        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        return new CEAC_DIRECT_ACCESS_CONTROL_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));
    }
    public async Task<CEAC_R_DIRECT_ACCESS_STATE_ANSWER> CheckDirectAccessState(CancellationToken token = default)
    {
        var cmdModel = new CEAC_R_DIRECT_ACCESS_STATE();
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        return new CEAC_R_DIRECT_ACCESS_STATE_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));
    }

    public async Task<InterfaceSettings> ReadInterface(PhysInterfaceType parameter, CancellationToken token = default)
    {
        var regModel = new REG_INTERFACE(parameter);
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return new REG_INTERFACE_ANSWER(answerRegs).Answer;
    }

    public async Task<InterfaceSettings> WriteInterface(InterfaceSettings parameter, CancellationToken token = default)
    {
        var regModel = new REG_INTERFACE_WRITE(parameter);
        var cmdModel = new CMD_W_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        // The reply to the write is parsed as interface settings, so the caller gets the values
        // the device reports after writing.
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return new REG_INTERFACE_ANSWER(answerRegs).Answer;
    }

    #region ProfTimePeriods
    // read profile time periods in new format
    public async Task<REG_PROF_TIME_PERIOD_FORMAT2_ANSWER> ReadProfTimePeriod(CancellationToken token = default)
    {
        var regModel = new REG_PROF_TIME_PERIOD_FORMAT2();
        var cmdModel = new CMD_R_REG(regModel);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return new REG_PROF_TIME_PERIOD_FORMAT2_ANSWER(answerRegs);
    }

    // write profile time periods in new format
    public async Task<REG_PROF_TIME_PERIOD_FORMAT2_ANSWER> WriteProfTimePeriod(REG_PROF_TIME_PERIOD_FORMAT2_WRITE value, CancellationToken token = default)
    {
        var cmdModel = new CMD_W_REG(value);
        var cmd = Protocol.buildCommand(cmdModel);
        var responseBytes = await SendAndReceiveAsync(cmd, token);
        // As with the interface write, the returned periods are those the device reports after the
        // write.
        var answerRegs = Protocol.GetRegisterData(responseBytes, cmdModel, 0);
        return new REG_PROF_TIME_PERIOD_FORMAT2_ANSWER(answerRegs);
    }

    #endregion 
}
