/*
 * Decodes a 12-byte communication-channel reply into typed fields at fixed offsets. Byte 0 packs
 * two 4-bit values: the low nibble gives Interface and the high nibble gives TarifficationGroup,
 * so 0x32 yields 2 and 3.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    public class CEAR_COMM_CHANNELS_GR_ANSWER
    {
        public InterfaceType Interface           { get; }
        public TarifficationGroup TarifficationGroup       { get; }
        public ExchangeSpeed ExchangeSpeed        { get; }
        public ModemType ModemType            { get; }
        public ushort ModemVersion         { get; }
        public ushort ModemAddress         { get; }
        public AddressingMethod AddressingMethod     { get; }
        public byte    TryCount             { get; }        
        public CEAR_COMM_CHANNELS_GR_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Interface    = (InterfaceType)(byte)(15 & span[0]);
            TarifficationGroup   = (TarifficationGroup)(byte)(span[0] >> 4);
            // BitConverter reads multi-byte fields in host byte order: the speed from offsets 1–4,
            // the modem version from 6–7 and the address from 8–9.
            ExchangeSpeed  = (ExchangeSpeed)BitConverter.ToUInt32(span.Slice(1, 4));
            ModemType      = (ModemType)span[5];
            ModemVersion   = BitConverter.ToUInt16(span.Slice(6, 2));
            ModemAddress   = BitConverter.ToUInt16(span.Slice(8, 2));
            AddressingMethod  = (AddressingMethod)span[10];
            TryCount     = span[11];
        }
    }
}
