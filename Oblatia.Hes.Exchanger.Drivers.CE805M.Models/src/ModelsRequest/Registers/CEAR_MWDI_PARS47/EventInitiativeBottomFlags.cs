using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;

/// <summary>
/// Each member is a single bit, so values combine: EnergyExport | ReadStates gives 0x0A and is
/// written as both names.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum EventInitiativeBottomFlags : byte
{
    None = 0x00,
    BottomInitiatedEvents = 0x01,
    EnergyExport = 0x02,
    ReadEvents = 0x04,
    ReadStates = 0x08
}
