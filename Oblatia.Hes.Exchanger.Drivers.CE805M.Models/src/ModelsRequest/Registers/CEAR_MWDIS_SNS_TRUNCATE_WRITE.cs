/*
 * Builds the write request for register 107 from a SerialNumberShortener as four bytes: the
 * register id, the enable flag, then the start and end months.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_MWDIS_SNS_TRUNCATE_WRITE : RegisterAbstract
    {
        private SerialNumberShortener RequestParameter { get; }
        public CEAR_MWDIS_SNS_TRUNCATE_WRITE(SerialNumberShortener parameter)
        {
            this.RegisterId = 107;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            // IsEnabled becomes 1 or 0. Start and End go out as YearMonth.MonthsNumber, one byte
            // each. A null Start or End throws NullReferenceException here.
            return new List<byte>
                {
                    RegisterId,
                    Convert.ToByte(RequestParameter.IsEnabled),
                    RequestParameter.Start.MonthsNumber,
                    RequestParameter.End.MonthsNumber
                }
                .ToArray();
        }
    }
}
