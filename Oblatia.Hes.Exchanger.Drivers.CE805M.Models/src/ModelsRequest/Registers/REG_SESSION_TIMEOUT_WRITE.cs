/*
 * Builds the write request for register 81 as two bytes: the id, then the caller's byte value. The
 * value passes through unchanged, with no range check here.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_SESSION_TIMEOUT_WRITE : RegisterAbstract
    {
        private byte RequestParameter { get; }
        public REG_SESSION_TIMEOUT_WRITE(byte parameter)
        {
            this.RegisterId = 81;
            RequestParameter = parameter;
        }

        public override Memory<byte> ToBytes()
        {
            return new List<byte>
                {
                    RegisterId,
                    RequestParameter
                }
                .ToArray();
        }
    }
}
