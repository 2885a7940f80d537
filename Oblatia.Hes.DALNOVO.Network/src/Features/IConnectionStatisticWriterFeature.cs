/*
 * A connection feature for accumulating the number of bytes received and sent.
 */
namespace Oblatia.Hes.DALNOVO.Network.Features;

public interface IConnectionStatisticWriterFeature : IConnectionFeature
{
    void AddReceivedBytes(long bytes);
    void AddSentBytes(long bytes);
}
