namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools
{
    /// <summary>
    /// How long to wait for a module's reply: IsSecunds ends the wait after WaitIntervalSec seconds,
    /// IsMilisecunds waits until a reply comes or the user stops.
    /// </summary>
    public enum WaitIntervalType
    {
        IsSecunds,
        IsMilisecunds
    }
}
