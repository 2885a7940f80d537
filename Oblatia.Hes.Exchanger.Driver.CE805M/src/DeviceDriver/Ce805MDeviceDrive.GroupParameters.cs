/*
 * Reads and writes the device's grouped registers: accounting-group parameters and measurement
 * kinds, collected-log settings, exchange results, tasks, the GSM module work mode, and read-data
 * requests. Every operation follows the same path: a register or group object is wrapped in a read
 * command (CMD_R_REG), write command (CMD_W_REG) or CMD_CE_READ, serialized by
 * Protocol.buildCommand, and exchanged through SendAndReceiveAsync. The reply is then unwrapped,
 * usually by Protocol.GetRegisterData against the same command model, and handed to an answer
 * type. Group replies are cut into fixed-size records by the Pars_* helpers, each paired with the
 * requested index at the same position. Group writes go out as sequential batches of ten, with
 * cancellation checked between batches.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS;

using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_MSR_KINDS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;
using System.Threading;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        #region Методы запросов для групп параметров

        /// <summary>
        /// Чтение дат настройки групп сбора журналов (параллельности)
        /// </summary>
        /// <param name="indexes">Индексы</param>
        /// <param name="ct">Токен</param>
        /// <returns>Типы ответов в соответствии с запрошенными индексами</returns>
        public async IAsyncEnumerable<
            GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>>
            ReadAccountingGroupsGroupAsync(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken ct = default)
        {
            // The same GroupReadRegister instance is used again after the exchange. Records are
            // therefore paired with the order GetRequestIndexes reports, not with the raw indexes
            // argument.
            var processingGroup = new GroupReadRegister(indexes);
            var cmdModel = new CMD_R_REG(processingGroup);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, ct);
            // The payload is extracted using the same cmdModel that built the request, so the
            // reply is interpreted against the command actually sent.
            var buffer = Protocol.GetRegisterData(
                answerData,
                cmdModel,
                0);

            // The single request and the full parse both finish before the first item is yielded.
            // The caller receives nothing until the whole reply has been read, and each record
            // occupies 2 bytes of the buffer.
            foreach (var ansData in Pars_CEAR_ACC_GRPS_PARAMETERS(buffer, processingGroup.GetRequestIndexes()))
                yield return ansData;
        }

        /// <summary>
        /// Запись параметров групп сбора журналов (параллельности)
        /// </summary>
        /// <param name="parameters">Перечисление параметров</param>
        /// <returns>Тип ответа в соответствии с запрошенными индексами</returns>
        public async Task WriteAccountingGroupsGroupAsync(IEnumerable<SingleGroupRequest8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>> parameters, CancellationToken ct = default)
        {
            // Each batch becomes one write command. The existing note records that 10 items per
            // batch works and 80 does not, so raising this value needs checking against the
            // device.
            int partitionSize = 10; // 10 - работает. 80 - не работает

            var groups = HelpFunctions.SplitCollection(parameters, partitionSize);
            foreach (IEnumerable<SingleGroupRequest8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>> item in groups)
            {
                // Cancellation is checked only between batches and ends the method without
                // throwing. Batches already sent stay written, and the completed Task does not
                // show that the write was partial.
                if (ct.IsCancellationRequested)
                    return;

                // This item size goes to the 8-byte-variant group writer. The task writer below
                // passes 3 to the non-8b GroupWriteRegister, so the two values are not
                // interchangeable.
                byte regItemSize = 1;
                // ToList materializes the current batch, so the group writer holds a fixed list
                // rather than a lazy slice of the caller's sequence.
                var writeGroups = new GroupWriteRegister8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>(item.ToList(), regItemSize);

                var cmdModel = new CMD_W_REG(writeGroups);
                var requestData = Protocol.buildCommand(cmdModel);
                var answerData = await SendAndReceiveAsync(requestData, ct);
                var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);
            }

        }

        /// <summary>
        /// Чтение дат настройки состава измерений для всех 20 групп сбора журналов (параллельности)
        /// </summary>
        /// <returns>Структура получения на каждую группу</returns>
        public async Task<AccountingGroupMeasurementKinds[]> ReadAccountingGroupsMeasurementsKinds(CancellationToken ct = default)
        {
            // One read covers every accounting group at once and takes no indexes. The answer
            // model exposes the result as the AccountingGroups array.
            var regAccGrRequest = new CEAR_ACC_GRPS_MSR_KINDS();
            var cmdModel = new CMD_R_REG(regAccGrRequest);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, ct);
            var buffer = Protocol.GetRegisterData(
                answerData,
                cmdModel,
                0);
            var ansModel = new CEAR_ACC_GRPS_MSR_KINDS_ANSWER(buffer);

            return ansModel.AccountingGroups;
        }

        /// <summary>
        /// Запись даты настройки состава измерений для всех 20 групп сбора журналов (параллельности)
        /// </summary>
        /// <param name="measureKindsValues">набор настроек состава измерения 20 групп</param>
        /// <param name="ct">Токен</param>
        /// <returns></returns>
        public async Task<AccountingGroupMeasurementKinds[]> WriteAccountingGroupsMeasurementsKindsAsync(AccountingGroupMeasurementKinds[] measureKindsValues, CancellationToken ct = default)
        {
            // The whole array is sent in one write command. The reply is then parsed with the same
            // answer type the read uses, so the returned array is what the device reports after
            // the write, not the caller's input.
            var regAccGrRequest = new CEAR_ACC_GRPS_MSR_KINDS_WRITE(measureKindsValues);
            var cmdModel = new CMD_W_REG(regAccGrRequest);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, ct);
            var buffer = Protocol.GetRegisterData(
                answerData,
                cmdModel,
                0);

            var ansModel = new CEAR_ACC_GRPS_MSR_KINDS_ANSWER(buffer);

            return ansModel.AccountingGroups;
        }

        /// <summary>
        /// Чтение даты «Вид сообщения в ИС ПУльсар»
        /// </summary>
        /// <returns></returns>
        public async Task<CEAR_COLLECTED_LOGS_ANSWER> ReadCollectedLogsSettingAsync(CancellationToken ct = default)
        {
            // The read builds its register itself with vpo set to 11. The write method below
            // instead takes a register object prepared by the caller.
            var regAccGrRequest = new CEAR_COLLECTED_LOGS(vpo: 11);
            var cmdModel = new CMD_R_REG(regAccGrRequest);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, ct);
            var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);
            return new CEAR_COLLECTED_LOGS_ANSWER(buffer);
        }

        /// <summary>
        /// The caller supplies the complete write register, and the device's reply is parsed with
        /// the same answer type as ReadCollectedLogsSettingAsync.
        /// </summary>
        public async Task<CEAR_COLLECTED_LOGS_ANSWER> WriteCollectedLogsSettingAsync(CEAR_COLLECTED_LOGS_WRITE collectedLogsValue, CancellationToken ct = default)
        {
            var cmdModel = new CMD_W_REG(collectedLogsValue);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, ct);
            var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);
            return new CEAR_COLLECTED_LOGS_ANSWER(buffer);
        }

        /// <summary>
        /// Чтение результатов автоматического обмена
        /// </summary>
        /// <param name="indexes">Индексы</param>
        /// <param name="token">Токен</param>
        /// <returns>Типы ответов в соответствии с запрошенными индексами</returns>
        public async IAsyncEnumerable<
            GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>
            ReadExchangeResultAsyncEnum(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken token = default)
        {
            // Same request-then-parse pattern as ReadAccountingGroupsGroupAsync, but the reply is
            // cut into 64-byte exchange-result records.
            var processingGroup = new GroupReadRegister(indexes);
            var cmdModel = new CMD_R_REG(processingGroup);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, token);
            var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);

            foreach (var ansData in Pars_CEAC_R_EXCH_RESULTS_AUDIT(buffer, processingGroup.GetRequestIndexes()))
                yield return ansData;
        }

        /// <summary>
        ///  Парсинг ответа результатов автоматического обмена
        /// </summary>
        /// <param name="buffer">Буфер</param>
        /// <param name="inds">Индексы</param>
        /// <returns></returns>
        internal IEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>
            Pars_CEAC_R_EXCH_RESULTS_AUDIT(Memory<byte> buffer, ushort[] inds)
        {
            // Each answer constructor receives the whole remaining buffer, not a 64-byte slice,
            // and reads from its front. For example, a 192-byte buffer gives records at offsets 0,
            // 64 and 128, paired with inds[0], inds[1] and inds[2]. The buffer length must be a
            // multiple of 64, and inds must have an entry for every record; otherwise Slice or the
            // array index throws.
            const int cmdSize = 64;
            var result = new List<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>(
                    inds[i++], new CEAC_R_EXCH_RESULTS_AUDIT_ANSWER(buffer));
                result.Add(ansValues);

                // Slice(cmdSize, Length - cmdSize) drops exactly one record. When fewer than
                // cmdSize bytes remain, the length argument is negative and Slice throws
                // ArgumentOutOfRangeException.
                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }

            return result;
        }

        /// <summary>
        /// Парсинг ответа 47 ПАРАМЕТР 
        /// </summary>
        /// <param name="buffer">Буфер</param>
        /// <param name="inds">Индексы</param>
        /// <returns></returns>
        internal IEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>> Pars_CEAR_MWDI_PARS47_GR(Memory<byte> buffer, ushort[] inds)
        {
            // Same stride walk with 48-byte records. For example, 96 bytes produce two answers,
            // for inds[0] and inds[1].
            const int cmdSize = 48;
            var result = new List<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>(
                    inds[i++], new CEAR_MWDI_PARS47_GR_ANSWER(buffer));
                result.Add(ansValues);

                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }
            return result;
        }

        /// <summary>
        /// Парсинг любой структуры в соответствии с запрошенными индексами.
        /// </summary>
        /// <remarks>
        /// Общий метод. Если для каких-то чисто ивидуальных запросов нужен какой-то индивидуальный компонент - дорабатывать тут.
        /// </remarks>
        /// <typeparam name="T">Запрашиваемая структура</typeparam>
        /// <param name="buffer">Буфер</param>
        /// <param name="inds">Индексы</param>
        /// <param name="factory">Фабрика для создания T</param>
        /// <param name="cmdSize">Размер буфера</param>
        internal IEnumerable<GroupAnswer<T>>
            ParsGroupAnswer<T>(Memory<byte> buffer, ushort[] inds, Func<Memory<byte>, T> factory, int cmdSize)
            where T : class
        {
            // This is the generic form of the Pars_* loops: factory plays the role of the answer
            // constructor and receives the remaining buffer at each step. The list is built
            // eagerly, because the method has no yield, so parse errors surface when it is called
            // rather than during enumeration. A cmdSize of 0 never shrinks the buffer, so the loop
            // only stops when inds runs out and indexing throws.
            var result = new List<GroupAnswer<T>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<T>(
                    inds[i++], factory(buffer));
                result.Add(ansValues);

                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }
            return result;
        }


        internal IEnumerable<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>>
            Pars_CEAR_COMM_CHANNELS_GR(Memory<byte> buffer, ushort[] inds)
        {
            // Communication-channel records are 12 bytes. A 36-byte reply yields three answers,
            // for inds[0] through inds[2].
            const int cmdSize = 12;
            var result = new List<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>(
                    inds[i++], new CEAR_COMM_CHANNELS_GR_ANSWER(buffer));
                result.Add(ansValues);

                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }
            return result;
        }

        /// <summary>
        /// Парсинг по 14 байт - без мусора
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="inds"></param>
        /// <returns></returns>
        internal IEnumerable<GroupAnswer<CEAR_TASKS_GR_ANSWER>>
            Pars_CEAR_TASKS_GR(Memory<byte> buffer, ushort[] inds)
        {
            // Task records are 14 bytes with no padding between them. A 28-byte reply yields
            // answers for inds[0] and inds[1].
            const int cmdSize = 14;
            var result = new List<GroupAnswer<CEAR_TASKS_GR_ANSWER>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<CEAR_TASKS_GR_ANSWER>(
                    inds[i++], new CEAR_TASKS_GR_ANSWER(buffer));
                result.Add(ansValues);

                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }
            return result;
        }

        internal IEnumerable<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>>
            Pars_CEAR_ACC_GRPS_PARAMETERS(Memory<byte> buffer, ushort[] inds)
        {
            // Each accounting-group parameter record is 2 bytes. For example, a 6-byte buffer with
            // inds {3, 7, 9} yields answers for indexes 3, 7 and 9, and an empty buffer yields an
            // empty list.
            const int cmdSize = 2;
            var result = new List<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>>();
            var i = 0;
            while (!buffer.IsEmpty)
            {
                var ansValues = new GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>(
                    inds[i++], new CEAR_ACC_GRPS_PARAMETERS_ANSWER(buffer));
                result.Add(ansValues);

                buffer = buffer.Slice(cmdSize, buffer.Length - cmdSize);
            }
            return result;
        }

        public async Task<List<ResultReadingData>> ReadData(
            FormatReadAbstract formatRequest,
            CancellationToken token = default)
        {
            // Unlike the register methods, this reply is unwrapped with ParseToUspdProtocolLayer
            // rather than GetRegisterData. The caller's format object selects what is read.
            var cmdModel = new CMD_CE_READ(formatRequest);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, token);
            var ansModel = new CMD_CE_READ_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, answerData));

            return ansModel.Answer;
        }

        /// <summary>
        /// Прочитать режим работы GSM-модуля (страница 34-35)
        /// </summary>
        public async Task<OperatingMode> ReadGsmModuleWorkMode(CancellationToken token = default)
        {
            // This is a single-register read with no indexes, and the answer model converts the
            // payload into an OperatingMode.
            var regWorkMode = new REG_GSMMODULE_WORKMODE();
            var cmdModel = new CMD_R_REG(regWorkMode);
            var requestData = Protocol.buildCommand(cmdModel);
            var answerData = await SendAndReceiveAsync(requestData, token);
            var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);
            var ansModel = new REG_GSMMODULE_WORKMODE_ANSWER(buffer);

            return ansModel.Answer;
        }

        /// <summary>
        /// Batching matches WriteAccountingGroupsGroupAsync, with ten items per command and a
        /// silent return on cancellation. This version uses the non-8b SingleGroupRequest and
        /// GroupWriteRegister types.
        /// </summary>
        public async Task WriteTasksGroupAsync(IEnumerable<SingleGroupRequest<CEAR_TASKS_GR_WRITE>> parameters, CancellationToken ct = default)
        {
            int partitionSize = 10; // 10 - работает. 80 - не работает

            var groups = HelpFunctions.SplitCollection(parameters, partitionSize);
            foreach (IEnumerable<SingleGroupRequest<CEAR_TASKS_GR_WRITE>> item in groups)
            {
                if (ct.IsCancellationRequested)
                    return;

                // Task writes use an item size of 3, where the accounting-group write uses 1; the
                // value is passed straight to GroupWriteRegister.
                byte regItemSize = 3;
                var writeGroups = new GroupWriteRegister<CEAR_TASKS_GR_WRITE>(item.ToList(), regItemSize);

                var cmdModel = new CMD_W_REG(writeGroups);
                var requestData = Protocol.buildCommand(cmdModel);
                var answerData = await SendAndReceiveAsync(requestData, ct);
                var buffer = Protocol.GetRegisterData(
                    answerData,
                    cmdModel,
                    0);
            }
        }
        #endregion
    }
}
