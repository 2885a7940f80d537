/*
 * Describes a serial character format (data bits, parity and stop bits) and converts it between
 * three forms: raw byte values for each field, a text form such as "8-N-1", and a single packed
 * byte. The string constructor reads the text that ToString writes, and the byte constructor reads
 * the bit layout that ToByte packs, so a format can be read and written back in the same form. The
 * properties are settable, so ToString and ToByte reflect any change made after construction.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Формат символа
/// </summary>
public class ByteFormat
{
    /// <summary>
    /// Casts each byte straight to its enum with no range check, so a value with no named member is
    /// kept as it is and only fails later, when ToString meets it.
    /// </summary>
    public ByteFormat(byte dataBits, byte parity, byte stopBits)
    {
        DataBits = (DataBits)dataBits;
        Parity = (ParityMode)parity;
        StopBits = (StopBits)stopBits;
    }

    public ByteFormat(DataBits dataBits, ParityMode parity, StopBits stopBits)
    {
        DataBits = dataBits;
        Parity = parity;
        StopBits = stopBits;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="value">7-E-1</param>
    public ByteFormat(string value)
    {
        // Needs exactly three dash-separated tokens, matched case-sensitively. "8-N-1" gives
        // Eight, None, One, while "8-n-1" or "8 - N - 1" throw FormatException. A null value fails
        // at Split.
        var parts = value.Split('-');
        if (parts.Length != 3) throw new FormatException(nameof(value));
        DataBits = parts[0] switch
        {
            "7" => DataBits.Seven,
            "8" => DataBits.Eight,
            _ => throw new FormatException(nameof(value))
        };
        Parity = parts[1] switch
        {
            "N" => ParityMode.None,
            "E" => ParityMode.Even,
            "O" => ParityMode.Odd,
            _ => throw new FormatException(nameof(value))
        };
        StopBits = parts[2] switch
        {
            "1" => StopBits.One,
            "2" => StopBits.Two,
            _ => throw new FormatException(nameof(value))
        };
    }


    /// <param name="value">бит 0 - количество бит данных, биты 1-2 - паритет, бит 3 - стоп биты</param>
    public ByteFormat(byte value)
    {
        // Bit 0 holds data bits, bits 1–2 parity and bit 3 stop bits, and higher bits are ignored.
        // For example, 0b0000_1011 gives raw enum values DataBits 1, Parity 1 and StopBits 1.
        const int dataBitsMask = 0b0000_0001;
        const int parityMask = 0b0000_0110;
        const int stopBitsMask = 0b0000_1000;

        DataBits = (DataBits)(byte)(value & dataBitsMask);
        Parity = (ParityMode)(byte)((value & parityMask) >> 1);
        StopBits = (StopBits)(byte)((value & stopBitsMask) >> 3);
    }

    /// <summary>
    /// Количество бит данных символа при обмене
    /// </summary>
    public DataBits DataBits { set; get; }

    /// <summary>
    /// Контроль четности при обмене данными
    /// </summary>
    public ParityMode Parity { set; get; }

    /// <summary>
    /// Битов стопа при обмене данными
    /// </summary>
    public StopBits StopBits { set; get; }

    public override string ToString()
    {
        var data = DataBits switch
        {
            DataBits.Seven => '7',
            DataBits.Eight => '8',
            _ => throw new ArgumentOutOfRangeException(nameof(DataBits))
        };

        var parity = Parity switch
        {
            ParityMode.None => 'N',
            ParityMode.Even => 'E',
            ParityMode.Odd => 'O',
            _ => throw new ArgumentOutOfRangeException(nameof(Parity))
        };

        var stopBits = StopBits switch
        {
            StopBits.One => '1',
            StopBits.Two => '2',
            _ => throw new ArgumentOutOfRangeException(nameof(DataBits))
        };
        return $"{data}-{parity}-{stopBits}";
    }

    /// <summary>
    /// Packs the fields back into the layout the byte constructor reads: stop bits shifted to bit
    /// 3, parity to bit 1 and data bits left in bit 0.
    /// </summary>
    public byte ToByte()
    {
        return (byte)((byte)StopBits << 3 | (byte)Parity << 1 | (byte)DataBits);
    }
}
