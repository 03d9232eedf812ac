/// <summary>
/// Match modes: siglemode and teamvsmode are the server's match flags 1 and 2; prcmode is also the
/// local player's id in practice.
/// </summary>
public enum ModeType {
    siglemode = 1,
    teamvsmode = 2,
    prcmode = 3
}
