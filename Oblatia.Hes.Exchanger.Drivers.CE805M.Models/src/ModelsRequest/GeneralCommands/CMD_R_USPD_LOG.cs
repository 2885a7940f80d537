/*
 * Builds the log read command with Id 0x0C. ToBytes hands the whole payload over to the
 * USPD_LOG_RequestFormatAbstract passed to the constructor.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_R_USPD_LOG : CommandAbstract
{
    public CMD_R_USPD_LOG_.LogPage LogPage { get; }
    public byte PageOffset { get; }
    public byte? RecordsCount { get; }
    public USPD_LOG_RequestFormatAbstract RequestFormat { get; }

    public CMD_R_USPD_LOG(USPD_LOG_RequestFormatAbstract format)
    {
        Id = 0x0C;
        RequestFormat = format;
    }

    public override Memory<byte> ToBytes()
    {
        return RequestFormat.ToBytes();
    }
}
