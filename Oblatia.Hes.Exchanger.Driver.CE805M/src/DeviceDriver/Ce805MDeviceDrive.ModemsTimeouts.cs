/*
 * Reads and writes the modem timeout register as an MdiWaitingTime value. A register model is
 * wrapped in a read or write command, encoded by Protocol and exchanged through
 * SendAndReceiveAsync. Protocol.GetRegisterData then extracts the reply data, using the same
 * command model, for CEAR_MODEMS_TIMEOUTS_ANSWER to decode. The shared answer type means a write
 * returns the timeouts the device reports, not its input.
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
        #region ModemsTimeouts
        public async Task<MdiWaitingTime> ReadModemsTimeouts(CancellationToken token = default)
        {
            var localParam = new CEAR_MODEMS_TIMEOUTS();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_MODEMS_TIMEOUTS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The MdiWaitingTime argument reaches the write model unchanged, and none of its values
        /// are range-checked here.
        /// </summary>
        public async Task<MdiWaitingTime> WriteModemsTimeouts(MdiWaitingTime parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_MODEMS_TIMEOUTS_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            // The cancellation token applies only to this exchange with the device.
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_MODEMS_TIMEOUTS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        #endregion ModemsTimeouts
    }
}
