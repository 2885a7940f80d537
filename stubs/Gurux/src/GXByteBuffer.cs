// Stand-in for the Gurux DLMS library (not served here): a growable big-endian byte buffer with a read position.
using System.Buffers.Binary;

namespace Gurux.DLMS
{
    public class GXByteBuffer
    {
        /// <summary>
        /// Data below is a copy trimmed to Size. Gurux hands back its internal array, which can be
        /// longer than Size.
        /// </summary>
        private byte[] _data;

        public GXByteBuffer() { _data = new byte[64]; }

        public GXByteBuffer(byte[] value) : this() { Set(value); }

        /// <summary>The bytes written so far (0..Size).</summary>
        public byte[] Data => _data.AsSpan(0, Size).ToArray();

        public int Size { get; set; }

        public int Position { get; set; }

        public int Available => Size - Position;

        public void Clear() { Size = 0; Position = 0; }

        public byte[] Array() => Data;

        internal byte[] Remaining() => _data.AsSpan(Position, Available).ToArray();

        private void Reserve(int count)
        {
            if (Size + count > _data.Length)
            {
                System.Array.Resize(ref _data, Math.Max(_data.Length * 2, Size + count));
            }
        }

        public void Set(byte[] value)
        {
            if (value != null) Set(value, 0, value.Length);
        }

        public void Set(byte[] value, int index, int count)
        {
            if (value == null || count <= 0) return;
            Reserve(count);
            Buffer.BlockCopy(value, index, _data, Size, count);
            Size += count;
        }

        public void SetUInt8(byte value) { Reserve(1); _data[Size++] = value; }

        public void SetUInt8(int index, byte value) => _data[index] = value;

        public void SetInt8(sbyte value) => SetUInt8((byte)value);

        public void SetUInt16(ushort value) { Reserve(2); BinaryPrimitives.WriteUInt16BigEndian(_data.AsSpan(Size), value); Size += 2; }

        public void SetInt16(short value) => SetUInt16((ushort)value);

        public void SetUInt32(uint value) { Reserve(4); BinaryPrimitives.WriteUInt32BigEndian(_data.AsSpan(Size), value); Size += 4; }

        public void SetInt32(int value) => SetUInt32((uint)value);

        public void SetUInt64(ulong value) { Reserve(8); BinaryPrimitives.WriteUInt64BigEndian(_data.AsSpan(Size), value); Size += 8; }

        public void SetInt64(long value) => SetUInt64((ulong)value);

        public void SetFloat(float value) => SetUInt32(BitConverter.SingleToUInt32Bits(value));

        public void SetDouble(double value) => SetUInt64(BitConverter.DoubleToUInt64Bits(value));

        private int Take(int count)
        {
            if (Position + count > Size) throw new OutOfMemoryException("Not enough data in the buffer.");
            int p = Position;
            Position += count;
            return p;
        }

        public byte GetUInt8() => _data[Take(1)];

        public byte GetUInt8(int index) => _data[index];

        public sbyte GetInt8() => (sbyte)GetUInt8();

        public ushort GetUInt16() => BinaryPrimitives.ReadUInt16BigEndian(_data.AsSpan(Take(2)));

        public ushort GetUInt16(int index) => BinaryPrimitives.ReadUInt16BigEndian(_data.AsSpan(index));

        public short GetInt16() => (short)GetUInt16();

        public uint GetUInt32() => BinaryPrimitives.ReadUInt32BigEndian(_data.AsSpan(Take(4)));

        public int GetInt32() => (int)GetUInt32();

        public ulong GetUInt64() => BinaryPrimitives.ReadUInt64BigEndian(_data.AsSpan(Take(8)));

        public long GetInt64() => (long)GetUInt64();

        public float GetFloat() => BitConverter.UInt32BitsToSingle(GetUInt32());

        public double GetDouble() => BitConverter.UInt64BitsToDouble(GetUInt64());

        public void Get(byte[] target) => Buffer.BlockCopy(_data, Take(target.Length), target, 0, target.Length);

        public byte[] GetBytes(int count) { var r = new byte[count]; Get(r); return r; }

        internal byte[] SubArray(int index, int count) => _data.AsSpan(index, count).ToArray();

        public string ToHex(bool addSpace = true) => GXCommonCore.ToHex(Data, addSpace);

        public override string ToString() => ToHex(true);
    }
}
