namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Режим совместимости (ConfigSpodesDTO). No caller names a value.
/// </summary>
public enum CompatibilityMode
{
}
