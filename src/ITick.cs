/// <summary>
/// Ticked by TickMgr once a frame; dt is in seconds.
/// </summary>
public interface ITick {
    void OnTick(float dt);
}
