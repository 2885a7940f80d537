/*
 * Holds the enable flag and the start and end months that CEAR_MWDIS_SNS_TRUNCATE_WRITE sends to
 * register 107.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class SerialNumberShortener
    {
        public bool IsEnabled { get; set; }
        public YearMonth Start { get; set; }
        public YearMonth End { get; set; }
    }
}
