// Stand-in server (not the real server): the client info (10008) the phone sends before its SDK login.
using System.Collections.Generic;

namespace StandInServer {

public partial class GameServer {
    // "key=value" of each client info entry received (keys: 1 device id, 2 type, 3 phone name)
    public readonly List<string> ClientInfo = new List<string>();

    void AddSdkHandlers() {
        Anonymous.Add(10008);
        Handlers[10008] = (c, b) => {
            short n = b.Readshort();
            for (int i = 0; i < n; i++) {
                p_client_info info = new p_client_info();
                info.read(b);
                ClientInfo.Add(info.key + "=" + info.value);
            }
            Log("[" + c.Id + "] client info " + string.Join(" ", ClientInfo.GetRange(ClientInfo.Count - n, n)));
        };
    }
}
}
