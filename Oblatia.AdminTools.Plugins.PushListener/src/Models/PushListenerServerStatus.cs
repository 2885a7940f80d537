namespace Oblatia.AdminTools.Plugins.PushListener.Models;

/// <summary>
/// Only two states: there is none for starting or stopping.
/// </summary>
public enum PushListenerServerStatus
{
    Stopped,
    Running
}
