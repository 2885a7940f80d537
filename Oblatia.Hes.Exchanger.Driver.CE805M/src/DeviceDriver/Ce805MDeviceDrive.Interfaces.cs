/*
 * Reads and writes the interfaces-locking register as a LockingParameters value. Each call builds
 * a register model, wraps it in a read or write command, and sends it through Protocol and
 * SendAndReceiveAsync. The reply is decoded by CEAR_INTERFACES_LOCKING_ANSWER. Read and write
 * share that answer type, so both return the locking state as parsed from the device's reply.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;


namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
   public partial class Ce805MDeviceDrive
    {
        #region Locking

        public async Task<LockingParameters> ReadInterfacesLocking(CancellationToken token = default)
        {
            var localParam = new CEAR_INTERFACES_LOCKING();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_INTERFACES_LOCKING_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The LockingParameters argument goes to the write model unchecked, so validation happens
        /// in that model or on the device, not here.
        /// </summary>
        public async Task<LockingParameters> WriteInterfacesLocking(LockingParameters parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_INTERFACES_LOCKING_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_INTERFACES_LOCKING_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // The value returned comes from the reply, not the argument, so a caller can compare
            // it with what was sent.
            return localAnswer.Answer;
        }
        #endregion Locking
    }
}
