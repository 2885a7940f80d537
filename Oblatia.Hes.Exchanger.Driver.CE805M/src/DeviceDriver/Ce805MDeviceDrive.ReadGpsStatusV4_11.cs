/*
 * Reads the UTC form of the GPS/Glonass module status as a GpsStatusV4_11, sending the GSM/GPRS
 * status command with its own subcommand code.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatusV4_11;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Method for working 7.26.21.1.13 - 20
        ///  GPS/Glonass module status (UTC)
        /// </summary>
        public async Task<GpsStatusV4_11> ReadGpsStatusV4_11(CancellationToken token = default)
        {
            var cmdModel = new CMD_R_GSMGPRS_ST(SubcommandCode.GpsStatusV4_11);
            var requestBytes = Protocol.buildCommand(cmdModel);
            var responseMemory = await SendAndReceiveAsync(requestBytes, token);
            // The answer class is the V4_11 one, matching the subcommand on the request; swapping
            // in the ReadGpsStatus pair would return the other report type.
            var answer = new CMD_R_GSMGPRS_ST_GPS_STATUS_V4_11_ANSWER(Protocol.ParseToUspdProtocolLayer(cmdModel, responseMemory));
            return answer.Answer;
        }
    }
}
