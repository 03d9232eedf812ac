
/// <summary>
/// Callback signatures: one takes a ProtoBase message, the other a status string.
/// </summary>
public delegate void NetMsgCallback(ProtoBase protocolData);
public delegate void NetStatusCallback(string status);
