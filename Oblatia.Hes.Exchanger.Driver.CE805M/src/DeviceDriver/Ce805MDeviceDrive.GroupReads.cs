/*
 * Reads per-index records from the device in batches and streams each parsed answer as soon as its
 * batch is decoded. Each method splits the requested indexes with SplitCollection(10) and builds
 * one request per batch. It sends the request through SendAndReceiveAsync and unwraps the reply
 * with Protocol.ParseToUspdProtocolLayer. It then hands the remaining bytes to a Pars_ method
 * together with that batch's indexes. Because the results are async streams, the next batch is
 * requested only when the consumer keeps enumerating.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// No cancellation token is accepted here, so SendAndReceiveAsync is called without one and
        /// an in-flight exchange cannot be cancelled from this method.
        /// </summary>
        public async IAsyncEnumerable<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>> GetAccoutingGroups(IEnumerable<ushort> indexes)
        {
            foreach (var indexesList in indexes.SplitCollection(10))
            {
                // The same batch indexes go both into the register request and into the parser, so
                // the parser can pair each decoded record with its index.
                var reg = new GroupReadRegister(new CEAR_ACC_GRPS_PARAMETERS(), indexesList.ToArray());
                CMD_R_REG command = new(reg);
                var msg = this.Protocol.buildCommand(command);
                var response = await SendAndReceiveAsync(msg);
                var data = this.Protocol.ParseToUspdProtocolLayer(command, response);
                // For register reads the first five elements of the parsed data are skipped before
                // record decoding.
                foreach (var item in this.Pars_CEAR_ACC_GRPS_PARAMETERS(data[5..], indexesList.ToArray()))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// [EnumeratorCancellation] lets a token supplied through WithCancellation reach this
        /// parameter and be forwarded to each send.
        /// </summary>
        public async IAsyncEnumerable<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>> GetCEAR_COMM_CHANNELS_GR_ANSWERs(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken ct)
        {
            foreach (var indexesList in indexes.SplitCollection(10))
            {
                var reg = new GroupReadRegister(new CEAR_COMM_CHANNELS_GR(), indexesList.ToArray());
                CMD_R_REG command = new(reg);
                var msg = this.Protocol.buildCommand(command);
                var response = await SendAndReceiveAsync(msg, ct);
                var data = this.Protocol.ParseToUspdProtocolLayer(command, response);
                foreach (var item in this.Pars_CEAR_COMM_CHANNELS_GR(data[5..], indexesList.ToArray()))
                {
                    yield return item;
                }
            }
        }
        public async IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>> GetMeterInfoAsync(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken token)
        {
            foreach (var indexesList in indexes.SplitCollection(10))
            {
                var cmd = new CEAC_R_EXCH_RESULTS_AUDIT();
                // This is a grouped command rather than a register read, which is why the header
                // skipped below is one element longer.
                GroupReadCommand groupCommand = new(indexesList.ToArray(), cmd);
                var msg = this.Protocol.buildCommand(groupCommand);
                var res = await SendAndReceiveAsync(msg, token);
                var data = this.Protocol.ParseToUspdProtocolLayer(groupCommand, res);
                var answers = Pars_CEAC_R_EXCH_RESULTS_AUDIT(data[6..], indexesList.ToArray());

                foreach (var item in answers)
                {
                    // Records with a blank ManufactoryNumber and a zero MeterStatus are dropped,
                    // so the stream can hold fewer items than the indexes requested.
                    if (string.IsNullOrWhiteSpace(item.Answer.ManufactoryNumber) && item.Answer.MeterStatus == 0)
                        continue;
                    yield return item;
                }
            }
        }
    }
}
