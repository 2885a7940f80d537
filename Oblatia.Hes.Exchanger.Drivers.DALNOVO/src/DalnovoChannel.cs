/*
 * Carries a byte stream to one device behind a DALNOVO server, using DalnovoArmClient for every
 * network step. Open logs in to the server, then attaches to the device by system address or
 * serial number and keeps the address the server returns; every later read and write targets that
 * address and throws until Open succeeds. Received chunks larger than the caller's buffer are
 * split, and the unread tail is queued in _storedParts, which Read and ReadAsync drain before
 * receiving more.
 */
using System.Net;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  public class DalnovoChannel : Channel
  {

    private readonly DalnovoArmClient _client;

    /// <summary>
    /// Timeout for every client call, in seconds; 86400 is 24 hours.
    /// </summary>
    private int _timeoutSeconds = 86400;

    private IPAddress _address;

    private ushort _port;

    private string _userName;

    private string _password;

    private uint? _systemAddress;

    private string _serialNumber;

    private bool _use7E1;

    public override bool IsOpen { get; protected set; }

    public override bool AllowWrite { get; } = true;

    public override bool AllowRead { get; } = true;

    public override bool AllowAsyncOperation { get; } = true;

    /// <summary>
    /// Received bytes not yet handed to a caller, oldest first; cleared on Close so a reopened
    /// channel never returns bytes from an earlier session.
    /// </summary>
    List<ReadOnlyMemory<byte>> _storedParts = [];

    public DalnovoChannel(Runtime runtime, IPAddress address, ushort port, string userName, string password, uint? systemAddress, string? serialNumber = null, bool use7E1 = false)
      :base(runtime) 
    {

      ArgumentNullException.ThrowIfNull(address);
      ArgumentNullException.ThrowIfNull(userName);
      ArgumentNullException.ThrowIfNull(password);

      _client = new DalnovoArmClient(_runtime);
      _address = address ?? throw new ArgumentNullException(nameof(address));
      _port = port;

      _userName = userName;
      _password = password;
      _systemAddress = systemAddress;

      _serialNumber = serialNumber;
      _use7E1 = use7E1;

      // A serial number or a nonzero system address is required, since Open passes 0 to the client
      // when the address is absent.
      if (_serialNumber == null && (_systemAddress == null || _systemAddress.Value == 0))
      {
        throw new ArgumentException("Serial number or device system address required");
      }  
    }

    public override Runtime Runtime
    {
      get => base.Runtime;
      // Keeps the client on the same runtime as the channel, so its logging follows any runtime
      // swap.
      set
      {
        base.Runtime = value;
        _client.Runtime = base.Runtime;
      }
    }

    public override bool Open(CancellationToken cancellationToken = default)
    {
      if (IsOpen)
      {
        throw new InvalidOperationException("Already open");
      }

      var endPoind = new IPEndPoint(_address, _port);
      var serverConnected = false;
      try
      {

        _runtime.LogMessage(CeLogLevel.Debug, "Try open channel");

        // False means the server login did not succeed and nothing is connected, so there is
        // nothing to disconnect.
        var result = _client.ConnectToServer(endPoind, _userName, _password, cancellationToken);
          
        if (!result) {return false;}
        serverConnected = true;
        cancellationToken.ThrowIfCancellationRequested();

        // The client returns the device's system address, 0 meaning failure; storing it lets a
        // channel opened by serial number address the device by number afterwards.
        var systemAddress = _client.ConnectToDevice(_systemAddress ?? 0, _serialNumber, TimeSpan.FromSeconds(_timeoutSeconds), cancellationToken);
        if (systemAddress != 0)
        {
          _systemAddress = systemAddress;
          IsOpen = true;
          _runtime.LogMessage(CeLogLevel.Debug, "Channel is open now");
          return true;
        }
      }
      catch (OperationCanceledException)
      {
      }
      catch(Exception e)
      {
        _runtime.HandleException(e);
      }
      // Reached on any failure or cancellation after login, so the server session is not left
      // open; Open reports failure by returning false, not by throwing.
      if (serverConnected)
      {
        try
        {
          _client.Disconnect();
        }
        catch (Exception e)
        {
          _runtime.HandleException(e);
        }
      }
      return false;

    }

    public override void Close()
    {
      if (IsOpen)
      {
        try
        {
          _storedParts = [];
          _runtime.LogMessage(CeLogLevel.Debug, "Close channel");
          if (_systemAddress != null)
          {
            _client.DisconnectFromDevice(_systemAddress.Value, TimeSpan.FromSeconds(_timeoutSeconds));
          }
          _client.Disconnect();
        }
        catch (Exception e)
        {
          _runtime.HandleException(e);
        }
        // Set even when disconnecting fails, so the channel can be opened again.
        IsOpen = false;
      }
    }

    public override int Read(byte[] buffer, int offset, int lenght)
    {
      ThrowIfNotOpen();
      ReadOnlyMemory<byte> data;
      // Each call returns at most one chunk, queued or newly received. Example: a 10-byte chunk
      // with a length of 4 copies 4 bytes and puts the other 6 back at the front of the queue.
      if (_storedParts.Count > 0)
      {
        data = _storedParts[0];
        _storedParts.RemoveAt(0);
      }
      else
      {
        data = _client.ReceiveFromDevice(_systemAddress!.Value, TimeSpan.FromSeconds(_timeoutSeconds));
      }
      var count = Math.Min(data.Length, lenght);
      data[..count].CopyTo(buffer.AsMemory(offset, count));
      if (data.Length > count)
      {
        _storedParts.Insert(0, data[count..]);
      }
      return count;
    }

    public override int Write(byte[] buffer, int offset, int lenght)
    {
      ThrowIfNotOpen();
      _client.SendToDevice(_systemAddress!.Value, buffer.AsMemory(offset, lenght), TimeSpan.FromSeconds(_timeoutSeconds));
      return lenght;
    }

    public override async ValueTask<int> ReadAsync(byte[] buffer, int offset, int lenght, CancellationToken cancellationToken = default)
    {
      ThrowIfNotOpen();

      var position = offset;
      var endPosition = offset + lenght;
      // Example: offset 0, length 8, parts of 3 and 10 bytes: the first fills positions 0 to 2,
      // the second reaches the end, so 5 bytes are copied and that part keeps its last 5 bytes in
      // place; RemoveRange then removes only the first part.
      if (_storedParts.Count > 0)
      {
        var counter = 0;
        while (position <= endPosition)
        {
          if (counter == _storedParts.Count)
          {
            break;
          }
          var part = _storedParts[counter];
          if (position + part.Length >= endPosition)
          {
            // стор не весь
            var delta = endPosition - position;
            var tmp = part.Slice(0, delta);
            tmp.CopyTo(buffer.AsMemory(position));
            _storedParts[counter] = part.Slice(delta);
            position = endPosition;
            break;
          }
          part.CopyTo(buffer.AsMemory(position));
          position = position + part.Length;
          counter++;
        }
        _storedParts.RemoveRange(0, counter); 
      }

      // Only reached after every queued part was consumed and removed, so the leftover of the new
      // chunk added below is the next data out.
      if (position < endPosition)
      {
        lenght = endPosition - position;
        _runtime.LogMessage(CeLogLevel.Debug, "Read");
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(_timeoutSeconds));
        // The receive stops on the channel timeout or the caller's cancellation, whichever comes
        // first.
        using var linked = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, cancellationToken);
        var newToken = linked.Token;
        var data = await _client.ReceiveFromDeviceAsync(_systemAddress!.Value, newToken);
        if (data.Length > lenght)
        {
          Memory<byte> tmp = data.AsMemory()[..lenght];
          tmp.CopyTo(buffer.AsMemory(position, lenght));

          Memory<byte> other = data.AsMemory()[lenght..];
          _storedParts.Add(other);

          position = endPosition;
        }
        else
        {
          data.AsMemory(0, data.Length).CopyTo(buffer.AsMemory(position, lenght));
          position = position + data.Length;
        }

      }
      // Bytes placed in the buffer; only one chunk is received per call, so this can be less than
      // requested.
      return position - offset;
    }

    public override async ValueTask<int> WriteAsync(byte[] buffer, int offset, int lenght, CancellationToken cancellationToken = default)
    {
      ThrowIfNotOpen();
      _runtime.LogMessage(CeLogLevel.Debug, "Write");
      using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(_timeoutSeconds));
      // The send is cancelled by the channel timeout; the 7E1 setting is passed to the client
      // here.
      await _client.SendToDeviceAsync(_systemAddress!.Value, buffer.AsMemory(offset, lenght), _use7E1, cts.Token);
      return lenght;
    }

    private void ThrowIfNotOpen()
    {
      if (!IsOpen)
      {
        throw new InvalidOperationException("You should open connection first");
      }
    }

  }
}
