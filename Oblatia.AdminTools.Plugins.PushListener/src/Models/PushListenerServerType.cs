namespace Oblatia.AdminTools.Plugins.PushListener.Models;

/// <summary>
/// Ids of the settings items are these values cast to int.
/// </summary>
public enum PushListenerServerType
{
    Tcp,
    Udp
}
