namespace Oblatia.AdminTools.DataModel;

public enum LibraryType
{
    Device,
    CommChannel,
    Protocol,
    /// <summary>
    /// N has value 3, one past the last real member.
    /// </summary>
    N,
    // Names callers use for the members above.
    CommunicationChannel = CommChannel, Li_CommChan = CommChannel, Channel = CommChannel,
    CommunicationProtocol = Protocol
}
