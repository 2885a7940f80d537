/*
 * Async register reads and writes for a CE805M meter all follow one pattern. A request model is
 * wrapped in CMD_R_REG or CMD_W_REG and serialized by Protocol.buildCommand, then exchanged
 * through SendAndReceiveAsync. The reply is decoded by Protocol.GetRegisterData into a typed
 * answer whose Answer property is returned. Relay group states are requested in batches of up to
 * ten indexes and streamed to the caller as each batch is parsed. Device event logs are fetched
 * page by page, with the index the meter returns fed into the next request until it comes back as
 * zero.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Oblatia.Hes.Exchanger.Drivers.BiSync;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

/// <summary>
/// Represents a driver for communicating with a CE805M meter over a bisync channel using the UspdProtocol layer.
/// </summary>
public partial class Ce805MDeviceDrive
{
    #region warning

    /// <summary>
    /// Sends the default-password array as a register write; the returned array is parsed from the
    /// meter's reply to that write, not copied from parameter, so a caller can compare the two.
    /// </summary>
    public async Task<MdiDefaultPassword[]> WriteMwdiDfltPassword(MdiDefaultPassword[] parameter, CancellationToken token = default)
    {
        var write = new CEAR_MWDI_DFLT_PASSWORD_WRITE(parameter);
        var cmdModel = new CMD_W_REG(write);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        // The same cmdModel that built the request is handed to GetRegisterData, so the reply is
        // decoded against the register that was actually written.
        var answer = new CEAR_MWDI_DFLT_PASSWORD_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }

    #endregion
    
    #region warning
    /// <summary>
    /// Reads the serial-number shortening setting as a single register read with no arguments
    /// besides cancellation.
    /// </summary>
    public async Task<SerialNumberShortener> ReadMwdisSnsTruncate(CancellationToken token = default)
    {
        var read = new CEAR_MWDIS_SNS_TRUNCATE();
        var cmdModel = new CMD_R_REG(read);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        var answer = new CEAR_MWDIS_SNS_TRUNCATE_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }

    /// <summary>
    /// The write reuses the read's answer type, so read and write both return a
    /// SerialNumberShortener decoded from the meter's reply.
    /// </summary>
    public async Task<SerialNumberShortener> WriteMwdisSnsTruncate(SerialNumberShortener parameter, CancellationToken token = default)
    {
        var write = new CEAR_MWDIS_SNS_TRUNCATE_WRITE(parameter);
        var cmdModel = new CMD_W_REG(write);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        var answer = new CEAR_MWDIS_SNS_TRUNCATE_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }
    #endregion
    
    #region warning
    /// <summary>
    /// Reads the DLMS settings register and returns the decoded DlmsSettings.
    /// </summary>
    public async Task<DlmsSettings> ReadDlmsParameters(CancellationToken token = default)
    {
        var read = new CEAR_DLMS_PARAMETERS();
        var cmdModel = new CMD_R_REG(read);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        var answer = new CEAR_DLMS_PARAMETERS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }
    /// <summary>
    /// Writes DLMS settings and returns the settings as decoded from the meter's reply rather than
    /// the input object.
    /// </summary>
    public async Task<DlmsSettings> WriteDlmsParameters(DlmsSettings parameter, CancellationToken token = default)
    {
        var write = new CEAR_DLMS_PARAMETERS_WRITE(parameter);
        var cmdModel = new CMD_W_REG(write);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes, token);

        var answer = new CEAR_DLMS_PARAMETERS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }

    #endregion

    #region warning
    /// <summary>
    /// Unlike the other readers, this returns the whole REG_USERS_ANSWER instead of unwrapping an
    /// Answer property; index selects which user entry the register read addresses.
    /// </summary>
    public async Task<REG_USERS_ANSWER> ReadUsers(byte index, CancellationToken token = default)
    {
        var read = new REG_USERS(index);
        var cmdModel = new CMD_R_REG(read);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        return new REG_USERS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
    }
    /// <summary>
    /// Writes one user's settings and returns the UserSettingsWrite decoded from the reply by
    /// REG_USERS_WRITE_ANSWER.
    /// </summary>
    public async Task<UserSettingsWrite> WriteUsers(UserSettingsWrite parameter, CancellationToken token = default)
    {
        var write = new REG_USERS_WRITE(parameter);
        var cmdModel = new CMD_W_REG(write);
        var rqBytes = Protocol.buildCommand(cmdModel);
        var response = await SendAndReceiveAsync(rqBytes,  token);

        var answer = new REG_USERS_WRITE_ANSWER(Protocol.GetRegisterData(response, cmdModel));
        return answer.Answer;
    }

    #endregion

    /// <summary>
    /// Indexes are split into chunks of ten, each sent as one group read; for example 23 indexes
    /// give chunks of 10, 10 and 3, so three requests. EnumeratorCancellation lets a token passed
    /// through WithCancellation reach SendAndReceiveAsync.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>> HEL_ReadRelayGroups(ushort[] indexes, [EnumeratorCancellation] CancellationToken token = default)
    {
        var splitedCollection = HelpFunctions.SplitCollection(indexes, 10);
        foreach (var oneCollection in splitedCollection)
        {
            var readCmd =
                new GroupReadCommand(oneCollection.ToArray(),new CEAC_R_RELAY_CTRL_RES_EX(), 6);
            var rqBytes = Protocol.buildCommand(readCmd);
            var responseBytes = await SendAndReceiveAsync(rqBytes, token);
            // The raw reply is parsed against readCmd so the protocol layer can check it matches
            // this group request before the payload is used.
            var response = Protocol.ParseToUspdProtocolLayer(readCmd, responseBytes);
            // The first four bytes of the protocol-layer payload are skipped and the rest is relay
            // data; a payload shorter than four bytes makes Slice throw.
            var answerData = response.Slice(4, response.Length - 4);
            // The chunk's own indexes are passed to the parser so each parsed answer can be tied
            // to the relay index it belongs to.
            foreach (var answer in Pars_CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(answerData, oneCollection.ToArray()))
            {
                // Yielding per answer lets the caller consume the first chunk's results before the
                // next chunk's request is sent.
                yield return answer;
            }
        }
    }
    #region DeviceEvents
    
    /// <summary>
    /// Считывает журнал событий массово - Для нескольких групп
    /// </summary>
    /// <param name="inxsMeters"> Массив индексов групп</param>
    /// <param name="left">С даты</param>
    /// <param name="inx">№ Индекса запроса (При перезапросе присылаем индекс которой пришел от прибора)</param>
    /// <param name="right">По дату</param>
    /// <param name="maxSize">Размер буфера ответа  (10,20,80) очень зависит от размера трубы</param>
    /// <param name="versInx">Индекс версии (Приходит в одной из версий сразу значение)</param>
    /// <param name="token"> Отмена задачи</param>
    /// <returns> Лист с ответами</returns>
    public async Task<List<CMD_R_DIG_LOG_FORMAT_3_ANSWER>> ReadDeviceEvents(ushort[] inxsMeters, DateTime left, ushort inx, DateTime right, byte maxSize, byte versInx, CancellationToken token = default)
    {
        // Groups are read one after another, not in parallel; answers are concatenated in the
        // order of inxsMeters, and an empty array yields an empty list.
        var answers = new List<CMD_R_DIG_LOG_FORMAT_3_ANSWER>();
        foreach (var inxMeter in inxsMeters)
        {
            // Each group starts from the same inx, so a nonzero starting index is applied to every
            // group, not just the first.
            var answer = await ReadDeviceEvents(inxMeter, left, inx, right, maxSize, versInx, token);
            answers.AddRange(answer);
        }
        return answers;
    }
      /// <summary>
    /// Считывает журнал событий массово
    /// </summary>
    /// <param name="inxMeter"> Индекс группы</param>
    /// <param name="left">С даты</param>
    /// <param name="inx">№ Индекса запроса (При перезапросе присылаем индекс которой пришел от прибора)</param>
    /// <param name="right">По дату</param>
    /// <param name="maxSize">Размер буфера ответа  (10,20,80) очень зависит от размера трубы</param>
    /// <param name="versInx">Индекс версии (Приходит в одной из версий сразу значение)</param>
    /// <param name="token"> Отмена задачи</param>
    /// <returns> Лист с ответами</returns>
    public async Task<List<CMD_R_DIG_LOG_FORMAT_3_ANSWER>> ReadDeviceEvents(ushort inxMeter, DateTime left, ushort inx, DateTime right, byte maxSize, byte versInx, CancellationToken token = default)
    {
        var answers = new List<CMD_R_DIG_LOG_FORMAT_3_ANSWER>();

        // A do-while guarantees at least one request even when inx starts at zero.
        do
        {
            var readCmd = new CMD_R_DIG_LOG_FORMAT_3(inxMeter, left, inx, right, maxSize, versInx);
            var rqBytes = Protocol.buildCommand(readCmd);
            var responseBytes = await SendAndReceiveAsync(rqBytes, token);
            var answer =
                new CMD_R_DIG_LOG_FORMAT_3_ANSWER(Protocol.GetRegisterData(responseBytes, readCmd, -1));
            answers.Add(answer);
            // The meter's returned Index becomes the next request's inx, and the loop stops once
            // it is zero; for example replies carrying 5, 9 and then 0 produce three requests and
            // three answers in the list.
            inx = answer.Index;
        } while (inx!=0);

        return answers;
    }
    #endregion DeviceEvents
}
