/*
 * Builds the command with Id 0x1D, whose four-byte payload is the first meter index and the meter
 * count. Explicit shifts write each value low byte first, so index 1 and count 16 give 01 00 10
 * 00.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_RELAY_CTRL_RES : CommandAbstract
{
    public ushort FirstMeterIndex { get; }
    public ushort MetersNumber { get; }

    public CEAC_R_RELAY_CTRL_RES(ushort firstMeterIndex, ushort metersNumber)
    {
        Id = 0x1D;
        FirstMeterIndex = firstMeterIndex;
        MetersNumber = metersNumber;
    }

    public override Memory<byte> ToBytes()
    {
        return new byte[]
        {
            (byte)FirstMeterIndex,
            (byte)(FirstMeterIndex >> 0x08),
            (byte)MetersNumber,
            (byte)(MetersNumber >> 0x08),
        };
    }
}
