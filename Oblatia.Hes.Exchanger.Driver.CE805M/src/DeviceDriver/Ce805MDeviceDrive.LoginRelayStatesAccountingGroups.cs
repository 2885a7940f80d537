using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Authorization;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {

        #region Авторизация

        /// <summary>
        /// Авторизация пользователя. Если seed не передан, он запрашивается у устройства.
        /// </summary>
        public async Task<UserPermissions> LoginAsync(string username, string password, Memory<byte> seedBytes, byte seedReqCount, CancellationToken token)
        {
            // An empty seed makes the driver fetch one from the device first, using seedReqCount;
            // a supplied seed is used as is, without a device round trip.
            if (seedBytes.IsEmpty)
            {
                var seedAnswer = await GetSeedAsync(seedReqCount, token);
                seedBytes = seedAnswer.PseudoRandomNamber;
            }

            // The session timeout is passed to the login command in whole and fractional seconds
            // from Settings.
            var request = new CMD_LOGIN(username, password, seedBytes, Settings.SessionTimeOut.TotalSeconds);
            var bytes = Protocol.buildCommand(request);
            bytes = await SendAndReceiveAsync(bytes, token);
            bytes = Protocol.ParseToUspdProtocolLayer(request, bytes);
            // The permissions are taken from the first byte of the parsed reply; an empty reply
            // would throw here.
            return (UserPermissions)bytes.Span[0];
        }

        #endregion




        // Реле

#if CE805M_REPEATS // repeat of GetSignalRelayState (CommandsAndGroupWrites); its parser Pars_CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL is not in the files
        /// <summary>
        /// Получить статус реле FORMAT_2
        /// </summary>
        public async Task<CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL> GetRelayStatus_Format_2(
            RelayType relayType, ushort firstMeterIndex, ushort metersNumber, CancellationToken token)
        {
            var request = new CEAC_R_MWDI_RELAY_ST_FORMAT_2(relayType, firstMeterIndex, metersNumber);
            var bytes = Protocol.buildCommand(request);
            bytes = await SendAndReceiveAsync(bytes, token);
            bytes = Protocol.ParseToUspdProtocolLayer(request, bytes);
            // One request covers metersNumber meters starting at firstMeterIndex; no batching is
            // applied.
            var answer = Pars_CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL(bytes);
            return answer;
        }
#endif

        /// <summary>
        /// Получить статус реле.
        /// </summary>
        public async IAsyncEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>> Get_CEAC_R_MWDI_RELAY_ST_EX(ushort[] indexes, RelayType relayType, [EnumeratorCancellation] CancellationToken token)
        {
            // Meter indexes are sent in batches of at most 10, one request per batch. A list of 25
            // indexes gives three requests of 10, 10 and 5. An empty array sends nothing and
            // yields nothing.
            var indexArrays = HelpFunctions.SplitCollection(indexes, 10);

            foreach (var indexArray in indexArrays)
            {
                var command = new CEAC_R_MWDI_RELAY_ST_EX(relayType);
                // The batch is materialised with ToArray twice, once here and once for the parser,
                // so both see the same index order.
                GroupReadCommand cmd = new(indexArray.ToArray(), command, 10);
                var bytes = Protocol.buildCommand(cmd);
                bytes = await SendAndReceiveAsync(bytes, token);
                bytes = Protocol.ParseToUspdProtocolLayer(cmd, bytes);
                // The first 5 bytes of the parsed group reply are skipped before per-meter
                // parsing; the remainder is split against indexArray, so the parser sees entries
                // in the same order as the requested indexes.
                int startIndex = 5;
                bytes = bytes.Slice(startIndex, bytes.Length - startIndex);
                var answers = Pars_CEAC_R_MWDI_RELAY_ST_EX(bytes, indexArray.ToArray());
                // Answers are yielded as soon as their batch is parsed, so a consumer gets the
                // first meters before later batches are requested; a failure in a later batch ends
                // the stream after earlier answers were already returned.
                foreach (var answer in answers)
                {
                    yield return answer;
                }
            }
        }



        /// <summary>
        /// Запрос изменяемых параметров группы учета (тарифное расписание)
        /// </summary>
        public async IAsyncEnumerable<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>> Get_CEAR_ACC_GRPS_PARAMETERS(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken ct)
        {
            // Same batching as the relay read: groups of at most 10 indexes, each a separate
            // register read.
            var indexArrays = HelpFunctions.SplitCollection(indexes, 10);

            foreach (var indexArray in indexArrays)
            {
                CEAR_ACC_GRPS_PARAMETERS command = new CEAR_ACC_GRPS_PARAMETERS();
                // The register read is wrapped in CMD_R_REG; the third argument is passed as 3
                // here, unlike the 10 used for the relay group command.
                GroupReadRegister regGroup = new(command, indexArray.ToArray(), 3);
                CMD_R_REG request = new(regGroup);

                var requestBytes = Protocol.buildCommand(request);
                var bytes = await SendAndReceiveAsync(requestBytes, ct);
                bytes = Protocol.ParseToUspdProtocolLayer(request, bytes);
                // As in the relay group read, the first 5 bytes of the parsed reply are dropped;
                // the rest is handed to the parser together with the indexes of this batch.
                int startIndex = 5;
                bytes = bytes.Slice(startIndex, bytes.Length - startIndex);

                var answers = Pars_CEAR_ACC_GRPS_PARAMETERS(bytes, indexArray.ToArray());
                foreach (var answer in answers)
                {
                    yield return answer;
                }
            }
        }
    }
}
