#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;


/// <summary>
/// Group1 and GroupN are separate flags; GroupNumber is a byte, 0 to 255.
/// </summary>
public record IndicationInGroupsCEx08ButtonModeValue
{
    public IndicationInGroupsCEx08ButtonModeValue() { }

    // The driver names the three values by their meaning in the group byte (bit 5, bit 4, bits 0-3).
    public IndicationInGroupsCEx08ButtonModeValue(bool IsAnsweringButtonAllwaysEnabled, bool IsAversiveParameter, byte TimeoutOnInMinutes) =>
        (Group1, GroupN, GroupNumber) = (IsAnsweringButtonAllwaysEnabled, IsAversiveParameter, TimeoutOnInMinutes);

    public bool Group1 { get; init; }
    public bool GroupN { get; init; }
    public byte GroupNumber { get; init; }
}
