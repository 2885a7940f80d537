namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Определяет общий метод глубокого клонирования объектов
    /// </summary>
    public interface IPrototype<T>
    { 
        /// <summary>
        /// Глубокое копирование объекта 
        /// </summary>
        T Clone();   
    }
}
