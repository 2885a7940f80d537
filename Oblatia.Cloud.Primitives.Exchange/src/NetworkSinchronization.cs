namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Режим синхронизации с сетью 0..3, from the two capacitor flags. No caller names a value.
/// </summary>
public enum NetworkSinchronization : byte
{
}
