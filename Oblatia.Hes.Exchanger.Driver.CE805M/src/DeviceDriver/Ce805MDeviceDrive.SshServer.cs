/*
 * Reads and writes the SSH server settings register as SshServerParameters, using the same request
 * cycle as the driver's other register pairs. The cycle is: model, command wrapper,
 * Protocol.buildCommand, SendAndReceiveAsync, Protocol.GetRegisterData, then
 * CEAR_SSH_SERVER_PARAMS_ANSWER. The write path decodes with the read's answer type, so it returns
 * what the device reports after the write.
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
        #region SshServer
        public async Task<SshServerParameters> ReadSshServerParams(CancellationToken token = default)
        {
            var localParam = new CEAR_SSH_SERVER_PARAMS();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_SSH_SERVER_PARAMS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The SshServerParameters argument is passed unchanged into the write model, and no field
        /// is checked here.
        /// </summary>
        public async Task<SshServerParameters> WriteSshServerParams(SshServerParameters parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_SSH_SERVER_PARAMS_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_SSH_SERVER_PARAMS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // The returned value comes from the device's reply, so a caller can compare it with
            // the argument to see what was applied.
            return localAnswer.Answer;
        }

        #endregion SshServer
    }
}
