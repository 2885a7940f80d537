/*
 * Serializes SshServerParameters into the write request for register 204. The frame is the id, the
 * software version byte, the port as two bytes in host byte order, then the client address string.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_SSH_SERVER_PARAMS_WRITE : RegisterAbstract
    {
        private SshServerParameters RequestParameter { get; }
        public CEAR_SSH_SERVER_PARAMS_WRITE(SshServerParameters parameter)
        {
            this.RegisterId = 204;
            RequestParameter = parameter;
        }

        public override Memory<byte> ToBytes()
        {
            // The address string is encoded by GetBytesCP1251 with no length prefix or terminator
            // added here, so it runs to the end of the frame.
            List<byte> bytes =
                [
                    RegisterId,
                    RequestParameter.SoftwareVersion,
                    .. BitConverter.GetBytes(RequestParameter.Port),
                    .. RequestParameter.ClientAddresses.GetBytesCP1251()
                ];
            return bytes.ToArray();
        }
    }
}
