/*
 * Reads the current state report as a single CipsState, with no request parameters, through the
 * shared Protocol field and one SendAndReceiveAsync exchange.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_STATE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for read 7.26.21.1.5.1 - 23 GCI state report
        /// </summary>
        public async Task<CipsState> ReadCipsState(CancellationToken token = default)
        {
            var cmdModel = new CEAC_R_CIPS_STATE();
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseBytes = await SendAndReceiveAsync(requestBytes, token);
            // The command model built above is passed again here, together with the reply bytes,
            // so building and parsing stay tied to the same command.
            var answer = new CEAC_R_CIPS_STATE_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseBytes));
            return answer.Answer;
        }
    }
}
