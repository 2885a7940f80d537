/*
 * Counts bytes sent and received with atomic adds, ignoring negative amounts, and lets a caller
 * take both totals and zero them for the next period.
 */
using System.Net.Sockets;

namespace Oblatia.Hes.DALNOVO.Network.Features;

public class DefaultConnectionStatisticFeature : IConnectionStatisticAccessorFeatuer, IConnectionStatisticWriterFeature
{
    private long _sentBytes = 0;
    public long SentBytes => _sentBytes;
    private long _receivedBytes = 0;
    public long ReceivedBytes => _receivedBytes;
    
    public void AddReceivedBytes(long bytes)
    {
        if(bytes < 0) return;
        Interlocked.Add(ref _receivedBytes, bytes);
    }

    public void AddSentBytes(long bytes)
    {
        if(bytes < 0) return;
        Interlocked.Add(ref _sentBytes, bytes);
    }

    /// <summary>
    /// The two counters are swapped to zero one after the other, so bytes added between the
    /// exchanges are counted in the next period; each long total is narrowed to int, keeping only
    /// its low 32 bits.
    /// </summary>
    public (int ReceivedBytes, int SendBytes) ReadAndReset()
    {
        return ((int)(Interlocked.Exchange(ref _receivedBytes, 0)), (int)(Interlocked.Exchange(ref _sentBytes, 0)));
    }
}
