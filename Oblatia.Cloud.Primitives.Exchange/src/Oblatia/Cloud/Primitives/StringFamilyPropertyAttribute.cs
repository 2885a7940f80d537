namespace Oblatia.Cloud.Primitives;

/// <summary>
/// Marks a DTO property with the string family its texts belong to.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StringFamilyPropertyAttribute(StringFamily family) : Attribute
{
    public StringFamily Family { get; } = family;
}
