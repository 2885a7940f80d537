/*
 * Writes a new connection-test address to the device and returns the string decoded from the
 * reply. The value goes into a _WRITE register descriptor wrapped in CMD_W_REG, and the reply is
 * decoded by the same answer class the read uses.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CONN_TESTING_SERVER;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.5	1A1C	234B	CEAR_CONN_TESTING_SERVER - Address (DNS name) to be tested. Responses of USPD depend on the parameter <i> .
        /// </summary>  
        public async Task<string> WriteConnTestingServer(string parameter, CancellationToken token = default)
        {
            var regClass = new CEAR_CONN_TESTING_SERVER_WRITE(parameter);
            var cmdModel = new CMD_W_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CEAR_CONN_TESTING_SERVER_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            // The returned string comes from the device's reply, not from parameter, so it can be
            // compared with the value that was sent.
            return answer.Answer;
        }
    }
}
