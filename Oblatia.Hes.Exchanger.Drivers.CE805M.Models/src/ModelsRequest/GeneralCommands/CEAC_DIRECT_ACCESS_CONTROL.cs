/*
 * Builds the payload of the command with Id 0x34, which opens or closes direct access to a slave
 * interface. Closing sends only the action byte. Any other action also sends the interface, the
 * timeout and the byte-to-byte interval.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_DIRECT_ACCESS_CONTROL : CommandAbstract
{
    public InterfaceAction Action { get; set; }
    public SlaveInterfaceType SlaveInterface { get; set; }
    public ushort Timeout { get; set; } = 30;
    public ushort ByteToByteInterval { get; set; }

    public CEAC_DIRECT_ACCESS_CONTROL(InterfaceAction action,
        SlaveInterfaceType slaveInterface,
        ushort timeout, ushort byteToByteInterval)
    {
        Id = 0x34;
        Action = action;
        SlaveInterface = slaveInterface;
        Timeout = timeout;
        ByteToByteInterval = byteToByteInterval;
    }

    public override Memory<byte> ToBytes()
    {
        var outList = new List<byte>
        {
            (byte)Action,
        };
        // A close request carries no interface parameters, so its payload is one byte long; every
        // other action gives six bytes.
        if (Action == InterfaceAction.Close)
            return outList.ToArray();

        outList.Add((byte)SlaveInterface);
        // BitConverter writes in host byte order, so on a little-endian host a timeout of 30
        // becomes 1E 00.
        outList.AddRange(BitConverter.GetBytes(Timeout));
        outList.AddRange(BitConverter.GetBytes(ByteToByteInterval));

        return outList.ToArray();
    }
}
