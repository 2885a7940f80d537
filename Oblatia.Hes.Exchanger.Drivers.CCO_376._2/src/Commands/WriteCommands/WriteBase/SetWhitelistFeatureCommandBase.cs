/*
 * Stores any byte given by the caller, with no check beyond Convert.ToByte's 0–255 range, and
 * sends it as the single payload byte. Subclasses choose AFN and Fn after this constructor runs.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;

public abstract class SetWhitelistFeatureCommandBase : CcoSetCommand
{
    private readonly byte _value;

    protected SetWhitelistFeatureCommandBase(object valueParam)
    {
        _value = Convert.ToByte(valueParam);
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new[] { _value };
    }
}
