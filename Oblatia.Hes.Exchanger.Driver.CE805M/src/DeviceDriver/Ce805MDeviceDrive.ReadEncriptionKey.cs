/*
 * Reads the client-to-device encryption key register as a string, using the same register-read
 * path as the other register getters: descriptor, CMD_R_REG wrapper, one exchange, then
 * GetRegisterData.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ENCRIPTION_KEY;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.4	1A1C	234A	CEAR_ENCRIPTION_KEY - Encryption key between client and USPD. 
        /// Responses of USPD depend on the parameter <i>.
        /// </summary>  
        public async Task<string> ReadEncriptionKey(CancellationToken token = default)
        {
            var regClass = new CEAR_ENCRIPTION_KEY();
            // CMD_R_REG takes only the register descriptor, so the read carries no value; the
            // write counterpart wraps a _WRITE descriptor in CMD_W_REG instead.
            var cmdModel = new CMD_R_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CEAR_ENCRIPTION_KEY_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
