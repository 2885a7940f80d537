/*
 * Decodes a GPRS APN register reply into one set of SIM card parameters. Each field is read from a
 * fixed offset, the text fields are converted as UTF-8, and any nonzero flag byte counts as true.
 */
using REG_GPRS_APN = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;
using REG_CSD_SIMNUM_CFG = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    /// <summary>
    /// Fixed 103-byte layout: slot, three 31-byte strings, an 8-byte PIN field and a use flag at
    /// offset 102.
    /// </summary>
    public class REG_GPRS_APN_ANSWER
    {
        public REG_GPRS_APN.SimCardParameters Answer { get; }

        public REG_GPRS_APN_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            // The fields follow one another with no gaps (1+31=32, 32+31=63, 63+31=94, 94+8=102),
            // so the reply needs at least 103 bytes or a slice throws.
            Answer = new REG_GPRS_APN.SimCardParameters()
            {
                SimSlot = (REG_CSD_SIMNUM_CFG.SimSlot)bytes.Span[0],
                AccessPointName = UspdTypeConverter.GetStringUTF8(span.Slice(1, 31)),
                Username = UspdTypeConverter.GetStringUTF8(span.Slice(32, 31)),
                Password = UspdTypeConverter.GetStringUTF8(span.Slice(63, 31)),
                PinCode = UspdTypeConverter.GetStringUTF8(span.Slice(94, 8)),
                UseSimCard = (span[102] != 0),
            };
        }
    }
}
