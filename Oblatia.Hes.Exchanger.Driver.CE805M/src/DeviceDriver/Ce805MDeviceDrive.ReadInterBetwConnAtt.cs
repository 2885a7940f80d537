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
        public async Task<byte> ReadInterBetwConnAtt(CancellationToken token = default)
        {
            // Reads the interval between connection attempts as one byte. Read and write share the
            // same answer type, so both return the device's current value in the same form.
            var regClass = new CEAR_INTER_BETW_CONN_ATT();
            var cmdModel = new CMD_R_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // GetRegisterData takes the same cmdModel that built the request so it can match the
            // reply to the register that was read.
            var answer = new CEAR_INTER_BETW_CONN_ATT_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));
            
            return answer.Answer;
        }
    }
}
