using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Map;

/// <summary>
/// Pairs one HES-side object with its SMPM packet info. HesObject holds either a HesObjectMeasType
/// or a string, depending on the map entry's type attribute.
/// </summary>
public class HesSmpm
{
    /// <summary>
    /// Stays null until AddSmpmObjectInfo is called. A later call replaces the earlier value.
    /// </summary>
    private SmpmObjectInfo? _smpmObjectInfo;
    
    public object HesObject { get; }
    public SmpmObjectInfo? SmpmObjectInfo => _smpmObjectInfo;

    public HesSmpm(object hesObject)
    {
        HesObject = hesObject;
    }

    public void AddSmpmObjectInfo(SmpmObjectInfo smpmObjectInfo)
    {
        _smpmObjectInfo = smpmObjectInfo;
    }
}

/// <summary>
/// Объект SMPM, соответствующий объекту HES
/// </summary>
public class SmpmObjectInfo
{
    /// <summary>
    /// Parsed from the entry's Name element. Only names defined in SmpmPacketsUlId, or numeric
    /// strings, get this far.
    /// </summary>
    public SmpmPacketsUlId Id { get; }
        
    /// <summary>
    /// Создает экземпляр соответствия объекта SMPM и объекта HES
    /// </summary>
    /// <param name="id">Идентификатор пакета SMPM</param>
    public SmpmObjectInfo(SmpmPacketsUlId id)
    {
        Id = id;
    }
}

/// <summary>
/// Настройки опроса показаний
/// </summary>
internal class HesObjectMeasType
{
    /// <summary>
    /// Each of these three fields holds the raw element text, or an empty string when the element
    /// is absent. No validation is done on them.
    /// </summary>
    public string MeasType;
    public string Period;
    public string PhysType;

    /// <summary>
    /// Опрос результатов измерения
    /// </summary>
    /// <param name="measType">Тип данных опроса</param>
    /// <param name="period">Период опроса</param>
    /// <param name="physType">Физический тип данных опроса</param>
    public HesObjectMeasType(string measType, string period, string physType)
    {
        MeasType = measType;
        Period = period;
        PhysType = physType;
    }
}
