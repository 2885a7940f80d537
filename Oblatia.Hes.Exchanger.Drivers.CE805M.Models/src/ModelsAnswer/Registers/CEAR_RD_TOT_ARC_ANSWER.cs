/*
 * Sets Answer true when the reply's first byte is nonzero; an empty reply throws
 * IndexOutOfRangeException.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_RD_TOT_ARC_ANSWER
{
    public bool Answer { get; }

    public CEAR_RD_TOT_ARC_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = buff[0] == 0 ? false : true;
    }
}
