namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Marks a <see cref="Setting"/> whose text value is a secret, so editors mask it. The value
/// itself stays a plain string.
/// </summary>
public sealed class PasswordString
{
}
