/*
 * Reads and writes a ushort register through the driver's shared cycle. The cycle is: register
 * model, command wrapper, Protocol.buildCommand, SendAndReceiveAsync, then
 * Protocol.GetRegisterData feeding CEAR_METERS_EXCHANGE_BAN_ANSWER. Read and write decode their
 * replies the same way, so each returns the register value as reported by the device.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
   public partial class Ce805MDeviceDrive
    {
        #region MetersExchangeBan

        public async Task<ushort> ReadMetersExchangeBan(CancellationToken token = default)
        {
            var localParam = new CEAR_METERS_EXCHANGE_BAN();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_METERS_EXCHANGE_BAN_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The ushort parameter is passed to the write model as is, within the type's 0 to 65535
        /// range. No other bound is enforced in this method.
        /// </summary>
        public async Task<ushort> WriteMetersExchangeBan(ushort parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_METERS_EXCHANGE_BAN_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_METERS_EXCHANGE_BAN_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // Any failure while sending or decoding goes to the caller, because nothing here
            // catches it.
            return localAnswer.Answer;
        }
        #endregion MetersExchangeBan
    }
}
