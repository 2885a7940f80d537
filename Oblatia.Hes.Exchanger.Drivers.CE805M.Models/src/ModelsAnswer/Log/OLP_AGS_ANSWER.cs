/*
 * Reads an accounting-group record: byte 0 is a group mask, byte 1 the event and bits 16–18
 * individual change flags.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_AGS_ANSWER : LogRecord
{
    public OLP_AGS_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public byte AccountGroupFlags 
        => (byte)Flags; 

    public AccountingGroupEventType Event 
        => (AccountingGroupEventType)(byte)(Flags >> 8);

    public bool TariffChangeCountChanged 
        => (Flags & 0x010000) != 0;

    public bool DateTimeRecordOptionChanged 
        => (Flags & 0x020000) != 0;

    public bool MWDICollectionSessionModeUsageOptionChanged 
        => (Flags & 0x040000) != 0;

    /// <summary>
    /// Takes bits 16–31, so Flags 0x00050000 gives 5.
    /// </summary>
    public ushort MeterIndex 
        => (ushort)(Flags >> 16);
}
