using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
    /// <summary>
    /// Builds the log command from the given format, sends it, and wraps the parsed payload.
    /// </summary>
    public async Task<CMD_R_USPD_LOG_ANSWER> GetUSPDLog(USPD_LOG_RequestFormatAbstract formatRequest,
        CancellationToken token = default)
    {
        var cmdModel = new CMD_R_USPD_LOG(formatRequest);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);

        var resultValue = Protocol.ParseToUspdProtocolLayer(cmdModel, answer);

        return new CMD_R_USPD_LOG_ANSWER(resultValue);
    }

    /// <summary>
    /// Sends a single relay control command with the action, its priority and the per-meter flags,
    /// then wraps the parsed reply.
    /// </summary>
    public async Task<CEAC_RELAY_CONTROL_ANSWER> RelayControl(CeaRelayAction action,
        byte actionPriority,
        IEnumerable<byte> sciFlags, CancellationToken token = default)
    {
        var cmdModel = new CEAC_RELAY_CONTROL(action, actionPriority, sciFlags);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);

        var resultValue = Protocol.ParseToUspdProtocolLayer(cmdModel, answer);

        return new CEAC_RELAY_CONTROL_ANSWER(resultValue);
    }


    /// <summary>
    /// Запрос состояния реле управления для группы счетчиков.
    /// Код запроса: 37H, «CEAC_R_RELAY_CTRL_RES»
    /// Код ответа: B7H, «CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER»
    /// </summary>
    /// <param name="firstMeterIndex"></param>
    /// <param name="metersNumber"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public async Task<CEAC_R_RELAY_CTRL_RES_ANSWER> GetRelayControlState(ushort firstMeterIndex, ushort metersNumber,
        CancellationToken token = default)
    {
        // Covers the contiguous range of metersNumber meters starting at firstMeterIndex, in one
        // request.
        var cmdModel = new CEAC_R_RELAY_CTRL_RES(firstMeterIndex, metersNumber);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);


        var resultValue = Protocol.ParseToUspdProtocolLayer(cmdModel, answer);

        return new CEAC_R_RELAY_CTRL_RES_ANSWER(resultValue);
    }

#if CE805M_REPEATS // repeat of HEL_ReadRelayGroups (SpecialParametersUsersAndEvents), which groups the request as the Models project models it
    /// <summary>
    /// One request covers the whole index list. The first item yielded has index 0 and wraps the
    /// entire response. After it comes one item per meter record, carrying that meter's index from
    /// indexes.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>
        GetRelayControlStateGroup_v4_8(ushort[] indexes, [EnumeratorCancellation] CancellationToken token = default)
    {
        var baseCommand = new CEAC_R_RELAY_CTRL_RES_GROUP(indexes);
        var cmdBuffer = Protocol.buildCommand(baseCommand);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);
        var response = Protocol.ParseToUspdProtocolLayer(baseCommand, answer);
        yield return new GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>(0,
            new CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(response));

        foreach (var answer4_8 in Pars_CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(response, indexes))
        {
            yield return answer4_8;
        }
    }
