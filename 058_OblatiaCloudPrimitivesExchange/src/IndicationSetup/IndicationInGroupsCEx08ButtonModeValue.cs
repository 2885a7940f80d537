#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;


/// <summary>
/// Group1 and GroupN are separate flags; GroupNumber is a byte, 0 to 255.
/// </summary>
public record IndicationInGroupsCEx08ButtonModeValue(
    bool Group1,
    bool GroupN,
    byte GroupNumber);
