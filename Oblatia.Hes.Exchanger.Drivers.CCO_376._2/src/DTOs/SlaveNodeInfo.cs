namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;

/// <summary>
/// A slave node (meter) of the coordinator's archive, by its address of up to 12 decimal digits.
/// </summary>
public class SlaveNodeInfo
{
    public string Address { get; set; } = null!;

    /// <summary>
    /// The address as 6 BCD bytes, low byte first, then the protocol type byte (0, transparent);
    /// "123456789012" gives 12 90 78 56 34 12 00.
    /// </summary>
    public byte[] ToBytes()
    {
        var padded = Address.PadLeft(12, '0');
        var bytes = new byte[7];
        for (int i = 0; i < 6; i++)
            bytes[5 - i] = Convert.ToByte(padded.Substring(2 * i, 2), 16);
        return bytes;
    }
}
