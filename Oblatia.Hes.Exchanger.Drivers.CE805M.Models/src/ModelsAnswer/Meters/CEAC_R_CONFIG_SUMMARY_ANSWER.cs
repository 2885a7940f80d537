/*
 * Reads the reply's first two bytes as the unsigned 16-bit CountSCSI, in host byte order, and
 * ignores any later bytes.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

public class CEAC_R_CONFIG_SUMMARY_ANSWER
{
    public ushort CountSCSI { get; }

    public CEAC_R_CONFIG_SUMMARY_ANSWER(Memory<byte> res)
    {
        CountSCSI = BitConverter.ToUInt16(res.Slice(0, 2).ToArray());
    }
}
