/*
 * Runs countdowns off the wall clock. Each timeObjArg arrives through the GameEventEnum.TimeThread
 * event, is stored by its oneIndex and drawn at once. After starTime, a loop redraws every stored
 * countdown about once a second; when Unix seconds reach an entry's timeValue, the entry is
 * removed and its sendEvent is raised with sendData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.UI;
using Utils;

/// <summary>计时类型</summary>
public enum timeType { normal }

/// <summary>
/// 倒计时参数: 每秒刷新进度条和文本,到时派发 sendEvent(sendData)
/// </summary>
public class timeObjArg
{
    public string oneIndex;
    public timeType timeType;
    public long timeValue;
    public Image progImg;
    /// <summary>
    /// Seconds that the fill spans: fill is 1 - left / sliderMaxNum, so 60 left of 300 gives 0.8.
    /// Zero or less leaves the image alone.
    /// </summary>
    public int sliderMaxNum;
    public Text text;
    public GameEventEnum sendEvent;
    public object sendData;
}

/// <summary>
/// 游戏时钟: 每秒走一次,驱动所有倒计时
/// </summary>
public class TimeThread
{
    private readonly Dictionary<string, timeObjArg> timers = new Dictionary<string, timeObjArg>();
    private bool running;

    /// <summary>是否已取得时间</summary>
    public bool hasNet { get; private set; }

    /// <summary>当前时间(秒)</summary>
    public long CrrTime { get { return Tools.GetNowTime(); } }

    public TimeThread()
    {
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent<timeObjArg>(GameEventEnum.TimeThread, addTime);
    }

    /// <summary>开始计时</summary>
    public async void starTime()
    {
        hasNet = true;
        // hasNet is set before this check, so a second call only sets it and returns, and just one
        // loop ticks.
        if (running) return;
        running = true;
        while (running)
        {
            tick();
            await Task.Delay(1000);
        }
    }

    /// <summary>登记倒计时,同一 oneIndex 覆盖旧的</summary>
    private void addTime(timeObjArg arg)
    {
        timers[arg.oneIndex] = arg;
        show(arg);
    }

    private void tick()
    {
        // Snapshot first: fired entries are removed inside this loop, and an event handler may
        // register a new timer.
        foreach (timeObjArg arg in timers.Values.ToList())
        {
            show(arg);
            if (CrrTime >= arg.timeValue)
            {
                // Removed before the event, so a handler can reuse the same oneIndex.
                timers.Remove(arg.oneIndex);
                SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(arg.sendEvent, arg.sendData);
            }
        }
    }

    private void show(timeObjArg arg)
    {
        long left = System.Math.Max(0, arg.timeValue - CrrTime);
        if (arg.progImg != null && arg.sliderMaxNum > 0) arg.progImg.fillAmount = 1 - (float)left / arg.sliderMaxNum;
        // With 3725 seconds left this gives 01:02:05; hours do not wrap, so 90000 gives 25:00:00.
        if (arg.text != null) arg.text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", left / 3600, left / 60 % 60, left % 60);
    }
}
