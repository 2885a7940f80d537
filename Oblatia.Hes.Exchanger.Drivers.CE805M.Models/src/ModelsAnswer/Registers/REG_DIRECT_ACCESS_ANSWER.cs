/*
 * Casts the first reply byte straight to DirectInterfaceAccess through the primary constructor,
 * with no check that the value is defined.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class REG_DIRECT_ACCESS_ANSWER(Memory<byte> bytes)
{
    public DirectInterfaceAccess Answer { get; } = (DirectInterfaceAccess)bytes.Span[0];
}
