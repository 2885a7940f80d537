/*
 * Parses a user record from a reply buffer into UserSettingsWrite, using the field order
 * REG_USERS_WRITE sends after its register id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_USERS_WRITE_ANSWER
    {
        public UserSettingsWrite Answer { get; }
        public REG_USERS_WRITE_ANSWER(Memory<byte> bytes)
        {
            var data = bytes.Span;
            // The fields sit at fixed offsets: number at 0, type at 1, password in bytes 2 to 17,
            // name in bytes 18 to 37. A buffer shorter than 38 bytes throws.
            Answer = new UserSettingsWrite()
            {
                UserNumber = data[0],
                UserType = (UserType)data[1],
                UserPassword = bytes.Slice(2, 16).ToArray(),
                UserName = UspdTypeConverter.TrimZeroStartEndString(bytes.Slice(18, 20))
            };
        }
    }
}
