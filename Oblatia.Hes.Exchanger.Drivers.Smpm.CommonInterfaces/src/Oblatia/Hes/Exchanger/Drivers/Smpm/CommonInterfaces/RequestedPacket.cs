using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

/// <summary>
/// Пакет из списка запрашиваемых у сервера пакетов
/// </summary>
public class RequestedPacket
{
    /// <summary>
    /// Date stays at its default value, DateTime.MinValue, in this overload.
    /// </summary>
    public RequestedPacket(SmpmPacketsUlId id, ushort addField, bool received)
    {
        Id = id;
        AddField = addField;
        Received = received;
    }

    /// <summary>
    /// Date is needed only for packets that are tracked by date.
    /// </summary>
    public RequestedPacket(SmpmPacketsUlId id, ushort addField, bool received, DateTime date)
    {
        Id = id;
        AddField = addField;
        Received = received;
        Date = date;
    }
    /// <summary>
    /// Defaults used when nothing is supplied: the Dummy id, AddField 0, not yet received, and Date
    /// at DateTime.MinValue.
    /// </summary>
    public RequestedPacket()
    {
        Id = SmpmPacketsUlId.Dummy;
        AddField = 0;
        Received = false;
        Date = DateTime.MinValue; 
    }
    /// <summary>
    /// Идентификатор пакета uplink(сервер -> контроллер)
    /// </summary>
    public SmpmPacketsUlId Id { get; set; }

    /// <summary>
    /// Запрашиваемый период - дополнительное поле в пакете
    /// </summary>
    public ushort AddField { get; set; }

    /// <summary>
    /// Признак получения пакета 
    /// </summary>
    public bool Received { get; set; }

    /// <summary>
    /// Дата пакета -> используется в протоколе ams(sms-ретранслятор связи с G3)
    /// </summary>
    public DateTime Date { get; set; }
}
