/*
 * Reads and writes one boolean device register over the driver's shared request cycle. A register
 * model is wrapped in a read or write command, and Protocol encodes it. SendAndReceiveAsync
 * exchanges it with the device, and Protocol.GetRegisterData pulls the register bytes from the
 * reply for the answer model to decode. Both methods decode with the same answer type, so a write
 * returns what the device reports back.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;


namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
   public partial class Ce805MDeviceDrive
    {
        #region AddrOriginControl
        public async Task<bool> ReadAddrOriginControl(CancellationToken token = default)
        {
            // A fresh parameter model is built on every call, and nothing is cached between reads.
            var localParam = new CEAR_ADDR_ORIGIN_CONTROL();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_ADDR_ORIGIN_CONTROL_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        public async Task<bool> WriteAddrOriginControl(bool parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_ADDR_ORIGIN_CONTROL_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            // The same cmdModel instance that built the request is passed to GetRegisterData, so
            // the reply is interpreted against the command that produced it.
            var localAnswer = new CEAR_ADDR_ORIGIN_CONTROL_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        #endregion AddrOriginControl
    }
}
