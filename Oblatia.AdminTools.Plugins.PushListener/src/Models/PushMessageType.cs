namespace Oblatia.AdminTools.Plugins.PushListener.Models;

/// <summary>The kind of a value of a push message's structure, from its element in the translated XML.</summary>
public enum PushMessageType
{
    None,
    EnumVal,
    OctVal,
    Int64Val,
    UInt32Val,
    StructVal
}
