/*
 * Builds the command with Id 0x65, whose one-byte payload is the relay type to query, cast
 * directly from the enum value to a byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_MWDI_RELAY_ST_EX : CommandAbstract
{
    public RelayType RelayType { get;}

    public CEAC_R_MWDI_RELAY_ST_EX(RelayType relayType)
    {
        Id = 0x65;
        RelayType = relayType;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { (byte)RelayType };
    }
}
