namespace Oblatia.Hes.DALNOVO.Network.Features;

public interface IConnectionStatisticAccessorFeatuer : IConnectionFeature
{
    /// <summary>
    /// Количество отправленных байт
    /// </summary>
    long SentBytes { get; }
    
    /// <summary>
    /// Количество принятых байт
    /// </summary>
    long ReceivedBytes { get; }
    
    /// <summary>
    /// Сброс статистики и получение ее значения
    /// </summary>
    /// <returns>Принятые и отправленные байты</returns>
    (int ReceivedBytes, int SendBytes) ReadAndReset();
}
