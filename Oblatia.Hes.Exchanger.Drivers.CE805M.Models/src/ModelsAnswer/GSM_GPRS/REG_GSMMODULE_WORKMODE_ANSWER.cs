/*
 * Reads the GSM module operating mode from the first byte of the reply.
 */
using REG_GSMMODULE_WORKMODE = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GSMMODULE_WORKMODE_ANSWER
    {
        public REG_GSMMODULE_WORKMODE.OperatingMode Answer;

        public REG_GSMMODULE_WORKMODE_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            // The byte is cast with no range check, so unknown values stay as raw enum numbers,
            // and an empty reply throws on the index.
            Answer = (REG_GSMMODULE_WORKMODE.OperatingMode)span[0];
        }
    }
}
