/*
 * Decodes a six-byte network-registration reply: a nonzero byte 0 sets InfoStatus, byte 1 is cast
 * directly to NetworkRegStatus so values outside the enum stay bare numbers, and bytes 2 to 5 are
 * a DT32 timestamp with a zero offset.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.NetworkRegistrationStatus
{
    public class CMD_R_GSMGPRS_ST_NETWORK_REGISTRATION_STATUS_ANSWER
    {
        public NetworkRegistrationStatus Answer { get; protected set; }

        public CMD_R_GSMGPRS_ST_NETWORK_REGISTRATION_STATUS_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            Answer = new NetworkRegistrationStatus
            {
                InfoStatus = span[0] != 0,
                NetworkRegStatus = (NetworkRegStatus)span[1],
                StatusFixDateTime = UspdTypeConverter.GetDT32Date(span.Slice(2, 4), TimeSpan.Zero),
            };
        }
    }

    public class NetworkRegistrationStatus
    {
        public bool InfoStatus { get; set; }
        public NetworkRegStatus NetworkRegStatus { get; set; }
        public DateTime StatusFixDateTime { get; set; }
    }
}
