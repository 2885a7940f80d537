//https://stackoverflow.com/questions/2944672/concat-of-xtype-array-in-c-sharp/3241955#3241955
using System.Collections.Concurrent;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Media;

public sealed class ByteBuffer
{
    /// <summary>
    /// Appends the whole array; a null array throws before anything is stored.
    /// </summary>
    public void Add(byte[] buffer) => Add(buffer, 0, buffer.Length);

    public void Add(byte[] buffer, int offset, int count)
    {
        // Growth runs before the copy, so _buffer always has room for count more bytes past
        // _position.
        CheckBufferAndGrowIfNeeded(count);
        var newPosition = _position + count;
        Array.Copy(buffer, offset, _buffer, _position, count);
        _position = newPosition;
    }

    private const int _minSize = 16;
    private const double _growFactor = 1.5;

    private int _capacity;

    private int _position;
    /// <summary>
    /// Number of valid bytes. The backing array is usually larger, so callers must not read past
    /// this.
    /// </summary>
    public int Lenght => _position;

    /// <summary>
    /// Get Byte from array by index
    /// </summary>
    public byte this[int index]
    {
        get
        {
            if (index >= _position) throw new IndexOutOfRangeException();
            return _buffer[index];
        }
    }

    public int IndexOf(byte[] seq, int offset)
    {
        if (seq.Length < 1) return -1;
        if (seq.Length + offset > _position) return -1;

        // Searches only the span from offset to _position, then shifts a hit back to an absolute
        // index: with offset 3 and a match at span index 2, the result is 5.
        var res = new Span<byte>(_buffer, offset, _position - offset).IndexOf(seq);
        if (res != -1) res += offset;
        return res;
    }


    public void Add(byte b)
    {
        CheckBufferAndGrowIfNeeded(1);
        _buffer[_position++] = b;
    }



    /// <summary>
    /// Shift 'Count' bytes (!!all possible bytes maximum) to Left
    /// <para>if count=0 - nothing happend and return null</para>
    /// <para>if count greate then _lenght - return all bytes and make _lenght=0</para>
    /// <para>(!!!if count greate then _lenght with 1,2,N all data wiil shifted out)</para>
    /// </summary>    
    /// <param name="count"></param>
    public void ShiftLeft(int count, out byte[]? shifted)
    {
        shifted = null;
        if (count == 0) return;
        if (count < 0) throw new IndexOutOfRangeException();

        // Asking for as many bytes as are held, or more, returns every valid byte and empties the
        // buffer.
        if (count >= _position)
        {
            shifted = _buffer[.._position];
            Clear(); return;
        }

        // Example: with 10 bytes held and count 4, the first 4 are returned, the other 6 are
        // copied to the front and the length becomes 6. Capacity is unchanged.
        shifted = _buffer[..count];
        var packet = _buffer[shifted.Length.._position];
        _position -= shifted.Length;
        Array.Copy(packet, 0, _buffer, 0, packet.Length);
    }

    /// <summary>
    /// Only the length resets. Capacity and stale bytes stay, so later Adds reuse the same array.
    /// </summary>
    public void Clear() => _position = 0;

    public string GetBufferString()
    {
        var span = new ReadOnlySpan<byte>(_buffer, 0, _position);
        return span.GetNiceBufferString();
    }

    public byte[] ToArray() => _buffer[.._position];

    private byte[] _buffer = Array.Empty<byte>();

    private void CheckBufferAndGrowIfNeeded(long count)
    {
        // First use allocates 16 bytes before the size check.
        if (_buffer == null || _buffer.Length == 0) Resize(_minSize);

        if (_position + count > _capacity)
        {
            // Grows by 1.5 times the requested count, not the capacity: with capacity 16, length
            // 10 and 20 bytes to add, the new size is 16 + 30 = 46.
            var newSize = _capacity + count * _growFactor;
            Resize((long)newSize);
        }
    }

    private void Resize(long newSize)
    {
        if (newSize < _capacity && _position > newSize)
            throw new InternalBufferOverflowException();

        var buffer = new byte[newSize];
        // Only the valid bytes are copied into the new array.
        Array.Copy(_buffer, 0, buffer, 0, _position);
        _buffer = buffer;
        _capacity = _buffer.Length;
    }

    public IEnumerable<byte> AsIEnumberble()
    {
        if (_buffer == null || _buffer.Length == 0) yield break;

        for (int i = 0; i < _position; i++) yield return _buffer[i];
    }

}
