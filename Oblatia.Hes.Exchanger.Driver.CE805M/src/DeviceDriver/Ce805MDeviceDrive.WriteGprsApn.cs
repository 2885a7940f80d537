/*
 * Writes APN and authorization parameters for a GPRS connection and returns the SimCardParameters
 * decoded from the device's reply, through a write-register command and the same answer class
 * ReadGprsApn uses.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.6	1A1C	2350	REG_GPRS_APN - Access Point Name (APN) parameters and authorization data for authentication in the created GPRS-connection.
        /// </summary>
        public async Task<SimCardParameters> WriteGprsApn(SimCardParameters parameter, CancellationToken token = default)
        {
            // Unlike the read, which needs a SIM slot and firmware version for REG_GPRS_APN, the
            // write descriptor takes only the SimCardParameters object.
            var regClass = new REG_GPRS_APN_WRITE(parameter);
            var cmdModel = new CMD_W_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new REG_GPRS_APN_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
