/*
 * Reads and writes two registers: logging settings as LoggingSettings and a logging-off moment as
 * DateTime. Every method follows the same sequence. It creates a register model, wraps it in
 * CMD_R_REG or CMD_W_REG, and encodes it with Protocol.buildCommand. It then exchanges it through
 * SendAndReceiveAsync and decodes the reply with the matching answer type. Each register's read
 * and write share one answer type, so writes return the device's reported value rather than their
 * argument.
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
        #region Logging

        public async Task<LoggingSettings> ReadLoggingParameters(CancellationToken token = default)
        {
            var localParam = new CEAR_LOGGING_PARAMETERS();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_LOGGING_PARAMETERS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        public async Task<LoggingSettings> WriteLoggingParameters(LoggingSettings parameter, CancellationToken token = default)
        {
            // The LoggingSettings argument goes to the write model as given, and no field is
            // checked here.
            var localParam = new CEAR_LOGGING_PARAMETERS_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_LOGGING_PARAMETERS_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // The returned settings are parsed from the device's reply to the write command.
            return localAnswer.Answer;
        }

        public async Task<DateTime> ReadLoggingOffDateTime(CancellationToken token = default)
        {
            var localParam = new CEAR_LOGGING_OFF_DATE_TIME();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new CEAR_LOGGING_OFF_DATE_TIME_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        /// <summary>
        /// The DateTime is handed to the write model unchanged. No conversion of its Kind or
        /// precision happens in this method.
        /// </summary>
        public async Task<DateTime> WriteLoggingOffDateTime(DateTime parameter, CancellationToken token = default)
        {
            var localParam = new CEAR_LOGGING_OFF_DATE_TIME_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            // Decoding uses the same answer type as the read, so the returned DateTime reflects
            // what the device sent back. It can differ from the argument if the register stores
            // less precision.
            var localAnswer = new CEAR_LOGGING_OFF_DATE_TIME_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }
        #endregion Logging
    }
}
