/*
 * Reads and writes the SSH client settings register as SshClientParameters. Each method builds the
 * register model, wraps it in CMD_R_REG or CMD_W_REG, encodes it, and sends it with
 * SendAndReceiveAsync. It then decodes the extracted register data with
 * CEAR_SSH_CLIENT_PARAMS_ANSWER. Because both directions share that answer type, the write result
 * is the parameter set parsed from the device's reply.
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
        #region SshClient
        public async Task<SshClientParameters> ReadSshClientParams(CancellationToken token = default)
        {
            var localParam = new CEAR_SSH_CLIENT_PARAMS();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_SSH_CLIENT_PARAMS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The SshClientParameters argument is handed to the write model as given, with no
        /// validation in this method.
        /// </summary>
        public async Task<SshClientParameters> WriteSshClientParams(SshClientParameters parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_SSH_CLIENT_PARAMS_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_SSH_CLIENT_PARAMS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // Nothing here catches errors, so failures from the exchange or from decoding reach
            // the caller.
            return localAnswer.Answer;
        }
        #endregion SshClient
    }
}
