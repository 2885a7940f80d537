using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Параметры интерфейса
/// </summary>
public class InterfaceSettings
{
    /// <summary>
    /// Физический интерфейс
    /// </summary>
    public PhysInterfaceType Interface { get; set; }

    /// <summary>
    /// Тип соединения
    /// </summary>
    public ConnectionType ConnectionType { get; set; }

    /// <summary>
    /// Скорость обмена данными
    /// </summary>
    public uint BaudRate { get; set; }

    /// <summary>
    /// Протокол передачи
    /// </summary>
    public CommunicationProtocol Protocol { get; set; }

    /// <summary>
    /// Формат символа при обмене данными
    /// </summary>
    public ByteFormat ByteFormat { get; set; }
}
