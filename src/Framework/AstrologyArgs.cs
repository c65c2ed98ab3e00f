/*
 * Data holders for the search-slot UI: a serializable link from an astrologyState to its panel and
 * buttons, the message sent when a function is toggled, and the search and hero shown after a
 * search.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 搜寻槽某一状态对应的界面
/// </summary>
[Serializable]
public class stateTran
{
    public astrologyState state;
    public RectTransform tran;
    public Image[] btnImg;
    public Text[] btnText;
    public Button[] btn;
}

/// <summary>
/// 选中职能的消息
/// </summary>
public struct AstrologyToggle
{
    public int astrologyObjIndex;
    public int barIndex;
    public astrologyFuncInfo info;
}

/// <summary>
/// 搜寻结束后展示的英雄
/// </summary>
public struct searchSendHeroDes
{
    public searchArg search;
    public heroArg hero;
}
