/*
 * Builds the write payload of register 0xB6: a tariff count byte followed by one byte of behaviour
 * flags.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;

public class CEAR_ACC_GRPS_PARAMETERS_WRITE : RegisterAbstract
{
    public byte TariffsCount { get; }
    public bool JournalsCollection { get; }
    public bool ReadRelayState { get; }
    public bool WriteDateTime { get; }
    public bool SessionMode { get; }

    public CEAR_ACC_GRPS_PARAMETERS_WRITE(byte tariffsCount, bool journalsCollection, bool readRelayState, bool writeDateTime, bool sessionMode)
    {
        RegisterId = 0xB6;
        TariffsCount = tariffsCount;
        JournalsCollection = journalsCollection;
        ReadRelayState = readRelayState;
        WriteDateTime = writeDateTime;
        SessionMode = sessionMode;
    }

    public override Memory<byte> ToBytes()
    {
        // The flags use bits 0, 1, 2 and 4, and bit 3 and bits 5 to 7 stay zero. Journals
        // collection plus session mode gives 0x11, and all four flags set gives 0x17.
        byte flags = (byte)((JournalsCollection ? 0x01 : 0x00) |
                            (ReadRelayState ? 0x02 : 0x00) |
                            (WriteDateTime ? 0x04 : 0x00) |
                            (SessionMode ? 0x10 : 0x00));
        return new byte[] { TariffsCount, flags };
    }
}
