/*
 * Static helpers for the game's data strings and timing. Tools makes increasing ids, parses
 * separator-joined numbers into int or float arrays, and reads the current Unix time in seconds.
 * GameTools builds on transArr to turn "key_weight|key_weight" text into a dictionary, picks a
 * random key by those weights, splits "kind_id_count" cost lists, and swaps placeholders in text.
 * Bad numbers or too few parts in any string make these parsers throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// 通用工具
/// </summary>
public static partial class Tools
{
    /// <summary>
    /// Last id handed out; it is shared by every call, so ids keep increasing for the life of the
    /// process.
    /// </summary>
    private static long lastId;

    /// <summary>生成唯一id(时间戳加序号)</summary>
    public static long GenerateIntID()
    {
        long id = DateTime.UtcNow.Ticks;
        // If the clock has not moved on, or has gone back, the last id plus one is used instead.
        // For example, with lastId 500 and Ticks 500, the result is 501.
        lastId = id > lastId ? id : lastId + 1;
        return lastId;
    }

    /// <summary>"1_2_3" → int[];空串 → 空数组</summary>
    public static int[] transArr(string s, char sep)
    {
        // A trailing separator leaves an empty piece, so "1_2_" throws a FormatException from
        // int.Parse.
        return string.IsNullOrEmpty(s) ? new int[0] : s.Split(sep).Select(int.Parse).ToArray();
    }

    /// <summary>"1.2_1_0.8" → float[]</summary>
    public static float[] transArrF(string s, char sep)
    {
        // Invariant culture keeps "1.2" read with a dot whatever the system locale is.
        return string.IsNullOrEmpty(s) ? new float[0] : s.Split(sep).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>当前时间戳(秒)</summary>
    public static long GetNowTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>材料类型 → materialInfo.kindId</summary>
    public static string convertToString(materKind kind)
    {
        return kind.ToString();
    }
}

/// <summary>
/// 游戏工具
/// </summary>
public static partial class GameTools
{
    /// <summary>按权重随机取键(值为权重);没有可取的键时返回 -1</summary>
    public static int getWishKey(Dictionary<int, int> weights)
    {
        // Only positive weights count: {1:3, 2:0, 3:7} gives a total of 10.
        int total = weights.Values.Where(w => w > 0).Sum();
        if (total <= 0) return -1;
        // The max is exclusive, so roll is 0 to 9. With 5: key 1 fails (5 >= 3, roll becomes 2),
        // key 2 is skipped, and key 3 wins (2 < 7).
        int roll = UnityEngine.Random.Range(0, total);
        foreach (KeyValuePair<int, int> pair in weights)
        {
            if (pair.Value <= 0) continue;
            if (roll < pair.Value) return pair.Key;
            roll -= pair.Value;
        }
        return -1;
    }

    /// <summary>"键_权重|键_权重" → 字典</summary>
    public static Dictionary<int, int> splitFunc2(string s)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (string.IsNullOrEmpty(s)) return dic;
        foreach (string item in s.Split('|'))
        {
            int[] pair = Tools.transArr(item, '_');
            // An item with fewer than two numbers throws; a repeated key keeps its last weight.
            dic[pair[0]] = pair[1];
        }
        return dic;
    }

    /// <summary>"类型_id_数量|..." → 消耗列表</summary>
    public static reduceArg[] splitReduce(string s)
    {
        if (string.IsNullOrEmpty(s)) return new reduceArg[0];
        return s.Split('|').Select(item =>
        {
            string[] p = item.Split('_');
            // kind stays a string; an item with fewer than three parts throws.
            return new reduceArg { kind = p[0], id = int.Parse(p[1]), count = int.Parse(p[2]) };
        }).ToArray();
    }

    /// <summary>把文本中的占位符替换为数值</summary>
    public static string replaceDialog(string text, string placeholder, string value)
    {
        return text.Replace(placeholder, value);
    }
}
