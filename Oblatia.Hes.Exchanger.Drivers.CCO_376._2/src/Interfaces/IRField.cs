namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;

/// <summary>
/// Поле R (признак применения модуля связи) + байт порядкового номера сообщения.
/// </summary>
public interface IRField
{
    /// <summary>
    /// R: true — коммуникационный модуль, false — прямое обращение к слейву.
    /// </summary>
    bool CommunicationModuleIdentification { get; set; }

    /// <summary>Порядковый номер сообщения.</summary>
    byte MessageSequenceNumber { get; set; }

    /// <summary>Байтовое представление поля.</summary>
    byte[] ToBytes();
}
