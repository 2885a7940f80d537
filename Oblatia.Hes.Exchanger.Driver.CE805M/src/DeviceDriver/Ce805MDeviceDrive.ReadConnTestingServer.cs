/*
 * Reads the address (DNS name) the device uses for connection tests as a string. A register
 * descriptor is wrapped in a generic register-read command, sent through SendAndReceiveAsync, and
 * the reply's register data is decoded by the matching answer class.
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
        public async Task<string> ReadConnTestingServer(CancellationToken token = default)
        {
            var regClass = new CEAR_CONN_TESTING_SERVER();
            var cmdModel = new CMD_R_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // Register replies go through GetRegisterData rather than ParseToUspdProtocolLayer,
            // and its argument order is the reply first, then the command model.
            var answer = new CEAR_CONN_TESTING_SERVER_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
