/*
 * Network layer for a Unity client. NetMgr is a lazily created singleton that owns a NetSocket and
 * registers itself for ticks only while connected. Each tick it sends a heartbeat every five
 * seconds and moves received buffers into a C# queue or a Lua queue. It then runs up to thirty
 * queued messages per tick through registered handlers. ProtoBase.write stamps each outgoing
 * message with a rolling byte from genUnique, and LockedPool recycles the ByteArray buffers
 * between the socket side and this consumer.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using UnityEngine;

//// 高效对象池,通过锁定释放解决线程并发
public sealed class LockedPool<T> where T : ILockedPoolElement, new() {
    private Stack<T> m_Pools;
    private int m_PoolSize;

    /// <summary>
    /// Fills the stack with poolSize instances up front, each reset before use.
    /// </summary>
    public LockedPool(int poolSize) {
        m_Pools = new Stack<T>(poolSize);
        m_PoolSize = poolSize;

        for(int i = 0; i < poolSize; i++) {
            T poolObj = new T();
            poolObj.Reset();
            m_Pools.Push(poolObj);
        }
    }

    // 从对象池中获取
    public T Pop() {
        T poolObj;
        lock (this) {
            if (m_Pools.Count <= 0) {
                Resize();
            }
            poolObj = m_Pools.Pop();
        }
        return poolObj;
    }

    // 放入对象池中
    public void Push(T t) {
        if (t != null) {
            t.Reset();
            lock(this) {
                m_Pools.Push(t);
            }
        }
    }

    // 没有时动态增加,下次从其它线程回收进来
    private void Resize() {
        int resizeNum = m_PoolSize / 2;
        if (resizeNum <= 0) {
            resizeNum = 1;
        }
        for (int i = 0; i < resizeNum; i++) {
            var poolObj = new T();
            poolObj.Reset();
            m_Pools.Push(poolObj);
        }
        m_PoolSize = m_PoolSize + resizeNum;
    }
}

public class NetMgr : ITick {

    public const string CONNECTED = "connected";
    public const string CONNECTED_FAIL = "connectedFail";
    public const string DISCONNECTED = "disconnected";
    public const double HEART_BEAT_INTEVAL = 5d;

    public LockedPool<ByteArray> byteArrayPool = new LockedPool<ByteArray>(16);
    #region
    /// <summary>
    /// 接受立即返回消息
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="callback"></param>
    private readonly static Dictionary<int, NetMsgCallback> imm_handlerList = new Dictionary<int, NetMsgCallback>();
    public static void addImmCMD(int  cmd, NetMsgCallback callback) {
        if (callback == null) {
            return;
        }
        if (imm_handlerList.ContainsKey( cmd )) {
            Debug.LogError("重复侦听协议（imm_handlerList）：" + cmd);
        }
        imm_handlerList[cmd] = callback;
    }

    public static void removeImmCMD(int cmd) {
        imm_handlerList.Remove(cmd);
    }
    #endregion
    /// <summary>
    /// 接受消息并加入协议栈，一帧中一块处理协议数量为 frameCMDNum
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="callback"></param>
    private const int frameCMDNum = 30;
    private readonly static Dictionary<int, NetMsgCallback> frame_handlerList = new Dictionary<int, NetMsgCallback>();
    public static int idCont = 0;
    /// <summary>
    /// Frame handlers are called from handleCMD. Duplicates are logged and replaced, the same as
    /// for immediate handlers.
    /// </summary>
    public static void addCMD(int cmd, NetMsgCallback callback) {
        if (callback == null) {
            return;
        }
        if (frame_handlerList.ContainsKey(cmd)) {
            Debug.LogError("重复侦听协议（frame_handlerList）：" + cmd);
        }
        frame_handlerList[cmd] = callback;
    }

    public static void removeCMD(int cmd) {
        frame_handlerList.Remove(cmd);
    }

    /// <summary>
    /// 服务器ip
    /// </summary>
    string ip_;
    /// <summary>
    /// 服务器端口
    /// </summary>
    int port_;
    /// <summary>
    /// 网络连接器实例
    /// </summary>
    public NetSocket net;
    /// <summary>
    /// 发送队列唯一标识
    /// </summary>
    byte uniq_ = 0;
    /// <summary>
    /// Csharp处理队列，先放进列表 再一块抛出，避免抛出过程中处理协议可能忽略 BUG
    /// </summary>
    private readonly IList<ProtoBase> CsharpDataList;
    /// <summary>
    /// Lua处理队列，同上
    /// </summary>
    private readonly IList<ByteArray> LuaDataList;

    double heartbeat_ = 0;
    public static long sendHeartTime;
    public static long pingTime;
    private m__system__heartbeat__c2s heartbeat_proto;
    /// <summary>
    /// The heartbeat message object is built once and reused. sendHeartTime records the send time
    /// in milliseconds.
    /// </summary>
    public void sendHeartbeat() {
        if (heartbeat_proto == null) {
            heartbeat_proto = new m__system__heartbeat__c2s();
        }
        sendHeartTime = SingletonMonoBehaviour<GlobalTimer>.GetInstance().milliSecondNow();
        send(heartbeat_proto);
    }

    string connectStatus = DISCONNECTED;

    private static NetMgr _instance;
    private static Dictionary<string, int> dd;
    public static NetMgr Instance {
        get {
            if (_instance == null) {
                _instance = new NetMgr();
            }
            return _instance;
        }
    }

    public static NetMgr GetInstance() {
        return Instance;
    }

    private NetMgr() {
        CsharpDataList = new List<ProtoBase>();
        LuaDataList = new List<ByteArray>();
        net = new NetSocket(OnNetStatusChange);
    }

    /// <summary>
    /// Hands out the current sequence byte and advances it under a lock on the socket object. In
    /// C#'s default unchecked context, incrementing 255 wraps the byte back to 0.
    /// </summary>
    public byte genUnique() {
        byte uni = 0;
        lock (GetInstance().net) {
            if (uniq_ > 255) { uniq_ = 0; }
            uni = uniq_;
            ++uniq_;
        }
        return uni;
    }

    public byte Unique {
        get{ return uniq_; }
    }

    /// <summary>
    /// When last_ip is true, the passed address is ignored and the stored ip_ and port_ from an
    /// earlier call are used.
    /// </summary>
    public void connect(string ip, int port, bool last_ip = false) {
        if (net != null) {
            if (!last_ip) {
                ip_ = ip;
                port_ = port;
            }
            Debug.LogWarning("连接服务器： " + ip_ + " 端口: " + port_);
            net.connect(ip_, port_);
        }
    }

    /// <summary>
    /// Unregisters from ticking first, so no tick runs against a closing socket.
    /// </summary>
    public void disconnect() {
        Singleton<TickMgr>.Instance.RemoveTick(this);
        if (net != null){
            net.close();
        }

        OnNetStatusChange(DISCONNECTED,false);
    }

    public void resetWhileConnected() {
        LuaDataList.Clear();
        CsharpDataList.Clear();
        uniq_ = 0;
    }

    public void reConnect() {
        Debugger.LogWarn("重连服务器 ！");
    }

    /// <summary>
    /// Protocol ids listed in NetDefines.onlyOne are sent at most once. After the first send,
    /// onlyOneDic marks the id, and later calls return early while that flag stays true.
    /// </summary>
    public void send(ProtoBase protocalData) {
        if (NetDefines.onlyOneDic.ContainsKey(protocalData.m_ProtoId) && NetDefines.onlyOneDic[protocalData.m_ProtoId]) {
            return;
        }
        net.send(protocalData);
        if (NetDefines.onlyOne.Contains(protocalData.m_ProtoId)) { NetDefines.onlyOneDic[protocalData.m_ProtoId] = true; }
    }

    public void sendByteArray(ByteArray byteArray) {
        net.send(byteArray);
    }

    public bool isConnect() {
        return net.connected();
    }

    /// <summary>
    /// heartbeat_ accumulates elapsed time in both branches. While connected, every 5 seconds a
    /// heartbeat goes out. If the socket reports disconnected while this object is still ticking,
    /// it calls reConnect on the socket at the same interval.
    /// </summary>
    public void OnTick(float dt) {
        heartbeat_ += dt;
        if (isConnect()) {
            if (heartbeat_ >= HEART_BEAT_INTEVAL) {
                sendHeartbeat();
                heartbeat_ = 0;
            }
            cacheCMD();
            handleCMD();
        } else {
            if (heartbeat_ >= HEART_BEAT_INTEVAL) {
                GetInstance().net.reConnect();
                heartbeat_ = 0;
            }
        }
    }

    /// <summary>
    /// 把消息存入可处理队列
    /// </summary>
    public void cacheCMD() {
        // Returns early when the socket reports no pending messages. Otherwise it drains the
        // socket queue until ReadFromQueue returns null.
        int num = GetInstance().net.ProtoCount;
        if (num < 1) return;
        while (true) {
            //从队列中取出一个协议数据
            ByteArray data = net.ReadFromQueue();
            if (data == null) {
                break;
            }
            // The first Int32 is the protocol id. The remaining bytes are decoded only if ProtoMap
            // knows the id.
            int cmd = data.ReadInt32();
            ProtoBase protoBase = Singleton<ProtoMap>.Instance.GetProto(cmd);
            if (protoBase != null) {
                protoBase.read(data);
                if (imm_handlerList.ContainsKey(cmd)) {
                    imm_handlerList[cmd](protoBase);
                }else {
                    CsharpDataList.Add(protoBase);
                }
                // Once a known message is decoded, its buffer goes back to the pool right away.
                byteArrayPool.Push(data);
            } else {
                // Ids unknown to ProtoMap are kept as raw buffers, with the read position already
                // past the id.
                LuaDataList.Add(data);
            }
        }
    }

    /// <summary>
    /// 从处理队列中取出协议进行处理
    /// </summary>
    public void handleCMD() {
        if (CsharpDataList.Count < 1 && LuaDataList.Count < 1) {
            return;
        }
        //处理frameCMDNum个协议再返回去继续执行其他逻辑
        for (int i = frameCMDNum; i > 0 ; --i) {
            if (CsharpDataList.Count >= 1) {
                ProtoBase protoBase = CsharpDataList[0];
                // The head is taken by index and then removed, which keeps FIFO order.
                CsharpDataList.Remove(protoBase);
                int curCmd = protoBase.m_ProtoId;
                if (frame_handlerList.ContainsKey(curCmd)) {
                    frame_handlerList[curCmd](protoBase);
                } else {
                    Debugger.LogWarn("未监听的协议：" ,curCmd);
                }
            }else if (LuaDataList.Count >= 1) {
                ByteArray data = LuaDataList[0];
                LuaDataList.Remove(data);
                // The position is rewound before the buffer is returned to the pool.
                data.Position = 0;
                byteArrayPool.Push(data);
            }
        }
    }

    /// <summary>
    /// A status equal to the current one is ignored, so repeated events do not add or remove the
    /// tick twice. Only CONNECTED starts ticking.
    /// </summary>
    void OnNetStatusChange(string status,bool isDispatch = true) {
        if (connectStatus == status) {
            return;
        }
        connectStatus = status;
        switch (status) {
            case CONNECTED:
                Singleton<TickMgr>.Instance.AddTick(this);
                break;
            case CONNECTED_FAIL:
                Singleton<TickMgr>.Instance.RemoveTick(this);
                break;
            case DISCONNECTED:
                Singleton<TickMgr>.Instance.RemoveTick(this);
                break;
        }
    }
}

public class ProtoBase {
    public int m_ProtoId;

    public ProtoBase() {

    }

    public virtual void read(ByteArray kByte) {
    }

    /// <summary>
    /// Every outgoing message begins with one sequence byte from genUnique. Overrides that write a
    /// payload would follow it.
    /// </summary>
    public virtual void write(ByteArray kByte) {
        byte a = NetMgr.GetInstance().genUnique();
        kByte.Writebyte(a);
    }
}
//线程安全列队
public class SynchronizedQueue<T> {
    private readonly Queue<T> _queue = new Queue<T>();
    private readonly object _syncObj = new object();
    public int Count {
        get {
            lock (_syncObj) {
                return _queue.Count;
            }
        }
    }

    public void Enqueue(T item) {
        lock (_syncObj) {
            _queue.Enqueue(item);
        }
    }

    public T Dequeue() {
        lock (_syncObj) {
            return _queue.Dequeue();
        }
    }

    public T Peek() {
        lock (_syncObj) {
            return _queue.Peek();
        }
    }

    public void Clear() {
        lock (_syncObj) {
            _queue.Clear();
        }
    }
}