#endif

    /// <summary>
    /// Splits the group response into fixed 21-byte records, one per requested meter, in request
    /// order. The n-th record is paired with inds[n], so 3 meters give a 63-byte buffer and three
    /// entries. Every record is parsed before any of them reaches the caller.
    /// </summary>
    internal IEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>
        Pars_CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(Memory<byte> buffer, ushort[] inds)
    {
        // This is the record length of one meter in the v4.8 group answer. The slice step and the
        // answer parser both depend on it.
        var row = 21;

        var list = new List<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>>();

        var i = 0;
        while (!buffer.IsEmpty)
        {
            var entry = new GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>(inds[i++],
                new CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(
                    buffer));
            list.Add(entry);
            // Drops the record just parsed. The next pass of the loop then starts at the following
            // meter.
            buffer = buffer.Slice(row, buffer.Length - row);
        }

        return list;
    }


    /// <summary>
    /// Запрос состояния выходного реле логического сигнала.
    /// /// Код запроса: 34H, «CEAC_R_MWDI_RELAY_ST»
    /// Код ответа: B4H, «CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER»
    /// </summary>
    /// <param name="firstMeterIndex"></param> индекс первого счетчика запрашиваемой группы с
    /// <param name="metersNumber"></param> длина группы
    /// <param name="token"></param>
    /// <returns></returns>
    public async Task<CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_LOAD> GetLoadRelayState(ushort firstMeterIndex,
        ushort metersNumber,
        CancellationToken token = default)
    {
        // Load relay state is always queried as LoadRelay. Other relay types are read through
        // GetSignalRelayState.
        RelayType tipeRelay = RelayType.LoadRelay;
        var cmdModel = new CEAC_R_MWDI_RELAY_ST_FORMAT_2(firstMeterIndex, metersNumber, tipeRelay);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);


        var resultValue = Protocol.ParseToUspdProtocolLayer(cmdModel, answer);

        return new CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_LOAD(resultValue);
    }

    /// <summary>
    /// Запрос состояния выходного реле логического сигнала.
    /// /// Код запроса: 34H, «CEAC_R_MWDI_RELAY_ST»
    /// Код ответа: B4H, «CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER»
    /// </summary>
    /// <param name="firstMeterIndex"></param> индекс первого счетчика запрашиваемой группы с
    /// <param name="metersNumber"></param> длина группы
    /// <param name="relayType"></param> тип реле управления 1-8, для релейного выхода - 2
    /// <param name="token"></param>
    /// <returns></returns>
    public async Task<CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL> GetSignalRelayState(ushort firstMeterIndex,
        ushort metersNumber,
        RelayType relayType,
        CancellationToken token = default)
    {
        var cmdModel = new CEAC_R_MWDI_RELAY_ST_FORMAT_2(firstMeterIndex, metersNumber, relayType);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);


        var resultValue = Protocol.ParseToUspdProtocolLayer(cmdModel, answer);

        return new CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL(resultValue);
    }


#if CE805M_REPEATS // repeat of Get_CEAC_R_MWDI_RELAY_ST_EX (LoginRelayStatesAccountingGroups); the Models project's CEAC_R_MWDI_RELAY_ST_EX takes no indexes
    /// <summary>
    /// One request covers all indexes. The first item has index 0 and wraps the whole response,
    /// followed by one item per 5-byte record keyed by the requested index.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>
        GetRelayStateGroup(ushort[] indexes, RelayType relayType, [EnumeratorCancellation] CancellationToken token = default)
    {
        var baseCommand = new CEAC_R_MWDI_RELAY_ST_EX(indexes,relayType);
        var cmdBuffer = Protocol.buildCommand(baseCommand);
        var answer = await SendAndReceiveAsync(cmdBuffer, token);
        var response = Protocol.ParseToUspdProtocolLayer(baseCommand, answer);
        yield return new GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>(0, new CEAC_R_MWDI_RELAY_ST_EX_ANSWER(response));

        foreach (var answer4_8 in Pars_CEAC_R_MWDI_RELAY_ST_EX(response, indexes))
        {
            yield return answer4_8;
        }
    }
