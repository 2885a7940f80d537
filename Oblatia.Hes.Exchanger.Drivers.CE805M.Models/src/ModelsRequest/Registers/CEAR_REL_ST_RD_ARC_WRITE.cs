/*
 * Builds the write request for register 25, shared with CEAR_REL_ST_RD_ARC. The frame is two
 * bytes: the id, then Convert.ToByte of the flag, which is 1 for true and 0 for false.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_REL_ST_RD_ARC_WRITE : RegisterAbstract
    {
        private bool RequestParameter { get; }
        public CEAR_REL_ST_RD_ARC_WRITE(bool parameter)
        {
            this.RegisterId = 25;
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
