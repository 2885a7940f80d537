/*
 * Reads the modem's network registration status by sending the GSM/GPRS status command with the
 * NetworkRegistrationStatus subcommand and decoding the one reply into a
 * NetworkRegistrationStatus.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.NetworkRegistrationStatus;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.21.1.12 - 18
        /// Network registration status
        /// </summary>
        public async Task<NetworkRegistrationStatus> ReadNetworkRegistrationStatus(CancellationToken token = default)
        {
            var cmdModel = new CMD_R_GSMGPRS_ST(SubcommandCode.NetworkRegistrationStatus);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The reply is unpacked against the same command model that built the request, then
            // the subcommand-specific answer class turns it into the returned value.
            var answer = new CMD_R_GSMGPRS_ST_NETWORK_REGISTRATION_STATUS_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseMemory));
            return answer.Answer;
        }
    }
}
