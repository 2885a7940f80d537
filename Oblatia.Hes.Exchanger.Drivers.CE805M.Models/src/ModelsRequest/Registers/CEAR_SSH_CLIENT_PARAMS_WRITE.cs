/*
 * Serializes SshClientParameters into the write request for register 202, the id that the
 * CEAR_SSH_CLIENT_PARAMS read request also uses. The fields go out in one fixed order after the
 * id, and the frame ends with 20 zero bytes.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_SSH_CLIENT_PARAMS_WRITE : RegisterAbstract
    {
        private SshClientParameters RequestParameter { get; }
        public CEAR_SSH_CLIENT_PARAMS_WRITE(SshClientParameters parameter)
        {
            this.RegisterId = 202;
            RequestParameter = parameter;
        }

        public override Memory<byte> ToBytes()
        {
            var reserved = new byte[20];
            var x = RequestParameter.LogsUploadExpirationDate;
            // Packs the expiry date into 16 bits: year minus 2000 in bits 9 to 15, month in bits 5
            // to 8, day in bits 0 to 4. For example, year offset 1, month 1 and day 1 give 512 |
            // 32 | 1 = 545. The 7-bit mask keeps only years 2000 to 2127 intact.
            ushort expiration = (ushort)(
                ((x.Year - 2000) & 0x7F) << 9 |
                (x.Month & 0xF) << 5 |
                (x.Day & 0x1F));
            // BitConverter writes both ports and the packed date in the host's byte order. The
            // address adds 4 bytes for IPv4 or 16 for IPv6, so every offset after it depends on
            // the address family.
            List<byte> bytes =
                [
                    RegisterId,
                    .. RequestParameter.IPAddress.GetAddressBytes(),
                    .. BitConverter.GetBytes(RequestParameter.Port),
                    .. BitConverter.GetBytes(RequestParameter.SshPort),
                    .. RequestParameter.Username.ToFixedAsciiZ(32),
                    .. RequestParameter.Password.ToFixedAsciiZ(32),
                    .. BitConverter.GetBytes(expiration),
                    RequestParameter.LogsUploadHourUtc,
                    RequestParameter.MaxLogsUploadDurationMinutes,
                    (byte)RequestParameter.UpdateMode,
                    RequestParameter.UpdateCheckHourUtc,
                    RequestParameter.MaxUpdateDownloadDurationMinutes,
                    .. reserved
                ];
            return bytes.ToArray();
        }
    }
}
