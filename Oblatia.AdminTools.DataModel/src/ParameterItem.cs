namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Choice of a combo or list box: Symbol names it, Value is what the device gets, Caption is shown,
/// Tags link it to device objects. Items with the same Symbol, Value and Caption are equal.
/// </summary>
public class ParameterItem : IEquatable<ParameterItem>
{
    public ParameterItem(string symbol, string value, string caption, string? description = null, Tag[]? tags = null)
    {
        Symbol = symbol;
        Value = value;
        Caption = caption;
        Description = description;
        Tags = tags ?? [];
    }

    public string Symbol { get; }
    public string Value { get; }
    public string Caption { get; }
    public string? Description { get; }
    public Tag[] Tags { get; }

    public bool Equals(ParameterItem? other)
        => other is not null && Symbol == other.Symbol && Value == other.Value && Caption == other.Caption;

    public override bool Equals(object? obj) => Equals(obj as ParameterItem);

    public override int GetHashCode() => HashCode.Combine(Symbol, Value, Caption);

    public override string ToString() => Caption;
}
