using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

public partial class MeasurementTagCategory : ObservableObject, IMeasurementSelectableItem
{

    /// <summary>
    /// An empty string rather than null comes from the parameterless constructor used during
    /// deserialization.
    /// </summary>
    [JsonPropertyName("symbol")]
    public string? Symbol { get; set; }
    
    public MeasurementTagCategory() : this("")
    {
    }

    [ObservableProperty] 
    [property: JsonPropertyName("caption")] 
    [NotNull] private string? _caption = "";

    [ObservableProperty]
    [property: JsonPropertyName("selected")]
    private bool _selected;

    /// <summary>
    /// Replacing the whole collection raises no change notification; only edits to the existing
    /// collection are observable.
    /// </summary>
    public ObservableCollection<MeasurementDataTag> Tags { get; set; } = new();
    
    public MeasurementTagCategory(string symbol)
    {
        Symbol = symbol;
    }

    /// <summary>
    /// Returns the caption, so list controls show the display text rather than the symbol.
    /// </summary>
    public override string ToString()
    {
        return Caption;
    }
}
