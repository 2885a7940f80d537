using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;
public partial class MeasurementDataTag : ObservableObject, IMeasurementSelectableItem
{
    /// <summary>
    /// Symbol has no JsonPropertyName, so it serializes under its own name, unlike the camel-case
    /// "caption" and "selected" keys.
    /// </summary>
    public string? Symbol { get; set; }

    /// <summary>
    /// Symbol of the tag category the device knows this tag under, e.g. "TAG_CAT_TARIFF".
    /// </summary>
    public string? Meta { get; set; }
    public MeasurementDataTag() : this("")
    {
    }
    [ObservableProperty]
    [property:JsonPropertyName("caption")]
    [NotNull]
    private string? _caption = "";

    /// <summary>
    /// The parameterless constructor passes an empty string here, so deserialized tags start with
    /// an empty Symbol, not null.
    /// </summary>
    public MeasurementDataTag(string symbol)
    {
        Symbol = symbol;
    }

    [ObservableProperty]
    [property:JsonPropertyName("selected")]
    private bool _selected;
    
    public override string ToString()
    {
        return Caption;
    }
}
