/*
 * Builds the read request for register 16 as two bytes: the id, then the index of the user to
 * read. REG_USERS_WRITE sends to the same register.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_USERS : RegisterAbstract
    {
        private byte RequestParameter { get; }
        public REG_USERS(byte indexUser)
        {
            this.RegisterId = 16;
            RequestParameter = indexUser;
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
