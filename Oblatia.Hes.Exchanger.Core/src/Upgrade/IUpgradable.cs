using Oblatia.Cloud.Primitives.Flasher;

namespace Oblatia.Hes.Exchanger.Core.Upgrade;

/// <summary>
/// A device whose firmware can be replaced. The steps run in order: CheckVersion, ClearDevice,
/// Initialization with a block size, SendBlock for each block, ReadNotTransferredBlocks and
/// resending those, then Apply.
/// </summary>
public interface IUpgradable
{
    bool IsEqualVersion(string left, string right);

    Task<ErrorType> CheckVersion(string deviceVersion, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default);

    Task ClearDevice(string deviceVersion, CancellationToken cancellationToken = default);

    Task<uint> Initialization(uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default);

    Task<ISet<uint>> ReadNotTransferredBlocks(long blockCount, CancellationToken cancellationToken = default);

    Task<uint> SendBlock(uint blockNum, uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default);

    Task<bool> Apply(CancellationToken token = default);
}
