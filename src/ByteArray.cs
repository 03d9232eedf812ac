/*
 * Serializes protocol fields into a growable byte buffer and reads them back, with one shared
 * cursor for both directions. Writes go through Put, which reserves space at Position and extends
 * Length; reads go through Take, which refuses to pass Length. Frame prefixes the written bytes
 * with their length for sending.
 */
using System;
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

    // 留出 n 个字节, 返回其起点
    private int Put(int n) {
        int start = position;
        int end = position + n;
        if (end > buffer.Length) {
            Array.Resize(ref buffer, Math.Max(end, buffer.Length * 2));
        }
        position = end;
        if (end > length) {
            length = end;
        }
        return start;
    }

    /// <summary>
    /// Throws instead of reading stale bytes past Length; the cursor moves only after the check
    /// passes.
    /// </summary>
    private int Take(int n) {
        if (position < 0 || position + n > length) {
            throw new IndexOutOfRangeException("ByteArray: 读取越界 " + position + "+" + n + " > " + length);
        }
        int start = position;
        position += n;
        return start;
    }

    // n 字节大端整数
    private long ReadBig(int n) {
        int start = Take(n);
        long v = 0;
        for (int i = 0; i < n; i++) {
            v = (v << 8) | buffer[start + i];
        }
        return v;
    }

    /// <summary>
    /// Fills from the last byte backward, keeping only the low n bytes of v.
    /// </summary>
    private void WriteBig(long v, int n) {
        int start = Put(n);
        for (int i = n - 1; i >= 0; i--) {
            buffer[start + i] = (byte)v;
            v >>= 8;
        }
    }

    public byte Readbyte() { return buffer[Take(1)]; }
    public short Readshort() { return (short)ReadBig(2); }
    public int ReadInt32() { return (int)ReadBig(4); }
    public uint ReadUInt32() { return (uint)ReadBig(4); }
    public long ReadInt64() { return ReadBig(8); }

    /// <summary>
    /// The length is read as unsigned 0..65535, matching what Writestring writes.
    /// </summary>
    public string Readstring() {
        int n = (int)ReadBig(2);
        return Encoding.UTF8.GetString(buffer, Take(n), n);
    }

    public void Writebyte(byte v) { WriteBig(v, 1); }
    public void Writeshort(short v) { WriteBig(v, 2); }
    public void WriteInt32(int v) { WriteBig(v, 4); }
    public void WriteUInt32(uint v) { WriteBig(v, 4); }
    public void WriteInt64(long v) { WriteBig(v, 8); }

    // null 写成空串; 超过 65535 字节的串无法表示
    public void Writestring(string v) {
        byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
        if (bytes.Length > ushort.MaxValue) {
            throw new ArgumentException("ByteArray: 字符串过长 " + bytes.Length);
        }
        WriteBig(bytes.Length, 2);
        WriteBytes(bytes, 0, bytes.Length);
    }

    // 发送用的帧: 4 字节大端长度 + 数据
    public byte[] Frame() {
        byte[] frame = new byte[4 + length];
        for (int i = 0; i < 4; i++) {
            frame[i] = (byte)(length >> (24 - 8 * i));
        }
        Array.Copy(buffer, 0, frame, 4, length);
        return frame;
    }

    public void WriteBytes(byte[] src, int offset, int count) {
        int start = Put(count);
        Array.Copy(src, offset, buffer, start, count);
    }
}
