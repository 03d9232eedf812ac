// Stand-in for the game's server (not the real server, which is not rebuilt): a plain TCP server on 127.0.0.1.
// Frame: 4-byte big-endian length, then the payload in the project's ByteArray format; requests are
// [u8 seq][i32 id][fields], answers [i32 id][fields]. Handlers run one at a time under the server lock.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandInServer {

public partial class GameServer {
    // request id -> handler; the ByteArray is positioned after the id
    public readonly Dictionary<int, Action<Conn, ByteArray>> Handlers = new Dictionary<int, Action<Conn, ByteArray>>();
    // console command -> handler; args[0] is the command name
    public readonly Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>();
    // ids handled before login
    public readonly HashSet<int> Anonymous = new HashSet<int> { 1000, 10001, 10009 };
    public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
    public readonly List<Conn> Conns = new List<Conn>();
    public Action<string> Log = Console.WriteLine;
    public int NextId = 1001;
    TcpListener listener;

    public GameServer() {
        AddAccountHandlers();
        AddSdkHandlers();
        AddMatchHandlers();
        AddBattleHandlers();
        AddLobbyHandlers();
    }

    // port 0 picks a free one; returns the port listened on
    public int Start(int port) {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop() {
        listener.Stop();
        lock (this) {
            foreach (Conn c in Conns.ToArray()) c.Close();
        }
    }

    void Accept() {
        try {
            while (true) {
                Conn c = new Conn(this, listener.AcceptTcpClient());
                lock (this) Conns.Add(c);
                Log("[" + c.Id + "] connected");
                new Thread(c.Run) { IsBackground = true }.Start();
            }
        } catch (Exception) { }
    }

    internal void Handle(Conn c, ByteArray b) {
        b.Readbyte();
        int id = b.ReadInt32();
        Log("[" + c.Id + "] <- " + id);
        lock (this) {
            Action<Conn, ByteArray> h;
            if (!Handlers.TryGetValue(id, out h)) Log("[" + c.Id + "] unhandled " + id);
            else if (c.Account == null && !Anonymous.Contains(id)) Log("[" + c.Id + "] not logged in: " + id);
            else {
                try { h(c, b); } catch (Exception e) { Log("[" + c.Id + "] error in " + id + ": " + e.Message); }
            }
        }
    }

    public Account ById(int id) {
        foreach (Account a in Accounts.Values) if (a.Id == id) return a;
        return null;
    }

    // sends to each connection logged in as the account
    public void Push(Account a, int id, Action<ByteArray> body) {
        lock (this) {
            foreach (Conn c in Conns.ToArray()) if (c.Account == a) c.Send(id, body);
        }
    }

    public void Broadcast(int id, Action<ByteArray> body) {
        lock (this) {
            foreach (Conn c in Conns.ToArray()) if (c.Account != null) c.Send(id, body);
        }
    }

    public static void WriteList<T>(ByteArray o, List<T> list, Action<T> write) {
        o.Writeshort((short)list.Count);
        foreach (T item in list) write(item);
    }

    public void Command(string line) {
        string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0) return;
        lock (this) {
            Action<string[]> cmd;
            if (Commands.TryGetValue(args[0], out cmd)) cmd(args);
            else Log("commands: " + string.Join(", ", Commands.Keys));
        }
    }

    public static void Main(string[] args) {
        GameServer server = new GameServer();
        int port = 0;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--start") server.StartKind = args[++i];
            else port = int.Parse(args[i]);
        }
        port = server.Start(port);
        Console.WriteLine("stand-in server on 127.0.0.1:" + port);
        string line;
        while ((line = Console.ReadLine()) != null) server.Command(line);
        Thread.Sleep(Timeout.Infinite);
    }
}

public class Conn {
    static int count;
    public readonly int Id = Interlocked.Increment(ref count);
    public Account Account;
    readonly GameServer server;
    readonly TcpClient client;
    readonly NetworkStream stream;

    public Conn(GameServer server, TcpClient client) {
        this.server = server;
        this.client = client;
        client.NoDelay = true;
        stream = client.GetStream();
    }

    public void Send(int id, Action<ByteArray> body) {
        ByteArray b = new ByteArray();
        b.WriteInt32(id);
        if (body != null) body(b);
        server.Log("[" + Id + "] -> " + id);
        try {
            lock (stream) stream.Write(b.Frame());
        } catch (Exception) { Close(); }
    }

    internal void Run() {
        byte[] head = new byte[4];
        try {
            while (true) {
                stream.ReadExactly(head);
                int len = BinaryPrimitives.ReadInt32BigEndian(head);
                if (len < 5 || len > 1 << 24) break;
                byte[] body = new byte[len];
                stream.ReadExactly(body);
                ByteArray b = new ByteArray();
                b.WriteBytes(body, 0, len);
                b.Position = 0;
                server.Handle(this, b);
            }
        } catch (Exception) { }
        Close();
    }

    public void Close() {
        client.Close();
        lock (server) {
            if (server.Conns.Remove(this)) server.Log("[" + Id + "] closed");
        }
    }
}
}
