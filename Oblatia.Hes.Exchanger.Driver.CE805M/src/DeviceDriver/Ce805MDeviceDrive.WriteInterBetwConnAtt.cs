using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_INTER_BETW_CONN_ATT;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.11.3	1A1C	2349	CEAR_INTER_BETW_CONN_ATT - Time interval between attempts to connect to the remote server. Responses of USPD depend on the parameter <i>.
        /// </summary> 
        public async Task<byte> WriteInterBetwConnAtt(byte parameter, CancellationToken token = default)
        {
            // Writes the interval between connection attempts. The returned byte is parsed from
            // the device reply rather than echoed from the parameter, so callers can compare it
            // with the requested value.
            var regClass = new CEAR_INTER_BETW_CONN_ATT_WRITE(parameter);
            var cmdModel = new CMD_W_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The answer type is the same one used for reading, so the write reply is expected to
            // carry the register's value.
            var answer = new CEAR_INTER_BETW_CONN_ATT_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
