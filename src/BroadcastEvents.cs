/*
 * Builds timestamped broadcast lines from integer-keyed text templates. Each line is prefixed with
 * a coloured mm:ss clock taken from AllBuildMag.TimeNum. A '*' in a template marks where each
 * supplied name is inserted.
 */
using System.Collections.Generic;
using UnityEngine;
using GameFrameWork;                        //引入GameFrameWork命名空间
using System;

public class BroadcastEvents : BaseInstance<BroadcastEvents>
{
    protected override void InitInstance()
    {
        base.InitInstance();
    }
    private Dictionary<int, string> BroadcastEventsConfg = new Dictionary<int, string>();
    public string TimeStr()
    {
        return "<color=#ded896>" + TimeStrGet() + "</color>  ";
    }
    public string ValueGet(int keyDic)
    {
        // Throws KeyNotFoundException if keyDic has no template.
        return TimeStr() + BroadcastEventsConfg[keyDic];
    }
    public string ValueGet(int keyDic, string name)
    {
        // The template needs at least one '*', or StringChuLi[1] is out of range. For example,
        // "A*B" with name "X" gives "AXB".
        string[] StringChuLi = BroadcastEventsConfg[keyDic].Split('*');
        return TimeStr() + StringChuLi[0] + name + StringChuLi[1];

    }
    public string ValueGet(int keyDic, string name, string nameTwo)
    {
        // This overload needs at least two '*' separators, one per inserted name.
        string[] StringChuLi = BroadcastEventsConfg[keyDic].Split('*');
        return TimeStr() + StringChuLi[0] + name + StringChuLi[1] + nameTwo + StringChuLi[2];
    }
    public override void CleanUpData()
    {
    }

    public string TimeStrGet()
    {
        // Concatenating onto null acts as an empty string. For example, TimeNum 125.7 gives "02"
        // here and ":05" below, so the result is "02:05".
        string timeText = null;
        float tatolgameTime = BaseMonoInstance<AllBuildMag>.Instance.TimeNum;
        if ((tatolgameTime / 60) < 10)
        {
            timeText += "0" + (int)(tatolgameTime / 60);
        }
        else
        {
            timeText += (int)(tatolgameTime / 60);
        }

        if ((tatolgameTime % 60) < 10)
        {
            timeText += ":0" + (int)(tatolgameTime % 60);
        }
        else
        {
            timeText += ":" + (int)(tatolgameTime % 60);
        }
        return timeText;

    }
}
