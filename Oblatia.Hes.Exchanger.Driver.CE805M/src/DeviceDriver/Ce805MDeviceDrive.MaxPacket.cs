/*
 * Reads and writes a ushort register through the driver's common request cycle. It builds a
 * register model, wraps it in a read or write command, encodes and sends it, then decodes the
 * register data from the reply. Both methods use CEAR_MAX_PACKET_S_ANSWER, so the value returned
 * by a write is the one decoded from the device's reply.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
   public partial class Ce805MDeviceDrive
    {
        #region MaxPacket
        public async Task<ushort> ReadMaxPacket(CancellationToken token = default)
        {
            var localParam = new CEAR_MAX_PACKET_S();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_MAX_PACKET_S_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The ushort type limits the argument to 0 through 65535. Any narrower limit the device
        /// has is not checked here.
        /// </summary>
        public async Task<ushort> WriteMaxPacket(ushort parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_MAX_PACKET_S_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_MAX_PACKET_S_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        #endregion MaxPacket
    }
}
