namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// The check a value's editor applies before it is sent.
    /// </summary>
    public enum ValidateService
    {
        None,
        PasswordPhyToModem,
        Apn,
        ApnCtrl,
        ApnUserAndPassword,
        IpOrDns,
        IpOrDnsNullable,
        Dns,
        OnlyDigit,
        PhoneNumberValidate,
        IntZeroable,
        ValidateFileName
    }
}
