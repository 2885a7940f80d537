using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CEAC_R_SIGNAL_QUALITY_STAT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
#if CE805M_REPEATS // repeat of ReadSignalQualityStat; the one in TasksAndSignalQuality builds the group request that the Models project models
        /// <summary>
        /// Method for reading 0x1A78: Signal quality between client and USPD
        /// </summary>
        public async IAsyncEnumerable<GroupAnswer<SignalQualityStat>> ReadSignalQualityStat(ushort[] indexes, CancellationToken token = default)
        {
            // The whole index list goes out in one request, and one exchange returns every group.
            var requestMemory = Protocol.buildCommand(new CEAC_R_SIGNAL_QUALITY_STAT(indexes));
            var responseMemory = await SendAndReceiveAsync(requestMemory, token);

            // Parsing is finished before the first item is yielded, so a malformed reply fails
            // before the caller sees any result.
            foreach (var result in Pars_CEAC_R_SIGNAL_QUALITY_STAT_ANSWER(indexes, responseMemory))
                yield return result;
        }
#endif

        #region SignalQualityStat

        /// <summary>
        /// Splits a signal quality reply into groups and pairs each group with the requested index
        /// at the same position, so the order of the reply must match the order of inds.
        /// </summary>
        internal IEnumerable<GroupAnswer<SignalQualityStat>> Pars_CEAC_R_SIGNAL_QUALITY_STAT_ANSWER(ushort[] inds, Memory<byte> bytes)
        {
            // Two 2-byte selector fields lead the payload and are skipped before the first group.
            int headerSize = 2 + 2; // StatSel + StatSel2
            int dataSize = 6; // LastRcvCom + FirstRcvCom + StatVal + StatCalc

            // Integer division drops a trailing partial group. For example, a 22-byte payload
            // gives (22 - 4) / 6 = 3 groups at offsets 4, 10 and 16. A payload shorter than 4
            // bytes gives a count of zero or less, so the result is empty.
            var groupCount = (bytes.Length - headerSize) / dataSize;

            var list = new List<GroupAnswer<SignalQualityStat>>();
        
            for (int i = 0; i < groupCount; i++)
            {
                var offset = headerSize + i * dataSize;
                var answer = new CEAC_R_SIGNAL_QUALITY_STAT_ANSWER(bytes.Slice(offset, dataSize));
                // inds[i] throws if the device returns more groups than indexes were requested.
                list.Add(new (inds[i], answer.Answer));
            }
            return list;
        }
    
        #endregion
    }
}
