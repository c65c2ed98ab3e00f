/*
 * Keeps a game clock as Unix seconds. The clock is resynced from a time URL whenever the app
 * regains focus, and it falls back to the device UTC clock if the request fails. Update adds one
 * second for each real second and rebuilds the cached local date fields from startTime plus that
 * count. The static GetInstance gives access to the single instance, and the formatting helpers
 * turn second counts into "HH:MM:SS" strings.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;

public class TimeMgr: MonoBehaviour
{
    /// <summary>
    /// Unix seconds: set by OnlineTime or UtcTimeGet and ticked by Update.
    /// </summary>
    private long UtcTime;

    private int Year;

    private int Month;

    private int Day;

    private int Hour;

    private int Minute;

    private int SecondNow;

    protected static TimeMgr M_Instance;

    /// <summary>
    /// Collects frame time and is reset to 0 once it reaches one second, so any fraction over 1 is
    /// not carried into the next second.
    /// </summary>
    private float Num = 0;

    /// <summary>
    /// The epoch in local time, so adding UtcTime seconds gives the local date and time.
    /// </summary>
    private DateTime startTime;

    private int RandomEventTime;
    private int AllLevelNum = 0;

    private long OffLineTime;

    public static TimeMgr GetInstance
    {
        get
        {
            // A TimeMgr must already be in the scene; the first one found is kept across scene
            // loads.
            if (M_Instance == null)
            {
                M_Instance = FindObjectOfType(typeof(TimeMgr)) as TimeMgr;
                DontDestroyOnLoad(M_Instance.gameObject);
            }
            return M_Instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Num += Time.deltaTime;        
    
        if (Num >= 1f)
        {
            UtcTime++;
            UpdateTimeMag();
            Num = 0;
        }
    }

    public void UpdateTimeMag()
    {
        // Until OnlineTime has set startTime, it is the default DateTime, so the fields count from
        // year 1.
        DateTime NextNow = startTime.AddSeconds(UtcTime);

        Year = NextNow.Year;
        Month = NextNow.Month;
        Day = NextNow.Day;
        Hour = NextNow.Hour;
        Minute = NextNow.Minute;
        SecondNow = NextNow.Second;
    }

    public String ThisTimeDay()
    {
        // No zero padding: 5 March gives "_3_5".
        return "_" + Getmonth() + "_" + GetDay();
    }

    public int Getyear()
    {
        return this.Year;
    }

    public int Getmonth()
    {
        return this.Month;
    }

    public int GetDay()
    {
        return this.Day;
    }

    public int GetHour()
    {
        return Hour;
    }

    public int getMinute()
    {
        return Minute;
    }

    public int getSecond()
    {
        return SecondNow;
    }

    public long UtcTimeGet
    {
        get
        {
            // Any value under ten digits, such as the initial 0, counts as unset and is replaced
            // with the device's UTC seconds.
            if (UtcTime.ToString().Length < 10)
            {
                UtcTime = Convert.ToInt64((DateTime.UtcNow -
                    new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
            }
            return UtcTime;
        }
    }

    //网络时间地址: 设置 CHAOSHEN_TIME_URL(正式服为 http://www.hko.gov.hk/cgi-bin/gts/time5a.pr),默认本机
    public static string TimeUrl
    {
        // An environment variable overrides the address, which otherwise defaults to the local
        // machine.
        get { return Environment.GetEnvironmentVariable("CHAOSHEN_TIME_URL") ?? "http://127.0.0.1:8095/cgi-bin/gts/time5a.pr"; }
    }

    IEnumerator OnlineTime()
    {
        bool IsHaveError = false;

        using (UnityWebRequest request = UnityWebRequest.Get(TimeUrl))
        {
            request.SendWebRequest();
            // Polls once per frame until the request finishes.
            while (!request.isDone)
            {
                yield return 1;
            }

            if (request.error != null)
            {
                IsHaveError = true;
                Debug.Log("获取网络时间失败，无法获得离线奖励!" + request.error);
                // Falls back to the device clock so the date fields are still filled.
                TimeSpan times = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
                UtcTime = Convert.ToInt64(times.TotalSeconds);
                startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                UpdateTimeMag();
            }

            if (request.isDone && !IsHaveError)
            {
                string content = request.downloadHandler.text;
                // Drops the first two characters; the rest must parse as an integer number of
                // milliseconds, which is divided by 1000 to give seconds.
                content = content.Substring(2);

                startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

                UtcTime = Convert.ToInt64(content) / 1000;

                DateTime nowDate = startTime.AddSeconds(UtcTime);

                Year = nowDate.Year;
                Month = nowDate.Month;
                Day = nowDate.Day;
                Hour = nowDate.Hour;
                Minute = nowDate.Minute;
                SecondNow = nowDate.Second;

                string s = "";
                long outTime = 0;
                if (!string.IsNullOrEmpty(s) && long.TryParse(s, out outTime))
                {
                    OffLineGet = UtcTime - long.Parse(s);
                }
            }
        }

    }

    public long OffLineGet
    {
        get
        {
            return OffLineTime;
        }
        set
        {
            OffLineTime = value;
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Each time focus returns, the clock is resynced, so time spent in the background is
            // not lost.
            StartCoroutine(OnlineTime());
        }
    }
    
    public bool secondToStr_(Int64 targetSceond, out string ValueOut)
    {
        // A target in the past returns false with "00:00:00"; a target equal to UtcTime returns
        // true with the same text.
        if (targetSceond < UtcTime)
        {
            ValueOut = "00:00:00";
            return false;
        }
        Int64 tempTime = targetSceond - UtcTime; ;
        // Hours are not capped: 3725 seconds left gives "01:02:05", and 90000 gives "25:00:00".
        string ret_Houres = (tempTime / 3600) >= 10 ? (tempTime / 3600) + "" : "0" + (tempTime / 3600);
        string ret_Minute = ((tempTime % 3600) / 60) >= 10 ? ((tempTime % 3600) / 60) + "" : "0" + ((tempTime % 3600) / 60);
        string ret_Second = (tempTime % 60) >= 10 ? (tempTime % 60) + "" : "0" + (tempTime % 60);
        ValueOut = ret_Houres + ":" + ret_Minute + ":" + ret_Second;
        return true;
    }

    public bool secondToStr(Int64 Sceond_, out string ValueOut)
    {
        // Zero or negative input returns false; 59 gives "00:00:59".
        if (Sceond_ <= 0)
        {
            ValueOut = "00:00:00";
            return false;
        }
        string ret_Houres = (Sceond_ / 3600) >= 10 ? (Sceond_ / 3600) + "" : "0" + (Sceond_ / 3600);
        string ret_Minute = ((Sceond_ % 3600) / 60) >= 10 ? ((Sceond_ % 3600) / 60) + "" : "0" + ((Sceond_ % 3600) / 60);
        string ret_Second = (Sceond_ % 60) >= 10 ? (Sceond_ % 60) + "" : "0" + (Sceond_ % 60);
        ValueOut = ret_Houres + ":" + ret_Minute + ":" + ret_Second;
        return true;
    }
}
