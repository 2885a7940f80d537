/*
 * Builds the write request for register 29, shared with CEAR_RD_TOT_ARC. The frame is two bytes:
 * the id, then the flag as 1 for true or 0 for false.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_RD_TOT_ARC_WRITE : RegisterAbstract
    {
        private bool RequestParameter { get; }
        public CEAR_RD_TOT_ARC_WRITE(bool parameter)
        {
            this.RegisterId = 29;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            return new List<byte>
                {
                    RegisterId, Convert.ToByte(RequestParameter)
                }
                .ToArray();
        }
    }
}
