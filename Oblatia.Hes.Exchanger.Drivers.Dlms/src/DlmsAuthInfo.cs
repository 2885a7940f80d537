/*
 * Carries the settings a DLMS connection needs: addressing, retries and wait time, PDU size
 * limits, and the security mode with its keys. It holds data only, and members marked required
 * must be set in the object initializer.
 */
using System;
using System.Security.Cryptography;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    /// <summary>
    /// Структура, содержащая информацию для аутентификации
    /// </summary>
    public class DlmsAuthInfo
    {
        /// <summary>
        /// The default! initializer only silences the nullable warning; required still forces
        /// callers to assign a value.
        /// </summary>
        public required string CommunicationProfile { get; set; } = default!;
        public required string Authentication { get; set; } = default!;
        public string? Password { get; set; }
        public bool PasswordAscii { get; set; }
        public uint ClientAddress { get; set; }
        public uint LogicalServer { get; set; }
        public uint PhysicalServer { get; set; }
        public uint ResendCount { get; set; }
        public TimeSpan WaitTime { get; set; }
        public byte ServerAddressSize { get; set; }
        public ushort MaxReceivePduSize { get; set; }
        public ushort MaxSendPduSize { get; set; }
        public bool UseFrameSize { get; set; }

        // Параметры шифрования
        public required string Security { get; set; }
        /// <summary>
        /// The arrays are kept by reference, so changing the caller's array later also changes
        /// these keys.
        /// </summary>
        public required byte[] AuthenticationKey { get; set; }
        public required byte[] EncriptionKey { get; set; }
        public required byte[] MasterKey { get; set; }
        public string? InvocationCounterLn { get; set; }
        public bool Hex { get; set; }
    }
}
