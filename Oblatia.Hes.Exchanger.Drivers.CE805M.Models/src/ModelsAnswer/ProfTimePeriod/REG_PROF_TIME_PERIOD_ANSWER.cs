/*
 * Decodes one-byte profile period settings. Each byte packs a time unit in its low three bits and
 * a count in its high five bits, and ProfTimePeriodRow splits, validates and repacks that byte.
 * The format-2 answer builds four rows from the first four reply bytes, so any invalid byte aborts
 * the whole parse with ArgumentException.
 */
using System;
using System.Buffers;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;

public class ProfTimePeriodRow
{
    /// <summary>
    /// Counts accepted for the minute and hour units; each one divides 60 or 24 evenly.
    /// </summary>
    private static readonly List<byte> allowedMinuteValues = [1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30];
    private static readonly List<byte> allowedHourValues = [1, 2, 3, 4, 6, 8, 12];

    public ProfTimePeriodUnit TimeUnit { get; set; }
    public byte Count { get; set; }

    public ProfTimePeriodRow()
    {
    }

    /// <summary>
    /// Throws ArgumentException when the unit is undefined or the count is not allowed for it. A
    /// defined unit with no case in the switch accepts any count.
    /// </summary>
    public ProfTimePeriodRow(byte memory)
    {
        TimeUnit = (ProfTimePeriodUnit)(memory & 0b111);
        if (!Enum.IsDefined(TimeUnit)) throw new ArgumentException();

        // Example: byte 0x78 (0111 1000) gives Count 15 and unit value 0.
        Count = (byte)((memory & 0b11111000) >> 3);
        switch (TimeUnit)
        {
            case ProfTimePeriodUnit.Minute:
                if (!allowedMinuteValues.Contains(Count))
                    throw new ArgumentException("");
                break;
            case ProfTimePeriodUnit.Hour:
                if (!allowedHourValues.Contains(Count)) throw new ArgumentException();
                break;
            case ProfTimePeriodUnit.Day:
                if (Count != 0x01) throw new ArgumentException();
                break;
            case ProfTimePeriodUnit.Mounth:
                if (Count != 0x01)
                    throw new ArgumentException();
                break;
        }
    }

    /// <summary>
    /// Inverse of the byte constructor. The cast to byte drops bits shifted past bit 7, so only
    /// counts up to 31 survive the round trip.
    /// </summary>
    public byte ToByte() => (byte)((Count << 3) | ((byte)TimeUnit));
}

public class REG_PROF_TIME_PERIOD_FORMAT2_ANSWER
{
    public ProfTimePeriodRow CurrentValue { get; set; }
    public ProfTimePeriodRow CommercialProfile { get; set; }
    public ProfTimePeriodRow CircuitParameters { get; set; }
    public ProfTimePeriodRow TechnicalProfile { get; set; }

    public REG_PROF_TIME_PERIOD_FORMAT2_ANSWER(Memory<byte> buff)
    {
        CurrentValue = new ProfTimePeriodRow(buff.Span[0]);
        CommercialProfile = new ProfTimePeriodRow(buff.Span[1]);
        CircuitParameters = new ProfTimePeriodRow(buff.Span[2]);
        TechnicalProfile = new ProfTimePeriodRow(buff.Span[3]);
    }
}
