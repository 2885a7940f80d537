/*
 * Builds the command with Id 0x1E for a range of meters. The payload is the first meter index and
 * the meter count, each as two low-byte-first bytes, followed by the relay type byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_MWDI_RELAY_ST_FORMAT_2 : CommandAbstract
{
    public ushort FirstMeterIndex { get; }
    public ushort MetersNumber { get; }
    public RelayType? RelayType { get; }

    public CEAC_R_MWDI_RELAY_ST_FORMAT_2(ushort firstMeterIndex, ushort metersNumber, RelayType relayType)
    {
        Id = 0x1E;
        FirstMeterIndex = firstMeterIndex;
        MetersNumber = metersNumber;
        RelayType = relayType;
    }

    public override Memory<byte> ToBytes()
    {
        // The shifts write the low byte first whatever the host order is, so a first index of 300
        // (0x012C) becomes 2C 01.
        return new byte[]
        {
            (byte)FirstMeterIndex,
            (byte)(FirstMeterIndex >> 0x08),
            (byte)MetersNumber,
            (byte)(MetersNumber >> 0x08),
            (byte)RelayType!,
        };
    }
}
