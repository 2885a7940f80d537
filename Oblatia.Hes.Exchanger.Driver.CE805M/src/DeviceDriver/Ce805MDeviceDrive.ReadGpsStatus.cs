/*
 * Reads the GPS/Glonass module status as one GpsStatus through the GSM/GPRS status command with
 * the GpsStatus subcommand.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatus;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.21.1.11 - 15  GPS/Glonass Module Status
        /// </summary>
        public async Task<GpsStatus> ReadGpsStatus(CancellationToken token = default)
        {
            // ReadGpsStatusV4_11 uses a separate subcommand and answer class for the UTC form of
            // this report; this method keeps the GpsStatus pair.
            var cmdModel = new CMD_R_GSMGPRS_ST(SubcommandCode.GpsStatus);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            var answer = new CMD_R_GSMGPRS_ST_GPS_STATUS_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseMemory));
            return answer.Answer;
        }
    }
}
