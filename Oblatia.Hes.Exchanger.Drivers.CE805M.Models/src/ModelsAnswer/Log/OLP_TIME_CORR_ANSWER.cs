/*
 * Decodes a time correction record: byte 0 is a signed correction and byte 1 the interface it came
 * through.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_TIME_CORR_ANSWER : LogRecord
{
    public OLP_TIME_CORR_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    /// <summary>
    /// The cast reads byte 0 as two's complement, so 0xFB gives -5.
    /// </summary>
    public sbyte CorrectionValue 
                    => (sbyte)Flags;

    public CorrectionInterface CorrectionInterface 
         => new CorrectionInterface((byte)(Flags >> 8));
}

/// <summary>
/// Mirrors PhysicalInterface, except that the CE805M enum adds NTP as 7 and GPS as 8.
/// </summary>
public class CorrectionInterface
{
    private readonly byte flags;

    public CorrectionInterface(byte _flags)
    {
        this.flags = _flags;
    }

    public enum CE805 : byte
    {
        GSM_module, RS485, RS485_additional, CAN
    }
    public enum CE805M : byte
    {
        GSM_module, RS485_1, RS485_2, TCP_port_5205 = 4, TCP_GPRS_3G_4G, USB, 
        NTP, //:0x07
        GPS, //0x08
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
