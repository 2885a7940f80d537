/*
 * Byte codes of the ASCII control and punctuation characters that frame IEC 62056-21 messages, for
 * comparing raw reply bytes by name.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    public enum PackageSymbol : byte
    {
        SOH = 0x01,
        STX = 0x02,
        ETX = 0x03,
        ACK = 0x06,
        NAK = 0x15,
        CR = 0x0D,
        LF = 0x0A,
        FORWARD_SLASH = 0x2F,
        QUESTION = 0x3F,
        EXCLAMINATION = 0x21,
        LEFT_PARENTHESIS = 0x28,
        RIGHT_PARENTHESIS = 0x29
    }
}
