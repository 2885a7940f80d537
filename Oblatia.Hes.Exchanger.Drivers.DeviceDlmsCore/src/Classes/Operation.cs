namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;

/// <summary>
/// Задача по работе с ПУ
/// </summary>
internal enum Operation
{
    /// <summary>
    /// Задача чтения с ПУ
    /// </summary>
    Read,

    /// <summary>
    /// Задача записи в ПУ
    /// </summary>
    Write
}
