using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Classes;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Abstracts;

public interface ISmpmDevice
{
    /// <summary>
    /// Internal member, so only code in this assembly can implement or read it.
    /// </summary>
    internal LibMapName LibMapName { get; }

    /// <summary>
    /// No implementation is shown, so what this returns cannot be stated here.
    /// </summary>
    string GetDeviceType(string protoMap);

    /// <summary>
    /// Описатель карты протокола SMPM Nero <para/>
    /// используется в Энерго HES для заполнения справочника в телеметрии (таблица proto_map) 
    /// и создания переменной устройства DOBT_MIBNUM
    /// (номер MIB в карте протокола)
    /// </summary>
    /// <param name="xmlMapName"></param>
    /// <param name="xmlMapPath"></param>
    public record XmlMapDescription(string xmlMapName, string xmlMapPath);
}
