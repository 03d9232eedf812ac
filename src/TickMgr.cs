using System.Collections.Generic;

/// <summary>
/// Calls OnTick on every added tick once a frame, driven by GlobalTimer.update.
/// </summary>
public class TickMgr : Singleton<TickMgr> {
    private List<ITick> ticks = new List<ITick>();

    public void AddTick(ITick tick) {
        if (!ticks.Contains(tick)) {
            ticks.Add(tick);
        }
        // Removed before added, so the hook is never doubled and a new GlobalTimer gets it too.
        GlobalTimer timer = GlobalTimer.GetInstance();
        timer.update -= OnUpdate;
        timer.update += OnUpdate;
    }

    public void RemoveTick(ITick tick) {
        ticks.Remove(tick);
    }

    private void OnUpdate(float dt) {
        // A copy, since a tick may remove itself or others; removed ones are skipped.
        foreach (ITick tick in ticks.ToArray()) {
            if (ticks.Contains(tick)) {
                tick.OnTick(dt);
            }
        }
    }
}
