namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;

/// <summary>
/// Holds the encoding type that SmpmDffDeserialize uses to choose the width of the first chunk.
/// </summary>
public class SmpmDffConfig
{
    /// <summary>
    /// Тип кодировки
    /// </summary>
    public SmpmDffType type;
}
