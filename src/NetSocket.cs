/*
 * Owns one TCP connection at a time and turns its byte stream into pooled ByteArray messages for
 * the main thread. Open connects with a timeout and starts a receive thread per socket; Receive
 * splits frames into the shared queue, which ProtoCount and ReadFromQueue drain under its lock.
 * Lost clears the socket field once, from either thread, so connected() turns false and reConnect
 * may open a new link.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

//// TCP 连接: 每条消息前加 4 字节大端长度; 后台线程收包, 去掉长度后入队, Position 在协议号上.
//// 状态回调只在调用线程(主线程)上发生: connect / reConnect / close 里.
public class NetSocket {
    private const int CONNECT_TIMEOUT = 3000;
    /// <summary>
    /// Frames announcing more than 16 MiB, or fewer than 4 bytes, drop the link.
    /// </summary>
    private const int MAX_MSG = 1 << 24;

    private readonly Action<string, bool> statusCallback;
    private readonly Queue<ByteArray> queue = new Queue<ByteArray>();
    private readonly object socketLock = new object();
    private LockedPool<ByteArray> pool;
    private volatile Socket socket;
    private string ip_;
    private int port_;

    public NetSocket(Action<string, bool> statusCallback) {
        this.statusCallback = statusCallback;
    }

    public int ProtoCount {
        get { lock (queue) { return queue.Count; } }
    }

    public ByteArray ReadFromQueue() {
        lock (queue) {
            return queue.Count > 0 ? queue.Dequeue() : null;
        }
    }

    public bool connected() {
        return socket != null;
    }

    // 断开旧连接, 丢弃未处理的消息, 连接新地址
    public void connect(string ip, int port) {
        ip_ = ip;
        port_ = port;
        // The pool is set on the first connect; reConnect returns while it is still null.
        pool = NetMgr.Instance.byteArrayPool;
        close();
        // Messages from the old link go back to the pool before the new one opens.
        lock (queue) {
            while (queue.Count > 0) {
                pool.Push(queue.Dequeue());
            }
        }
        statusCallback(Open() ? NetMgr.CONNECTED : NetMgr.CONNECTED_FAIL, true);
    }

    // 链路意外断开时不回调状态, NetMgr 的 tick 每 5 秒调用这里重连上次的地址; 成功后发 10009 恢复账号
    public void reConnect() {
        if (socket != null || pool == null) {
            return;
        }
        if (Open()) {
            statusCallback(NetMgr.CONNECTED, true);
            SceneController.reConnect();
        }
    }

    public void close() {
        Socket s = socket;
        if (s != null) {
            Lost(s);
            statusCallback(NetMgr.DISCONNECTED, true);
        }
    }

    public void send(ProtoBase proto) {
        if (socket == null) {
            return;
        }
        ByteArray data = pool.Pop();
        proto.write(data);
        send(data);
        pool.Push(data);
    }

    public void send(ByteArray data) {
        Socket s = socket;
        if (s == null) {
            return;
        }
        try {
            s.Send(data.Frame());
        } catch (Exception) {
            // A failed send closes the link without a status callback, leaving it for reConnect.
            Lost(s);
        }
    }

    private bool Open() {
        Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
        try {
            IAsyncResult result = s.BeginConnect(ip_, port_, null, null);
            if (!result.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT)) {
                throw new TimeoutException("timeout");
            }
            s.EndConnect(result);
        } catch (Exception e) {
            s.Close();
            Debug.LogWarning("连接失败: " + ip_ + ":" + port_ + " " + e.Message);
            return false;
        }
        s.NoDelay = true;
        // The field is set before the thread starts, so a thread that fails at once still matches
        // it in Lost.
        socket = s;
        Thread thread = new Thread(() => Receive(s));
        thread.IsBackground = true;
        thread.Start();
        return true;
    }

    // 只有仍是当前连接时才关闭, 主线程和收包线程都会调用
    private void Lost(Socket s) {
        lock (socketLock) {
            // A receive thread of a replaced socket finds a different socket here and leaves the
            // new one alone.
            if (socket != s) {
                return;
            }
            socket = null;
        }
        try { s.Shutdown(SocketShutdown.Both); } catch (Exception) { }
        s.Close();
    }

    // 后台线程: 拼接半包, 拆开粘包
    private void Receive(Socket s) {
        byte[] data = new byte[8192];
        int have = 0;
        try {
            while (true) {
                // The buffer doubles when full, so a frame larger than it can still be gathered.
                if (have == data.Length) {
                    Array.Resize(ref data, data.Length * 2);
                }
                int n = s.Receive(data, have, data.Length - have, SocketFlags.None);
                // Zero bytes means the peer closed; this and any error fall through to Lost.
                if (n <= 0) {
                    break;
                }
                have += n;
                int pos = 0;
                // Example: with 12 bytes held and a header saying 6, one 10-byte frame is queued
                // and the remaining 2 are moved to the front for the next read.
                while (have - pos >= 4) {
                    int len = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
                    if (len < 4 || len > MAX_MSG) {
                        throw new InvalidOperationException("bad length " + len);
                    }
                    if (have - pos - 4 < len) {
                        break;
                    }
                    ByteArray msg = pool.Pop();
                    msg.WriteBytes(data, pos + 4, len);
                    // WriteBytes leaves the cursor at the end, so it is rewound for the reader.
                    msg.Position = 0;
                    lock (queue) {
                        queue.Enqueue(msg);
                    }
                    pos += 4 + len;
                }
                Array.Copy(data, pos, data, 0, have - pos);
                have -= pos;
            }
        } catch (Exception) {
        }
        Lost(s);
    }
}
