/*
 * Reads and writes a boolean register through the driver's common cycle: build a register model,
 * wrap it in CMD_R_REG or CMD_W_REG, encode it with Protocol, send it, then decode the register
 * data with the shared answer type. The read and write pair differ only in the command wrapper and
 * in passing the caller's value into the write model.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;


namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
   public partial class Ce805MDeviceDrive
    {
        #region ConcurrentCollection
        public async Task<bool> ReadConcurrentCollection(CancellationToken token = default)
        {
            var localParam = new REG_CONCURRENT_COLLECTION();

            var cmdModel = new CMD_R_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            // The token reaches only SendAndReceiveAsync, so building and decoding the command
            // cannot be cancelled here.
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new REG_CONCURRENT_COLLECTION_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            return localAnswer.Answer;
        }

        public async Task<bool> WriteConcurrentCollection(bool parameter, CancellationToken token = default)
        {
            var localParam = new REG_CONCURRENT_COLLECTION_WRITE(parameter);

            var cmdModel = new CMD_W_REG(localParam);
            var cmd = Protocol.buildCommand(cmdModel);
            var response = await SendAndReceiveAsync(cmd, token);
            var localAnswer = new REG_CONCURRENT_COLLECTION_ANSWER(Protocol.GetRegisterData(response, cmdModel));
            // There is no exception handling in these methods, so any failure from sending,
            // extracting or decoding goes straight to the caller.
            return localAnswer.Answer;
        }
        #endregion ConcurrentCollection
    }
}
