using System;

namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Handlers are chosen by the static event type T, so emitting a base type does not reach
    /// subscribers of a derived type.
    /// </summary>
    public interface IEventBus
    {
        /// <summary>
        /// Подписка на системные сообщения
        /// </summary>
        /// <typeparam name="T"> Тип сообщения</typeparam>
        /// <param name="eventHandler"> Обработчик сообщения</param>
        /// <returns>Объект подписки. Для отмены подписки - необходимо выполнить его метод Dispose</returns>
        IDisposable Subscribe<T>(EventHandler<T> eventHandler) where T : IAtEvent;

        /// <summary>
        /// Вызов обработчиков сообщения
        /// </summary>
        /// <typeparam name="T"> Тип сообщения</typeparam>
        /// <param name="sender"> Объект который сформировал сообщения (обычно передают ссылку на себя)</param>
        /// <param name="event">Экземпляр сообщения - содержит данные для обработчиков</param>
        void Emit<T>(object sender, T @event) where T : IAtEvent;
    }
}
