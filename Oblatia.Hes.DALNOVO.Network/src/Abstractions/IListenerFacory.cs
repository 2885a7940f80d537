using System.Net;

namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

/// <summary>
/// Фабрика для создания слушателей
/// </summary>
public interface IListenerFacory
{
    /// <summary>
    /// Создать слушателя
    /// </summary>
    /// <returns> Слушатель</returns>
    IListener Create(EndPoint listenEndPoint);
}
