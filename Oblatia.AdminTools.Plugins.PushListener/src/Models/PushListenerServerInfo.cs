/*
 * Plain data holders shared by the push listener, from message and mapping descriptions to server
 * status and listener settings. None of them carries behavior, and most fields are public and
 * mutable.
 */
using System.Diagnostics;
using Gurux.DLMS.Enums;
using System.Collections.Generic;
using System;

namespace Oblatia.AdminTools.Plugins.PushListener.Models;

public class MapData(string name, string logName, string pType, string t1, string t2)
{
    public string Name = name;
    public string LogName = logName;
    public string physType = pType;
    public string tag1 = t1;
    public string tag2 = t2;
}
public class PushEventData(string obisCode, string atribute, string symbol)
{
    public string ObisCode = obisCode;
    public string Atribute = atribute;
    public string Symbol = symbol;
}
public class PushMessageData()
{
    public string LogName = string.Empty;
    public PushMessageType CurrentType;
    public List<PushStructEl> Structure = [];
    public string? Value;
}
public class MeasureNotificationData()
{
    public string LogName = string.Empty;
    public long Int64Value;
}
public class ItemModel()
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
public class PushListenerServerInfo
{
    public PushListenerServerStatus Status { get; set; }
    public PushListenerServerType Type { get; set; }
}
internal class ServerSettings
{
    public InterfaceType interfaceType;
    /// <summary>
    /// Default listening port and trace level, used until a caller assigns other values.
    /// </summary>
    public int port = 50000;
    public bool isHexMessage;
    public TraceLevel trace = TraceLevel.Info;
    /// <summary>
    /// Defaults to 15, and no unit is given here.
    /// </summary>
    public int timeout = 15;
    /// <summary>
    /// Held as free text, so a value other than TCP or HDLC is not rejected here.
    /// </summary>
    public string connectionType = "TCP"; // TCP/HDLC
}
