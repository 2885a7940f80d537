/*
 * Builds the write request for register 108, the same id the plain read request uses. The frame is
 * two bytes: the register id, then the flag.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_MWDIS_SNS_CONTROL_WRITE : RegisterAbstract
    {
        private bool RequestParameter { get; }
        public CEAR_MWDIS_SNS_CONTROL_WRITE(bool parameter)
        {
            this.RegisterId = 108;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            // Convert.ToByte maps true to 1 and false to 0, so the payload byte is always one of
            // these two values.
            return new List<byte>
                {
                    RegisterId, Convert.ToByte(RequestParameter)
                }
                .ToArray();
        }
    }
}
