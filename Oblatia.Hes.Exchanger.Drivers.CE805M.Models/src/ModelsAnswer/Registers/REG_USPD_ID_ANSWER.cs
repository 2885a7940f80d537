/*
 * Decodes the entire reply with UspdTypeConverter.GetStringCP1251 into Answer, with no fixed
 * length, offset or trimming applied here.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers
{
    public class REG_USPD_ID_ANSWER // Серийный номер
    {
        public string Answer { get; }

        public REG_USPD_ID_ANSWER(Memory<byte> bytes)
        {
            var buff = bytes.Span;
            Answer = UspdTypeConverter.GetStringCP1251(buff);
        }
    }
}
