using System;
using System.Buffers.Binary;
using System.Text;

//// 协议字节流: 定长大端整数, 字符串 = 16 位 UTF-8 字节长度 + 字节
public class ByteArray : ILockedPoolElement {
    private byte[] buffer = new byte[256];
    private int length;
    private int position;

    // 读写位置; 写入会在此处覆盖或追加
    public int Position {
        get { return position; }
        set { position = value; }
    }

    // 已写入的字节数, 数据在 Buffer[0..Length)
    public int Length {
        get { return length; }
    }

    public byte[] Buffer {
        get { return buffer; }
    }

    public void Reset() {
        length = 0;
        position = 0;
    }

    private Span<byte> Put(int n) {
        int end = position + n;
        if (end > buffer.Length) {
            Array.Resize(ref buffer, Math.Max(end, buffer.Length * 2));
        }
        Span<byte> span = buffer.AsSpan(position, n);
        position = end;
        if (end > length) {
            length = end;
        }
        return span;
    }

    private ReadOnlySpan<byte> Take(int n) {
        if (position < 0 || position + n > length) {
            throw new IndexOutOfRangeException("ByteArray: 读取越界 " + position + "+" + n + " > " + length);
        }
        ReadOnlySpan<byte> span = buffer.AsSpan(position, n);
        position += n;
        return span;
    }

    public byte Readbyte() { return Take(1)[0]; }
    public short Readshort() { return BinaryPrimitives.ReadInt16BigEndian(Take(2)); }
    public int ReadInt32() { return BinaryPrimitives.ReadInt32BigEndian(Take(4)); }
    public uint ReadUInt32() { return BinaryPrimitives.ReadUInt32BigEndian(Take(4)); }
    public long ReadInt64() { return BinaryPrimitives.ReadInt64BigEndian(Take(8)); }

    public string Readstring() {
        int n = BinaryPrimitives.ReadUInt16BigEndian(Take(2));
        return Encoding.UTF8.GetString(Take(n));
    }

    public void Writebyte(byte v) { Put(1)[0] = v; }
    public void Writeshort(short v) { BinaryPrimitives.WriteInt16BigEndian(Put(2), v); }
    public void WriteInt32(int v) { BinaryPrimitives.WriteInt32BigEndian(Put(4), v); }
    public void WriteUInt32(uint v) { BinaryPrimitives.WriteUInt32BigEndian(Put(4), v); }
    public void WriteInt64(long v) { BinaryPrimitives.WriteInt64BigEndian(Put(8), v); }

    // null 写成空串; 超过 65535 字节的串无法表示
    public void Writestring(string v) {
        byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
        if (bytes.Length > ushort.MaxValue) {
            throw new ArgumentException("ByteArray: 字符串过长 " + bytes.Length);
        }
        BinaryPrimitives.WriteUInt16BigEndian(Put(2), (ushort)bytes.Length);
        WriteBytes(bytes, 0, bytes.Length);
    }

    // 发送用的帧: 4 字节大端长度 + 数据
    public byte[] Frame() {
        byte[] frame = new byte[4 + length];
        BinaryPrimitives.WriteInt32BigEndian(frame, length);
        System.Buffer.BlockCopy(buffer, 0, frame, 4, length);
        return frame;
    }

    public void WriteBytes(byte[] src, int offset, int count) {
        src.AsSpan(offset, count).CopyTo(Put(count));
    }
}
