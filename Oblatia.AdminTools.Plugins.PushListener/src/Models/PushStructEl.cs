namespace Oblatia.AdminTools.Plugins.PushListener.Models;

/// <summary>An element of a structure value of a push message: its type name and its value (hex).</summary>
public class PushStructEl
{
    public string Name { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}
