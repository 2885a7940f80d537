/*
 * Serializes UserSettingsWrite into the write request for register 16. The frame is the id, the
 * user number, the user type cast to a byte, the password bytes, then the name.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_USERS_WRITE : RegisterAbstract
    {
        private UserSettingsWrite RequestParameter { get; }
        public REG_USERS_WRITE(UserSettingsWrite parameter)
        {
            this.RegisterId = 16;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            // UserPassword is copied as-is with no length check here, while REG_USERS_WRITE_ANSWER
            // reads the password back as exactly 16 bytes. The name follows through ToFixedAsciiZ
            // with width 20.
            List<byte> bytes =
            [
                RegisterId,
                RequestParameter.UserNumber,
                (byte)RequestParameter.UserType,
                .. RequestParameter.UserPassword,
            ];
            bytes.AddRange(RequestParameter.UserName.ToFixedAsciiZ(20));
            return bytes.ToArray();
        }
    }
}
