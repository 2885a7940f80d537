/*
 * Reads the GSM modem's signal quality as one ResultCellSignalQuality by sending the GSM/GPRS
 * status command with the CellSignalQuality subcommand.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.CellSignalQuality;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.21.1.8 - 8 GSM modem signal quality
        /// </summary>
        public async Task<ResultCellSignalQuality> ReadCellSignalQuality(CancellationToken token = default)
        {
            // The CellSignalQuality subcommand here must agree with the
            // CMD_R_GSMGPRS_ST_CELL_SIGNAL_QUALITY_ANSWER used on the reply; a different
            // subcommand needs its own answer class, as in the other GSM/GPRS status reads.
            var cmdModel = new CMD_R_GSMGPRS_ST(SubcommandCode.CellSignalQuality);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CMD_R_GSMGPRS_ST_CELL_SIGNAL_QUALITY_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseMemory));
            return answer.Answer;
        }
    }
}
