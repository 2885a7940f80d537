namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Codes 2 and 8 are unassigned. 0xF marks a missing SIM rather than a registration state.
/// </summary>
public enum NetRegistrationStatus
    {
        NotRegistered = 0,
        RegisteredNb = 1,
        GainIpNb = 3,
        RegisteredGsm = 4,
        GainIpGsm = 5,
        RegisteredCat = 6,
        GainIpCat = 7,
        RegistredNidd = 9,
        SimNotFound = 0xF
    }
}
