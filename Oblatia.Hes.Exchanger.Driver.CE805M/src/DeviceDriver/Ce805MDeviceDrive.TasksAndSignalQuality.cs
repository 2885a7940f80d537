using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR;
using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CEAC_R_SIGNAL_QUALITY_STAT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAC_R_SIGNAL_QUALITY_STAT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
#if CE805M_REPEATS // repeat of Pars_CEAR_MWDI_PASS_GR (MwdiGroupReads); its parser Pars_CEAR_MWDI_PASS_GR_ANSWER is not in the files
    /// <summary>
    /// чтение статуса(пароли или нет) режима системы учёта
    /// </summary>
    /// <param name="indexes">индексы параметра, соответствующтй объекту СУ</param>
    /// <param name="token">токен синхронизации</param>
    /// <returns></returns>
    public async IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>> ReadMetrologicalMode(
        ushort[] indexes, CancellationToken token)
    {
        // Indexes are sent in groups of at most 40, one request per group. An empty array sends
        // nothing and yields nothing.
        var splitIndexes = HelpFunctions.SplitCollection(indexes, 40);

        foreach (var index in splitIndexes)
        {
            var pack = index.ToArray();
            var group = new GroupReadCommand(pack, new CEAR_MWDI_PASS_GR(), 1);

            var command = Protocol.buildCommand(group);

            // Groups are sent one at a time, and each waits for its reply before the next request
            // is built. A failure or cancellation stops the whole sequence, but answers already
            // yielded stay with the caller.
            var answerBytes = await SendAndReceiveAsync(command, token);

            var parsed = Protocol.ParseToUspdProtocolLayer(group, answerBytes);

            // The same pack that was sent is passed to the parser so that answers can be paired
            // with their indexes.
            var result = Pars_CEAR_MWDI_PASS_GR_ANSWER(pack, parsed);

            foreach (var pair in result)
            {
                // Answers are streamed group by group, so the caller sees the first results before
                // the later groups have been sent.
                yield return pair;
            }
        }
    }
#endif

    /// <summary>
    /// Unlike the other reads, the token is marked with EnumeratorCancellation, so a token given to
    /// WithCancellation on the enumerator also reaches SendAndReceiveAsync.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_TASKS_GR_ANSWER>> ReadTasks(
        IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken ct = default)
    {
        // Tasks are read at most 10 indexes per request, fewer than the other reads use.
        var splitIndexes = HelpFunctions.SplitCollection(indexes, 10);

        foreach (var index in splitIndexes)
        {
            var read = new GroupReadRegister(new CEAR_TASKS_GR(), index.ToArray(), 3);
            var cmd = new CMD_R_REG(read);

            var cmdMsg = Protocol.buildCommand(cmd);

            var answerBytes = await SendAndReceiveAsync(cmdMsg, ct);
            var inner = Protocol.ParseToUspdProtocolLayer(cmd, answerBytes);

            // Skips the first five bytes of the parsed reply, which hold the length field, so the
            // task parser starts at the first record. Changing the layout of that header means
            // changing this offset.
            var innerWithoutLengthField = inner[5..];

            foreach (var pair in Pars_CEAR_TASKS_GR(innerWithoutLengthField, index.ToArray()))
            {
                yield return pair;
            }
        }
    }

    /// <summary>
    /// Метод для получения сигнального стата модема
    /// </summary>
    /// <param name="indexes">Номера объектов СУ для отправки на конкретное устрйство</param>
    /// <param name="token">Токен отмены</param>
    /// <returns></returns>
    public async IAsyncEnumerable<GroupAnswer<SignalQualityStat>>
        ReadSignalQualityStat(ushort[] indexes, CancellationToken token)
    {
        var splitIndexes = HelpFunctions.SplitCollection(indexes, 40);

        foreach (var index in splitIndexes)
        {
            var command = new GroupReadCommand(index.ToArray(),
                new CEAC_R_SIGNAL_QUALITY_STAT(), 1);

            var cmdMsg = Protocol.buildCommand(command);

            var answerBytes = await SendAndReceiveAsync(cmdMsg, token);

            var parsed = Protocol.ParseToUspdProtocolLayer(command, answerBytes);

            var result = Pars_CEAC_R_SIGNAL_QUALITY_STAT_ANSWER(index.ToArray(), parsed);

            foreach (var pair in result)
            {
                yield return pair;
            }
        }
    }
}
