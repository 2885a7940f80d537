namespace Oblatia.Hes.Exchanger.Core.Model;

/// <summary>
/// Базовый класс для запросов на обмен с устройством
/// </summary>
public abstract class ExchangeQuery
{
    /// <summary>
    /// Приоритет, команды | чтения | записы могут менять местами, выполнение запросов с более высоким приоритетом
    /// </summary>
    public int Priority{ get; set; }
}
