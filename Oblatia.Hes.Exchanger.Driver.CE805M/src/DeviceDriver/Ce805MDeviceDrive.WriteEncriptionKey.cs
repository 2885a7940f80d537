/*
 * Writes a new client-to-device encryption key and returns the string decoded from the device's
 * reply, using the write-register path: a _WRITE descriptor, the CMD_W_REG wrapper, one exchange
 * and GetRegisterData.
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
        public async Task<string> WriteEncriptionKey(string parameter, CancellationToken token = default)
        {
            var regClass = new CEAR_ENCRIPTION_KEY_WRITE(parameter);
            var cmdModel = new CMD_W_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The reply is decoded with CEAR_ENCRIPTION_KEY_ANSWER, the same class
            // ReadEncriptionKey uses, so both methods return the value in the same form.
            var answer = new CEAR_ENCRIPTION_KEY_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
