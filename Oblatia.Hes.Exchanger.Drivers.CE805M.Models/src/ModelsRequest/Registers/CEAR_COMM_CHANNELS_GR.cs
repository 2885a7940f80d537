/*
 * Models register 0x63 for communication channel groups. The write class holds the channel
 * settings, and its ToBytes packs them into a 12-byte payload: one byte combining tariffication
 * group and interface, four bytes of exchange speed, then modem type, modem version, modem
 * address, addressing method and try count. This payload carries no register id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_COMM_CHANNELS_GR
/// </summary>
public class CEAR_COMM_CHANNELS_GR : RegisterAbstract
{
    public CEAR_COMM_CHANNELS_GR()
    {
        RegisterId = 0x63;
    }

    public override Memory<byte> ToBytes()
    {
        return new Memory<byte>([]);
    }
}

/// <summary>
/// Регистр CEAR_COMM_CHANNELS_GR_WRITE
/// </summary>
public class CEAR_COMM_CHANNELS_GR_WRITE : RegisterAbstract
{
    public InterfaceType Interface { get; }
    public TarifficationGroup TarifficationGroup { get; }
    public ExchangeSpeed ExchangeSpeed { get; }
    public ModemType ModemType { get; }
    public ushort ModemVersion { get; }
    public ushort ModemAddress { get; }
    public AddressingMethod AddressingMethod { get; }
    public byte TryCount { get; }

    public CEAR_COMM_CHANNELS_GR_WRITE(
        InterfaceType _interface,
        TarifficationGroup tarifficationGroup,
        ExchangeSpeed exchangeSpeed,
        ModemType modemType,
        ushort modemVersion,
        ushort modemAddress,
        AddressingMethod addressingMethod,
        byte tryCount)
    {
        RegisterId = 0x63;
        Interface = _interface;
        TarifficationGroup = tarifficationGroup;
        ExchangeSpeed = exchangeSpeed;
        ModemType = modemType;
        ModemVersion = modemVersion;
        ModemAddress = modemAddress;
        AddressingMethod = addressingMethod;
        TryCount = tryCount;
    }

    public override Memory<byte> ToBytes()
    {
        // Puts the group in the high nibble and the interface in the low nibble, so a group value
        // of 2 with an interface value of 1 gives 0x21.
        var internByte = (byte)((byte)TarifficationGroup << 4 | (byte)Interface);
        // GetBytes on a uint returns 4 bytes in machine byte order, which sizes the array at 1 + 4
        // + 7 = 12.
        var exchangeSpeedBytes = BitConverter.GetBytes((uint)ExchangeSpeed);
        var index = 0;
        var data = new byte[1 + exchangeSpeedBytes.Length + 7];
        data[index] = internByte;
        index++;
        // The speed bytes fill offsets 1 to 4, right after the packed byte.
        var source = new ReadOnlySpan<byte>(exchangeSpeedBytes);
        var destination = new Span<byte>(data).Slice(index, source.Length);
        source.CopyTo(destination);
        index += source.Length;
        data[index] = (byte)ModemType;
        index++;
        // Version and address are written low byte first, at offsets 6–7 and 8–9, whatever the
        // machine order; for example, 0x1234 becomes 34 12.
        data[index] = (byte)ModemVersion;
        index++;
        data[index] = (byte)(ModemVersion >> 8);
        index++;
        data[index] = (byte)ModemAddress;
        index++;
        data[index] = (byte)(ModemAddress >> 8);
        index++;
        // Offsets 10 and 11 end the payload, and index stops at 11, the last slot.
        data[index] = (byte)AddressingMethod;
        index++;
        data[index] = TryCount;
        return new Memory<byte>(data);
    }
}
