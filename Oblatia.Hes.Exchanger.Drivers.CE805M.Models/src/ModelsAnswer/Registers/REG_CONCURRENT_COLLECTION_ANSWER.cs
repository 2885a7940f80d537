/*
 * Sets Answer true when the first reply byte is nonzero; an empty reply throws on the index.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class REG_CONCURRENT_COLLECTION_ANSWER
{
    public bool Answer { get; }

    public REG_CONCURRENT_COLLECTION_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        Answer = buff[0] == 0 ? false : true;
    }
}
