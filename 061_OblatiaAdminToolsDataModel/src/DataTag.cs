using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;
public partial class DataTag : ObservableObject
{
    /// <summary>
    /// Symbol has no JsonPropertyName, so it serializes under its own name, unlike the camel-case
    /// "caption" and "selected" keys.
    /// </summary>
    public string? Symbol { get; set; }
    public DataTag() : this("")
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
    public DataTag(string symbol)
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
