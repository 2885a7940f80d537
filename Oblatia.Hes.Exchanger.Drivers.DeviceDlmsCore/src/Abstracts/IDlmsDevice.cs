namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;

/// <summary>
/// Устройство DLMS
/// </summary>
public interface IDlmsDevice
{
    /// <summary>
    /// Описание XML-карты
    /// </summary>
    /// <param name="xmlMapName">Имя карты</param>
    /// <param name="xmlMapPath">Путь к карте</param>
    public record XmlMapDescription(string xmlMapName, string xmlMapPath);
}
