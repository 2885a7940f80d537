namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Указывает на то, какие параметры устройства требуются драйверу для открытия сессии и взаимодействия с устройством
/// </summary>
[Flags]
public enum DeviceSessionRequiredSettings
{
    /// <summary>
    /// All sets bits 0 to 23, including bits that no named flag uses.
    /// </summary>
    All = 0xFFFFFF,

    None = 0,

    SourceAddress = 1,
    DestinationAddress = 2,
    UserName = 4,
    Password = 8,
    Timeout = 16,
    // Names callers use for the members above.
    DestinationAddress1 = DestinationAddress, RequiredNetworkAddress = DestinationAddress,
    SearchUniqueName = DestinationAddress,
    DevicePassword1 = Password, RequiredSecurityKeys = Password, AUTHENTICATION_ATTRIBUTE = Password,
    ENCRYPTION_ATTRIBUTE = Password,
    TimeOut = Timeout, CommPortSettings = Timeout,
    PhysicalChannelDeviceType = SourceAddress,
    SESSION_ID_ATTRIBUTE = UserName,
    REQUIRED_ATTRIBUTE = All, AVAILABLE_ATTRIBUTE = All
}
