using System.ComponentModel;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;

/// <summary>
/// Поддерживаемые версии СПОДЭС
/// </summary>
internal enum SupportedSpodesVersions
{
    /// <summary>
    /// Версия 2.0
    /// </summary>
    [Description("2.0")]
    Version_20 = 2,

    /// <summary>
    /// Версия 4.0
    /// </summary>
    [Description("4.0")]
    Version_40 = 4
}
