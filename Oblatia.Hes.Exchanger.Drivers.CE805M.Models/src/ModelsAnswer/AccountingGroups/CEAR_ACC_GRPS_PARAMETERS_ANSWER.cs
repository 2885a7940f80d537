/*
 * Decodes a two-byte parameter reply: byte 0 is the tariff count as is, and byte 1 holds flags
 * tested by mask. For example, 0x15 sets JournalsCollection, WriteDateTime and SessionMode, and
 * bit 3 (0x08) is not read.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups
{
    public class CEAR_ACC_GRPS_PARAMETERS_ANSWER
    {
        public byte TariffsCount { get; }
        public bool JournalsCollection { get; }
        public bool ReadRelayState { get; }
        public bool WriteDateTime { get; }
        public bool SessionMode { get; }
        public CEAR_ACC_GRPS_PARAMETERS_ANSWER(Memory<byte> bytes) {
            var span = bytes.Span;
            TariffsCount = span[0];
            JournalsCollection = (span[1] & 0x01) != 0;
            ReadRelayState = (span[1] & 0x02) != 0;
            WriteDateTime = (span[1] & 0x04) != 0;
            SessionMode = (span[1] & 0x10) != 0;
        }
    }
}
