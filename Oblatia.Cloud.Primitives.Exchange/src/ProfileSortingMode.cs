namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Режим сортировки профилей (ConfigSpodesDTO). No caller names a value.
/// </summary>
public enum ProfileSortingMode
{
}
