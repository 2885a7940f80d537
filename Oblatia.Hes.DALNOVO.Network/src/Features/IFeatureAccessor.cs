namespace Oblatia.Hes.DALNOVO.Network.Features;

/// <summary>
/// Коллекция фич
/// </summary>
public interface IFeatureAccessor : IConnectionFeature
{
    /// <summary>
    /// Ревизия коллекции
    /// </summary>
    int Revision { get; }
    
    /// <summary>
    /// Получить фичу
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    T Get<T>() where T:IFeature;
    
    /// <summary>
    /// Содержит ли коллекция данный тип фич
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    bool Contains<T>() where T : IFeature;
    
    /// <summary>
    /// Получить все фичи (без повторок)
    /// </summary>
    /// <returns></returns>
    System.Collections.Generic.IEnumerable<IFeature> GetFeatures();
}
