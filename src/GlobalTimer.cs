using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeds update and lateUpdate with the frame time in seconds, and runs repeating interval
/// timers on the engine clock.
/// </summary>
public class GlobalTimer : SingletonMonoBehaviour<GlobalTimer> {
    public delegate void UpdateCallBack(float dt);

    // Plain fields: callers assign them with = as well as +=.
    public UpdateCallBack update;
    public UpdateCallBack lateUpdate;

    private class Interval {
        public uint time;
        public long next;
        public Action callBack;
    }
    private Dictionary<int, Interval> timers = new Dictionary<int, Interval>();
    private int lastId;

    public long milliSecondNow() {
        return (long)(Time.realtimeSinceStartup * 1000);
    }

    /// <summary>
    /// Calls callBack every interval ms, at most once a frame, until ClearTimer(id).
    /// </summary>
    public int SetInterval(uint interval, Action callBack) {
        lastId++;
        timers[lastId] = new Interval { time = interval, next = milliSecondNow() + interval, callBack = callBack };
        return lastId;
    }

    public void ClearTimer(int id) {
        timers.Remove(id);
    }

    void Update() {
        if (update != null) {
            update(Time.deltaTime);
        }
        long now = milliSecondNow();
        // Keys are copied because a callback may set or clear timers.
        foreach (int id in new List<int>(timers.Keys)) {
            Interval t;
            if (timers.TryGetValue(id, out t) && now >= t.next) {
                t.next += t.time;
                if (t.next <= now) {
                    t.next = now + t.time;
                }
                t.callBack();
            }
        }
    }

    void LateUpdate() {
        if (lateUpdate != null) {
            lateUpdate(Time.deltaTime);
        }
    }
}
