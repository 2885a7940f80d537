/*
 * Reads the TCP server settings register as a TcpServerParams by wrapping its register descriptor
 * in a register-read command and decoding the register data of the reply.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for reading 1A0E: TCP Server settings (only for UM_6__v4_15)
        /// </summary>
        public async Task<TcpServerParams> ReadTcpServerParams(CancellationToken token = default)
        {
            // The descriptor takes no constructor arguments, unlike REG_GPRS_APN, which also needs
            // the SIM slot and firmware version.
            var regClass = new CEAR_TCP_SERVER_PARAMS();
            var cmdModel = new CMD_R_REG(regClass);
            var requestBytes = Protocol.buildCommand(cmdModel);

            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CEAR_TCP_SERVER_PARAMS_ANSWER(Protocol.GetRegisterData(responseMemory, cmdModel));

            return answer.Answer;
        }
    }
}
