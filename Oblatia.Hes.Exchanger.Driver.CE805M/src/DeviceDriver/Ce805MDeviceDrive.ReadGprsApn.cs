using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.6	1A1C	2350	REG_GPRS_APN - Access Point Name (APN) parameters and authorization data for authentication in the created GPRS-connection. Response parameter depends on <i>.
        /// </summary>
        public async Task<SimCardParameters> ReadGprsApn(SimSlot simSlot, UspdFirmwareVersion version, CancellationToken token = default)
        {
            // The register model takes both the SIM slot and the firmware version, so the request
            // is built for the chosen slot and the given firmware version. A version that does not
            // match the device may give a request or a reply in a different form.
            var regClass = new REG_GPRS_APN(simSlot, version);
            var cmdModel = new CMD_R_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The reply is parsed into SimCardParameters, the same type WriteGprsApn accepts, so a
            // value that was read can be written back.
            var answer = new REG_GPRS_APN_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
