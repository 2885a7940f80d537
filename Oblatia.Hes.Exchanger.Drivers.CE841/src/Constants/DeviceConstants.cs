/*
 * Holds integer limits for buffers and frames; MIN_BYTES_TO_KEEP is derived from MIN_FRAME_LENGTH,
 * so 6 minus 3 gives 3.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE841.Constants
{
    internal static class DeviceConstants
    {
        internal const int BUFFER_SIZE = 4096;
        internal const int MIN_FRAME_LENGTH = 6;
        internal const int MAX_FRAME_LENGTH = ushort.MaxValue;
        internal const int MAX_BUFFER_BEFORE_PRUNE = 65536;
        internal const int MIN_BYTES_TO_KEEP = MIN_FRAME_LENGTH - 3;
    }
}
