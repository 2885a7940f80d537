/*
 * Reads the first reply byte as a SimSlot value of the request register type; the cast does no
 * checking, so an undefined byte stays a bare number.
 */
using REG_CSD_SIMNUM_CFG = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_CSD_SIMNUM_CFG_ANSWER
    {
        public REG_CSD_SIMNUM_CFG.SimSlot Answer { get; }

        public REG_CSD_SIMNUM_CFG_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = (REG_CSD_SIMNUM_CFG.SimSlot)span[0];
        }
    }
}
