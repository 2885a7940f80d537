/*
 * Names the attributes and methods that are read or invoked during a firmware image transfer. It
 * also holds the retry limits and the waiting interval for that process.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon
{
    /// <summary>
    /// Имена обхектов и методов для обновления ПО
    /// </summary>
    public static class ImageTransferConstants
    {
        public const string ST_IT_BLOCK_SIZE = "ST_IT_BLOCK_SIZE";
        public const string ST_IT_TRANSFERRED_BLOCK_STATUS = "ST_IT_TRANSFERRED_BLOCK_STATUS";
        public const string ST_IT_FIRST_NOT_TRANSFERRED_BLOCK_NUMBER = "ST_IT_FIRST_NOT_TRANSFERRED_BLOCK_NUMBER";
        public const string ST_IT_TRANSFER_ENABLED = "ST_IT_TRANSFER_ENABLED";
        public const string ST_IT_TRANSFER_STATUS = "ST_IT_TRANSFER_STATUS";
        public const string ST_IT_ACTIVATE_INFO = "ST_IT_ACTIVATE_INFO";
        public const string METHOD_IT_TRANSFER_INITIATE = "METHOD_IT_TRANSFER_INITIATE";
        public const string METHOD_IT_BLOCK_TRANSFER = "METHOD_IT_BLOCK_TRANSFER";
        public const string METHOD_IT_IMAGE_VERIFY = "METHOD_IT_IMAGE_VERIFY";
        public const string METHOD_IT_IMAGE_ACTIVATE = "METHOD_IT_IMAGE_ACTIVATE";
        public const int VERIFY_AND_ACTIVATION_TRY_COUNT = 10;
        public const int SEND_BLOCK_ERROR_IN_ROW_COUNT = 5;
        /// <summary>
        /// A TimeSpan cannot be a const, so the thirty-second delay is a static readonly field that
        /// is set when the type initializes.
        /// </summary>
        public static readonly TimeSpan DELAY_BETWEEN_APPLY_CHECK = TimeSpan.FromSeconds(30);
    }
}
