/*
 * Names the single-byte header values; the byte base type lets a member be cast directly to or
 * from a byte.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Common
{
    public enum GsmHeaders: byte
    {
        /// <summary>
        /// The values are unique but not contiguous, so a byte cast to GsmHeaders may match no
        /// named member; Enum.IsDefined tells them apart.
        /// </summary>
        WorkMode22 = 0x22,
        NewAccessPassword = 0x2A,
        TurnOnOffMcval = 0x30,
        InitiativeInitializationModule = 0x31,
        KeepAliveSocket1 = 0x32,
        KeepAliveCasSocket1 = 0x33,
        UserNumber = 0x3B,
        MqttLoader = 0x42,
        WorkMode44 = 0x44,
        NetworkType = 0x45,
        HttpLoader = 0x46,
        CheckNetworkAvailability = 0x47,
        PermittedPhoneNumberList1 = 0x54,
        InitiativeMessageServer = 0x58,
        WorkModeReserveServer = 0x61,
        APN2Settings = 0xB0,
    }
}
