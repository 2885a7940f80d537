using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Unlike its neighbours, this enum has no string converter attribute, so JSON writes it as a
/// number unless the serializer options add a converter.
/// </summary>
public enum SshUpdateMode : byte
{
    /// <summary>
    /// Автоматическое обновление отключено
    /// </summary>
    Disabled = 0x00,

    /// <summary>
    /// Проверять, загружать, не устанавливать
    /// </summary>
    CheckAndDownload = 0x01,

    /// <summary>
    /// Проверять, загружать, устанавливать
    /// </summary>
    CheckDownloadAndInstall = 0x02
}
