/*
 * Holds two flag replies decoded the same way: Answer is true when the first byte is nonzero, and
 * an empty buffer throws on the index.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_REL_CONF_CONTROL_ANSWER
{
    public bool Answer { get; }

    public CEAR_REL_CONF_CONTROL_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = buff[0] == 0 ? false : true;
    }
}

public class CEAR_REL_ST_RD_ARC_ANSWER
{
    public bool Answer { get; }

    public CEAR_REL_ST_RD_ARC_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = buff[0] == 0 ? false : true;
    }
}
