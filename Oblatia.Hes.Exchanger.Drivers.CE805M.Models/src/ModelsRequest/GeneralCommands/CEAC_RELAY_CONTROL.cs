/*
 * Builds the payload of the relay control command (Id 0x1C): the action, its priority, four zero
 * bytes and then the caller's flag bytes.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_RELAY_CONTROL : CommandAbstract
{
    public IEnumerable<byte> SciFlags;
    public CeaRelayAction Action { get; }
    public byte ActionPriority { get; }

    public CEAC_RELAY_CONTROL(CeaRelayAction action, byte actionPriority, IEnumerable<byte> sciFlags)
    {
        Id = 0x1C;
        Action = action;
        ActionPriority = actionPriority;
        SciFlags = sciFlags;
    }

    public override Memory<byte> ToBytes()
    {
        var outlist = new List<byte>()
        {
            (byte)Action,
            ActionPriority,
            0, 0, 0, 0,
        };
        // SciFlags is enumerated here, at serialization time, so the payload is six bytes plus
        // however many bytes the sequence yields at that moment.
        outlist.AddRange(SciFlags);
        return outlist.ToArray();
    }
}
