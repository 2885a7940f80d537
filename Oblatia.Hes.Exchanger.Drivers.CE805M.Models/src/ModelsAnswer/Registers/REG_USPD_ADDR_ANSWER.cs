/*
 * Exposes the first reply byte unchanged as Answer, with no scaling.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class REG_USPD_ADDR_ANSWER(Memory<byte> bytes)
{
    public byte Answer { get; } = bytes.Span[0];
}
