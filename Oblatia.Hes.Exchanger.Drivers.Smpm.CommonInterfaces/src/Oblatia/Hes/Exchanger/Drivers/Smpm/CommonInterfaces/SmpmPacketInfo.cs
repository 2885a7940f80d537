using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

/// <summary>
/// Информация о пакете в скл-модуля
/// </summary>
public class SmpmPacketInfo
{
    /// <summary>
    /// AddField defaults to 0 when no requested period applies.
    /// </summary>
    public SmpmPacketInfo(SmpmPacketsUlId id, ushort addField = 0)
    {
        CmdId = id;
        AddField = addField;
    }

    /// <summary>
    /// The date argument is not stored; this class has no date member.
    /// </summary>
    public SmpmPacketInfo(SmpmPacketsUlId id, ushort addField, DateTime date)
    {
        CmdId = id;
        AddField = addField;
    }

    /// <summary>
    /// Defaults to the Dummy id with AddField 0.
    /// </summary>
    public SmpmPacketInfo()
    {
        CmdId = SmpmPacketsUlId.Dummy;
        AddField = 0;
    }

    /// <summary>
    /// Идентификатор пакета uplink(сервер -> контроллер)
    /// </summary>
    public SmpmPacketsUlId CmdId { get; set; }

    /// <summary>
    /// Запрашиваемый период - дополнительное поле в пакете
    /// </summary>
    public ushort AddField { get; set; }
}
