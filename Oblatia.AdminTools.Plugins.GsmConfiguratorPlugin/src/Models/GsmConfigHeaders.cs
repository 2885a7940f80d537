namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Models
{
    /// <summary>
    /// Legacy parameter headers (and value indexes) of the settings the general pages send.
    /// </summary>
    public enum GsmConfigHeaders : byte
    {
        Index_1 = 1,
        Index_2 = 2,
        WorkingMode = 34,
        Apn = 35,
        ApnUser = 36,
        ApnPassword = 37,
        IpAddressOrDomain = 38,
        Port = 39,
        ConnectionRetryTime = 40,
        Password = 42,
        ResetPeriod = 46
    }
}
