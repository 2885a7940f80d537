using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SIM_CHG_MAX_TRIES;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.2	1A1C	2346	REG_GPRS_SIM_CHG_MAX_TRIES - Registry records the number of switches GSM modem on another SIM-card, if the link is not established. When the mode is Backup clutch is 
        /// returned to the main SIM-card after a specific number of incompleted switches to backup SIM-card. 
        /// Only after the implementation of sufficient time interval between the switches GSM modem. Responses of USPD depend on the parameter <i>.
        /// </summary> 
        public async Task<byte> WriteGprsSimChgMaxTries(byte parameter, CancellationToken token = default)
        {
            // Writes the number of SIM switch attempts and returns the value from the device
            // reply. The reply is decoded with the same register answer type used elsewhere, so
            // the returned byte is whatever the device reports, not the requested value.
            var regClass = new REG_GPRS_SIM_CHG_MAX_TRIES_WRITE(parameter);
            // The write model wraps the register. GetRegisterData later uses this same cmdModel to
            // locate the register data in the reply.
            var cmdModel = new CMD_W_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The reply is checked against the command that was sent, so the cmdModel passed here
            // must be the one that built the request.
            var answer = new REG_GPRS_SIM_CHG_MAX_TRIES_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
