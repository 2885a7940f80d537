/*
 * Reads two flag bytes: IsReadWrite is true when byte 0 is nonzero, and IsSet is true when byte 1
 * is nonzero.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;

public class CEAR_MWDI_PASS_GR_ANSWER
{
    public bool IsReadWrite { get; }
    public bool IsSet { get; }

    public CEAR_MWDI_PASS_GR_ANSWER(Memory<byte> res)
    {
        IsReadWrite = res.Span[0] != 00;
        IsSet = res.Span[1] != 00;
    }
}
