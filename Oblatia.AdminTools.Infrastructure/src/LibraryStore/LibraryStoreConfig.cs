/*
 * Holds the four folder paths from which LibraryStoreDefault loads channel, protocol, device and
 * device-UI libraries. Each path defaults to empty.
 */
namespace Oblatia.AdminTools.Infrastructure.LibraryStore;
public class LibraryStoreConfig
{
    public string DevicesLibsPath { get; set; } = string.Empty;

    public string DevicesUILibsPath { get; set; } = string.Empty;

    public string ProtocolsLibsPath { get; set; } = string.Empty;

    public string ChannelsLibsPath { get; set; } = string.Empty;
}
