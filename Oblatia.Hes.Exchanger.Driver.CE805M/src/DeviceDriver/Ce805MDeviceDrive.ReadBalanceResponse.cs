/*
 * Fetches the list of responses to USSD commands by sending the GSM/GPRS status command with the
 * BalanceResponse subcommand and decoding the one reply.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.BalanceResponse;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.21.1.9 - 14 Responses from the environment of executing USSD commands
        /// </summary>
        public async Task<List<BalanceResponse>> ReadBalanceResponse(CancellationToken token = default)
        {
            // The same CMD_R_GSMGPRS_ST class serves the other GSM/GPRS status reads too; the
            // subcommand code is what sets this request apart, and the answer class below must
            // match it.
            var cmdModel = new CMD_R_GSMGPRS_ST(SubcommandCode.BalanceResponse);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CMD_R_GSMGPRS_ST_BALANCE_RESPONSE_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseMemory));
            return answer.Answer;
        }
    }
}
