/*
 * Runs named timers from a GameTimer object that is created on first access and kept across scene
 * loads. Each frame, Update adds the frame time in milliseconds to every TimerItem, using unscaled
 * time for names registered as unscaled, and then calls the item's Handler. A timer with a
 * positive RepeatCount is removed once its CurrCount reaches that count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>计时回调: 参数, 第几次, 实际间隔(毫秒)</summary>
public delegate void TimeCallBack(object param, int currCount, float interval);

/// <summary>
/// 计时器管理: 按名字登记 TimerItem,每帧累计毫秒数并回调;repeatCount 为 0 时无限重复
/// </summary>
public class GameTimer : MonoBehaviour
{
    private static GameTimer instance;
    private readonly Dictionary<string, TimerItem> timers = new Dictionary<string, TimerItem>();
    private readonly HashSet<string> unscaledTimers = new HashSet<string>();

    public static GameTimer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(nameof(GameTimer)).AddComponent<GameTimer>();
                // DontDestroyOnLoad keeps the timers running across scene loads.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>登记计时器(同名则替换);unscaled 为真时不受时间缩放影响</summary>
    public void Register(string name, float interval, int repeatCount, TimeCallBack callback, bool unscaled = false, object param = null)
    {
        // Registering an existing name replaces the old timer, and its unscaled flag is reset from
        // this call.
        timers[name] = new TimerItem(name, interval, repeatCount, param, callback);
        if (unscaled) unscaledTimers.Add(name); else unscaledTimers.Remove(name);
    }

    /// <summary>注销计时器</summary>
    public void UnRegister(string name)
    {
        timers.Remove(name);
    }

    void Update()
    {
        // Iterates a copy; the check below skips items a callback removed or replaced earlier in
        // the same frame.
        foreach (TimerItem item in timers.Values.ToList())
        {
            if (!timers.TryGetValue(item.Name, out TimerItem current) || current != item) continue;
            // Elapsed time is in milliseconds, e.g. a 0.016 s frame adds 16.
            item.TimeElapse += (unscaledTimers.Contains(item.Name) ? Time.unscaledDeltaTime : Time.deltaTime) * 1000;
            item.Handler();
            // The identity check keeps a timer that was re-registered inside its own callback from
            // being removed.
            if (item.RepeatCount > 0 && item.CurrCount >= item.RepeatCount && timers.TryGetValue(item.Name, out current) && current == item)
                timers.Remove(item.Name);
        }
    }
}
