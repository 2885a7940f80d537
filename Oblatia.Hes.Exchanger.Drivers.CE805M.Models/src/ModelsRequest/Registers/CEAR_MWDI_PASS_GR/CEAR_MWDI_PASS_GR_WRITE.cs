/*
 * Builds the body for a password write to register 150. The body is one access-mode byte followed
 * by a fixed 20-byte password field, with no register id byte.
 */
using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR
{
    /// <summary>
    /// Регистр записи новго пароля
    /// </summary>
    public class CEAR_MWDI_PASS_GR_WRITE : RegisterAbstract
    {
        /// <summary>
        /// Sent as the first body byte: 0x01 when true, 0x00 when false.
        /// </summary>
        public bool IsReadWrite { get; set; }
        
        public byte[] Password { get; set; }

        public CEAR_MWDI_PASS_GR_WRITE(bool isReadWrite, byte[] password)
        {
            RegisterId = 150;
            IsReadWrite = isReadWrite;
            Password = password;
        }
        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            var bytes = new byte[20];
            bytes.AsSpan().Clear();

            // At most 20 bytes are copied into the zeroed field. A 3-byte password gives 3 bytes
            // plus 17 zeros, so the body is 21 bytes in all.
            Password.Take(Math.Min(Password.Length, 20))
                   .ToArray()
                   .CopyTo(bytes.AsSpan());
            byte[] result =
                [
                    (byte)(IsReadWrite ? 0x01 : 0x00),
                    ..bytes
                ];
            return result;
        }
        
    }
}
