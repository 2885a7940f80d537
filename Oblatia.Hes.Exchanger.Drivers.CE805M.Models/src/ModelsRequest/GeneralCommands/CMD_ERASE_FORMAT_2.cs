/*
 * Builds the long form of the erase command with Id 0x08. The payload is the erase option byte,
 * then the start and end of the period as DT32 bytes from ToUspdTypeConverter, then one two-byte
 * index for each meter.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_ERASE_FORMAT_2 : CommandAbstract
{
    public EraseOption EraseOption { get; }
    public DateTime StartDt { get; }
    public DateTime EndDt { get; }
    public ushort[] IndexMeters { get; }

    public CMD_ERASE_FORMAT_2(EraseOption eraseOption, DateTime startDt, DateTime endDt, ushort[] indexMeters)
    {
        Id = 0x08;
        EraseOption = eraseOption;
        StartDt = startDt;
        EndDt = endDt;
        IndexMeters = indexMeters;
    }

    public override Memory<byte> ToBytes()
    {
        var outlist = new List<byte>();
        outlist.Add((byte)EraseOption);
        var startDtBytes = ToUspdTypeConverter.GetDT32Byte(StartDt);
        var endDtBytes = ToUspdTypeConverter.GetDT32Byte(EndDt);
        outlist.AddRange(startDtBytes.Concat(endDtBytes).ToArray());
        // Each index goes through BitConverter, so host byte order applies. An empty IndexMeters
        // array leaves only the option byte and the two dates.
        foreach (var indexMeter in IndexMeters)
        {
            outlist.AddRange(BitConverter.GetBytes(indexMeter));
        }
        return outlist.ToArray();
    }
}