#endif

    /// <summary>
    /// Same scheme as the v4.8 parser, but with 5-byte records: 4 meters give 20 bytes and four
    /// entries, each matched to the index in the same position.
    /// </summary>
    internal IEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>
        Pars_CEAC_R_MWDI_RELAY_ST_EX(Memory<byte> buffer, ushort[] inds)
    {
        var row = 5;

        var list = new List<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>>();

        var i = 0;
        while (!buffer.IsEmpty)
        {
            var entry = new GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>(inds[i++], new CEAC_R_MWDI_RELAY_ST_EX_ANSWER(
                buffer));
            list.Add(entry);
            buffer = buffer.Slice(row, buffer.Length - row);
        }

        return list;
    }


    /// <summary>
    /// Cтома FE 05-02-16 Команда перевода ПУ из состояния "Чтение данных" в
    /// состояние "Конфигурация"  и обратно
    /// Код запроса: 50H, «CMD_CONFIG»
    /// Код ответа: D0H, «CMD_CONFIG_ANSWER»
    /// </summary>
    /// <param name="command"></param>
    /// <param name="ct"></param>
    /// <returns></returns>
    public async Task<bool> ConfigurationActionControl(SubCommands command,
        CancellationToken ct = default)
    {
        var cmdModel = new CMD_CONFIG(command);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, ct);

        // The answer object is built only so that the response gets parsed, and the object is then
        // discarded. The method returns true whenever no exception escapes, so false is never
        // returned.
        new CMD_CONFIG_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, answer));

        return true;
    }


    /// <summary>
    /// Код запроса: 53H, «CMD_ERASE_FORMAT_1»
    /// Код ответа: D3H, «CMD_ERASE_FORMAT_1_ANSWER»
    /// Стома FE 05-02-14 Команда удаления накопленных данных во всех приборах, зарегистрированных в УСПД на
    /// текущий момент времени
    /// </summary>
    /// <param name="command"></param>
    /// <param name="ct"></param>
    /// <returns>
    /// Возвращает Истина если прибор принял команду, Ложь если не принял команду.
    /// Конкретный код ошибки смотреть в поле параметров Com_Flag
    /// </returns>
    public async Task<bool> DeleteData(EraseOption command, CancellationToken ct = default)
    {
        var cmdModel = new CMD_ERASE_FORMAT_1(command);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, ct);


        // Success means the device echoed the same erase option that was requested. Any other
        // echoed option yields false instead of an exception.
        return new CMD_ERASE_FORMAT_1_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, answer)).EraseOption ==
               command;
    }


    /// <summary>
    /// Код запроса: 53H, «CMD_ERASE_FORMAT_2»
    /// Код ответа: D3H, «CMD_ERASE_FORMAT_2_ANSWER»
    /// Стома FE 05-02-15 Команда удаления накопленных данных в приборе учета электроэнергии за указанный интервал
    /// дат
    /// </summary>
    /// <param name="command"></param>
    /// <param name="startDt"></param>
    /// <param name="endDt"></param>
    /// <param name="indexMeters">индекс прибора</param>
    /// <param name="ct"></param>
    /// <returns>
    /// Возвращает Истина если прибор принял команду, Ложь если не принял команду.
    /// Конкретный код ошибки смотреть в поле параметров Com_Flag
    /// </returns>
    public async Task<bool> DeleteData(EraseOption command, DateTime startDt, DateTime endDt,
        ushort[] indexMeters, CancellationToken ct = default)
    {
        var cmdModel = new CMD_ERASE_FORMAT_2(command, startDt, endDt, indexMeters);
        var cmdBuffer = Protocol.buildCommand(cmdModel);
        var answer = await SendAndReceiveAsync(cmdBuffer, ct);


        // True only when the echoed erase option matches the requested one, for the dated,
        // per-meter erase.
        return new CMD_ERASE_FORMAT_2_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, answer)).EraseOption ==
               command;
    }


#if CE805M_REPEATS // repeat of GetCEAR_COMM_CHANNELS_GR_ANSWERs (GroupReads); GroupRead<T> and the *_GR_READ registers are of another version
    /// <summary>
    /// Sends one read request per index, one at a time, and yields each answer as soon as it
    /// arrives. Every item carries index 0 rather than the requested group index, so callers must
    /// rely on the order of indexes.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>> ReadCommChannelsGroupAsync(
        IEnumerable<ushort> indexes,
        [EnumeratorCancellation] CancellationToken ct = default)
    {
        foreach (var registerAbstract in indexes.Select(i => new GroupRead<CEAR_COMM_CHANNELS_GR_READ>(i)))
        {
            var cmdModel = new CMD_R_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, ct);

            yield return new GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>(0,
                new CEAR_COMM_CHANNELS_GR_ANSWER(answer));
        }
    }
#endif

    /// <summary>
    /// Writes at most 10 groups per request. Chunks are sent one after another, so a failure or
    /// cancellation part-way leaves earlier chunks already written.
    /// </summary>
    public async Task WriteCommChannelsGroupAsync(
        IEnumerable<SingleGroupRequest<CEAR_COMM_CHANNELS_GR_WRITE>> parameters,
        CancellationToken ct = default)
    {
        var chunks = parameters.SplitCollection(10);

        foreach (var chunk in chunks)
        {
            // Cancellation is checked only between chunks and ends the loop without throwing. A
            // chunk that is already in flight is cancelled through the token passed to
            // SendAndReceiveAsync instead.
            if (ct.IsCancellationRequested)
                break;

            const byte metersCount = 1; // CEAR_COMM_CHANNELS_GR_WRITE Длина записи - 1 байт 

            var registerAbstract = new GroupWriteRegister<CEAR_COMM_CHANNELS_GR_WRITE>(chunk.ToList(), metersCount);

            var cmdModel = new CMD_W_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, ct);

            Protocol.GetRegisterData(answer, cmdModel); //просто проверка ответа
        }
    }

