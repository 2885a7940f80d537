/*
 * Shared frame constants; FN_CONFIRM and FN_DENY are the decoded Fn numbers that replies are
 * compared against.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants
{
    public static class ProtocolConstants
    {
        public const byte Head = (byte)'h';
        public const byte Tail = 0x16;
        public const byte COMM_MODULE_ID_MASK = 0b00000100;
        public const byte FN_CONFIRM = 1;
        public const byte FN_DENY = 2;
    }
}
