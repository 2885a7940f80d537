/*
 * Decodes an access record by splitting Flags into bytes. Byte 0 is the physical interface, byte 1
 * the network address and byte 2 the user number, while bit 24 alone gives the result.
 * PhysicalInterface keeps byte 0 and casts it to the enum of whichever device model the caller
 * asks for.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_ACCESS_ANSWER : LogRecord
{
    public OLP_ACCESS_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public PhysicalInterface PhysicalInterface 
                    => new PhysicalInterface((byte)Flags);

    public byte IncomingDeviceNetworkAddress 
                    => (byte)(Flags >> 8);

    public byte UserNumber 
                    => (byte)(Flags >> 16);
    public AccessResult Result 
                    => (AccessResult)(Flags >> 24 & 0x1);
}

public class PhysicalInterface
{
    private readonly byte flags;

    public PhysicalInterface(byte _flags)
    {
        this.flags = _flags;
    }

    public enum CE805 : byte
    {
        GSM_module, RS485, RS485_additional, CAN
    }
    public enum CE805M : byte
    {
        /// <summary>
        /// With TCP_port_5205 set to 4, the following members become 5 and 6, and 3 has no name.
        /// </summary>
        GSM_module, RS485_1, RS485_2, TCP_port_5205 = 4, TCP_GPRS_3G_4G, USB
    }
    public enum USPD164_01M : byte
    {
        RS232, RS485_1, RS485_2, CAN
    }

    public USPD164_01M GetUSPD164_01M
        => (USPD164_01M)this.flags;

    public CE805 GetCE805
        => (CE805)this.flags;

    public CE805M GetCE805M
        => (CE805M)this.flags;
}
