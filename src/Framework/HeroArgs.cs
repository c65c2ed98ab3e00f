/*
 * A serializable rise-description entry and the animation loop mode enum.
 */
using System;

/// <summary>升阶界面的说明(能否升阶各一条)</summary>
[Serializable]
public class RiseDes
{
    public bool canRise;
    public string des;
}

/// <summary>动画循环方式</summary>
public enum animalLoopType { once, loop }
