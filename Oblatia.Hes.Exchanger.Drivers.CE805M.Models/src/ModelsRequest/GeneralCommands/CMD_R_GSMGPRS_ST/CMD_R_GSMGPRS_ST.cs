/*
 * Builds the request with command id 26; its payload is a single byte, the cast value of the
 * chosen subcommand code, captured at construction.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

public class CMD_R_GSMGPRS_ST : CommandAbstract
{
    private SubcommandCode RequestParameter { get; }

    public CMD_R_GSMGPRS_ST(SubcommandCode code)
    {
        Id = 26;
        RequestParameter = code;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { (byte)RequestParameter }.ToArray();
    }
}
