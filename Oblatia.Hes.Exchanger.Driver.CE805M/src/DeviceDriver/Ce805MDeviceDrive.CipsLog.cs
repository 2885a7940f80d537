/*
 * Reads the device status log for the filter held in a CipsLogRequest, in one request and one
 * reply, and returns the entries as a list.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_LOG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CipsLog;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for read 7.26.21.1.5.2 - 24 GCI status log
        /// </summary>
        public async Task<List<CipsLogResponse>> ReadCipsLog(CipsLogRequest parameter, CancellationToken token = default)
        {
            // The request parameter goes into the command model, which is reused below, so the
            // reply is unpacked against the same command that produced the request bytes.
            var cmdModel = new CEAC_R_CIPS_LOG(parameter);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseBytes = await SendAndReceiveAsync(requestBytes, token);
            // The protocol-layer result is handed to the answer class, whose Answer property is
            // what the method returns.
            var answer = new CEAC_R_CIPS_LOG_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));
            return answer.Answer;
        }
    }
}
