using System;
using System.Collections.Generic;
using System.Linq;

// A second player: a connection of the test's own to the server stand-in, with the project's NetSocket and protos.
public class SecondPlayer {
    public readonly NetSocket sock = new NetSocket((s, d) => { });
    readonly List<ProtoBase> got = new List<ProtoBase>();
    public readonly int Id;

    public SecondPlayer(int port, string name) {
        sock.connect("127.0.0.1", port);
        Send(new m__account__login__c2s { plat_id = "", uid = "", uname = name, ext = "" });
        Id = int.Parse(Wait<m__account__info__s2c>().role_id);
    }

    public void Send(ProtoBase p) { sock.send(p); }

    // the first such message after those taken, while the game runs
    public T Wait<T>(Func<T, bool> ok = null) where T : ProtoBase {
        for (int i = 0; i < 2000; i++) {
            for (ByteArray b; (b = sock.ReadFromQueue()) != null;) {
                ProtoBase p = Singleton<ProtoMap>.Instance.GetProto(b.ReadInt32());
                if (p != null) { p.read(b); got.Add(p); }
            }
            T t = got.OfType<T>().FirstOrDefault(x => ok == null || ok(x));
            if (t != null) { got.RemoveRange(0, got.IndexOf(t) + 1); return t; }
            Host.Frames(1);
        }
        throw new TimeoutException("no " + typeof(T).Name);
    }
}
