using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A physical quantity a measurement page can read (active energy, phase A voltage...), and
/// whether the user selected it. Symbol with AdditionalIdentifier identifies it.
/// </summary>
public partial class MeasurementPhysType : ObservableObject, IMeasurementSelectableItem
{
    public MeasurementPhysType() : this("")
    {
    }

    public MeasurementPhysType(string symbol)
    {
        Symbol = symbol;
    }

    public string Symbol { get; set; }

    /// <summary>
    /// Tells apart entries that share a symbol, e.g. the phases of one quantity.
    /// </summary>
    public string? AdditionalIdentifier { get; set; }

    [ObservableProperty]
    [NotNull] private string? _caption = "";

    public string? ShortCaption { get; set; }

    public string? Unit { get; set; }

    public bool AllowMetricPriffixUsage { get; set; }

    [ObservableProperty]
    private bool _selected;

    public override string ToString() => Caption;
}
