/*
 * Builds the write request for register 23 from an array of MdiDefaultPassword entries: the
 * register id, followed by one record per entry in array order.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_MWDI_DFLT_PASSWORD_WRITE : RegisterAbstract
    {
        private MdiDefaultPassword[] RequestParameter { get; }
        public CEAR_MWDI_DFLT_PASSWORD_WRITE(MdiDefaultPassword[] parameter)
        {
            this.RegisterId = 23;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            List<byte> bytes = new();
            // Each record is the meter type cast to a byte, then the password passed through
            // ToFixedAsciiZ with width 20. An empty array yields only the id byte, and a null
            // array throws when enumerated.
            foreach (var item in this.RequestParameter)
            {
                bytes.Add((byte) item.MdiType);
                bytes.AddRange(item.DefaultPassword.ToFixedAsciiZ(20));
 
            }
            return new List<byte>
                {
                    RegisterId
                }.Concat(bytes)
                .ToArray();
        }
    }
}
