namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// 0xF marks a missing SIM rather than a registration state; the codes 2, 8 and 0xA-0xE are
/// SIM and network failures that have no text of their own.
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
        SimNotFound = 0xF,
        Failure = 2,
        CheckingSim = 8,
        CheckSimRegGsm = 0xA,
        UnknownErrorSim = 0xB,
        SimNotInserted = 0xC,
        NoCoverage = 0xD,
        SimError = 0xE
    }
}