#if CE805M_REPEATS // repeat of Pars_CEAR_MWDI_PARS47_GR (MwdiGroupReads)
    /// <summary>
    /// One read request per index, always for the DisplayDelay register. Items are yielded in
    /// request order, each with index 0.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>> ReadGroupParametersSCIAsyncEnum(
        IEnumerable<ushort> indexes,
        [EnumeratorCancellation] CancellationToken token = default)
    {
        foreach (var registerAbstract in indexes.Select(i =>
                     new GroupRead<CEAR_MWDI_PARS47_GR_CONTROL>(i, CEAR_MWDI_PARS47_GR_CONTROL.DisplayDelay)))
        {
            var cmdModel = new CMD_R_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, token);

            yield return new GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>(0,
                new CEAR_MWDI_PARS47_GR_ANSWER(answer));
        }
    }
#endif


    /// <summary>
    /// Writes at most 10 groups per request. Chunks already sent stay applied if a later chunk
    /// fails or the loop is cancelled.
    /// </summary>
    public async Task WriteGroupParametersSCIAsyncEnum(
        IEnumerable<SingleGroupRequest<CEAR_MWDI_PARS47_GR_CONTROL>> values,
        CancellationToken token = default)
    {
        var chunks = values.SplitCollection(10);

        foreach (var chunk in chunks)
        {
            // Stops quietly between chunks. The caller cannot tell a partial write from a complete
            // one by the return value.
            if (token.IsCancellationRequested)
                break;

            const byte metersCount = 10; // Требование для записи по группе;

            var registerAbstract = new GroupWriteRegister<CEAR_MWDI_PARS47_GR_CONTROL>(chunk.ToList(), metersCount);

            var cmdModel = new CMD_W_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, token);

            Protocol.GetRegisterData(answer, cmdModel); //просто проверка ответа
        }
    }


#if CE805M_REPEATS // repeat of Pars_CEAR_MWDI_PASS_GR (MwdiGroupReads)
    /// <summary>
    /// One request per index, always for the UserPassword register. Items come back in request
    /// order, each with index 0.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>> ReadMWDIPasswords(
        IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken token = default)
    {
        foreach (var registerAbstract in indexes.Select(i =>
                     new GroupRead<CEAR_MWDI_PASS_GR_READ>(i, CEAR_MWDI_PASS_GR_READ.UserPassword)))
        {
            var cmdModel = new CMD_R_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, token);

            yield return new GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>(0,
                new CEAR_MWDI_PASS_GR_ANSWER(answer));
        }
    }
#endif

    /// <summary>
    /// Writes password records at most 10 groups per request, in order. Earlier chunks stay written
    /// if a later one fails.
    /// </summary>
    public async Task WriteMWDIPasswords(
        IEnumerable<SingleGroupRequest<CEAR_MWDI_PASS_GR_WRITE>> values, CancellationToken token = default)
    {
        var chunks = values.SplitCollection(10);

        foreach (var chunk in chunks)
        {
            // Cancellation ends the loop silently, so only the chunks sent so far have been
            // written.
            if (token.IsCancellationRequested)
                break;

            const byte metersCount = 1; // Длина записи - 10 байт

            var registerAbstract = new GroupWriteRegister<CEAR_MWDI_PASS_GR_WRITE>(chunk.ToList(), metersCount);

            var cmdModel = new CMD_W_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, token);

            Protocol.GetRegisterData(answer, cmdModel); //просто проверка ответа
        }
    }


#if CE805M_REPEATS // repeat of ReadTasks (TasksAndSignalQuality)
    /// <summary>
    /// One read request per index, sent in order. Each answer is yielded with index 0.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_TASKS_GR_ANSWER>> ReadTasksGroupAsync(IEnumerable<ushort> indexes,
        [EnumeratorCancellation] CancellationToken ct = default)
    {
        foreach (var registerAbstract in indexes.Select(i => new GroupRead<CEAR_TASKS_GR_READ>(i)))
        {
            var cmdModel = new CMD_R_REG(registerAbstract);
            var cmdBuffer = Protocol.buildCommand(cmdModel);
            var answer = await SendAndReceiveAsync(cmdBuffer, ct);

            yield return new GroupAnswer<CEAR_TASKS_GR_ANSWER>(0,
                new CEAR_TASKS_GR_ANSWER(answer));
        }
    }
#endif
}
