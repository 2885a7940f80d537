/*
 * Pairs an arbitrary object with SMPM packet information. HesSmpm is built around the object and
 * later receives a SmpmObjectInfo holding a SmpmPacketsUlId; that info stays null until
 * AddSmpmObjectInfo is called. The internal types only hold strings for measurement, event and
 * state descriptions.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;

public class HesSmpm
{
    public object HesObject { get; }

    private SmpmObjectInfo _smpmObjectInfo;

    public SmpmObjectInfo SmpmObjectInfo
    {
        get { return _smpmObjectInfo; }
    }

    public HesSmpm(object hesObject)
    {
        HesObject = hesObject;
    }

    /// <summary>
    /// Each call replaces any earlier info, so only the last one is kept.
    /// </summary>
    public void AddSmpmObjectInfo(SmpmObjectInfo smpmObjectInfo)
    {
        _smpmObjectInfo = smpmObjectInfo;
    }
}

public class SmpmObjectInfo
{
    public SmpmPacketsUlId Id { get; }

    public SmpmObjectInfo(SmpmPacketsUlId id)
    {
        Id = id;
    }
}

internal class HesObjectMeasType
{
    public string MeasType;
    public string Period;
    public string PhysType;

    public HesObjectMeasType(string measType, string period, string physType)
    {
        MeasType = measType;
        Period = period;
        PhysType = physType;
    }
}

internal class HesObjectEventType
{
    public string Name;

    public HesObjectEventType(string name)
    {
        Name = name;
    }
}

internal class HesObjectStateType
{
    public string Name;

    public HesObjectStateType(string name)
    {
        Name = name;
    }
}
