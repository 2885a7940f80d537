/*
 * Pairs a meter type with the default password that CEAR_MWDI_DFLT_PASSWORD_WRITE serializes for
 * it.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class MdiDefaultPassword
    {
        public Ce805mMeterType MdiType { get; set; }
        public string DefaultPassword { get; set; }
    }
}
