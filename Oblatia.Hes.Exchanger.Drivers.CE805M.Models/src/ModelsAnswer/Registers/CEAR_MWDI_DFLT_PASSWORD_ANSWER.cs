/*
 * Splits the reply into 21-byte sections, each a meter-type byte followed by a 20-byte default
 * password decoded with GetStringUTF8, and returns them as an array in reply order.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_MWDI_DFLT_PASSWORD_ANSWER
{
    private const byte lenSection = 21;
    public MdiDefaultPassword[] Answer { get; }

    public CEAR_MWDI_DFLT_PASSWORD_ANSWER(Memory<byte> bytes)
    {
        var result = new List<MdiDefaultPassword>();
        // Leftover bytes are dropped: 45 bytes give 2 entries and 3 unused bytes, and an empty
        // reply gives an empty array.
        var mdiCount = bytes.Length / lenSection;
        var buff = bytes.Span;

        for (int i = 0; i < mdiCount; i++)
        {
            var start = i * lenSection;
            var dataSlice = bytes.Slice(start, lenSection);
            var buffData = dataSlice.Span;
            result.Add(new MdiDefaultPassword()
            {
                MdiType = (Ce805mMeterType)buffData[0],
                DefaultPassword = ProtocolHelper.UspdTypeConverter.GetStringUTF8(buffData.Slice(1, 20)),
            });
        }

        Answer = result.ToArray();
    }
}
