/*
 * Enums for tween curve and loop modes, a completion delegate, and a ScriptableObject that turns
 * progress into a value through its AnimationCurve.
 */
using UnityEngine;

/// <summary>缓动曲线类型,名字即曲线数据 TweenAnimationData_类型名</summary>
public enum TweenType
{
    Line,
    EasyIn,
    EasyInOut,
}

/// <summary>播放方式: 一次, 循环, 来回</summary>
public enum TweenLoopType
{
    Once,
    Loop,
    PingPong,
}

/// <summary>动画结束回调</summary>
public delegate void TweenCallbackDelegate();

namespace Base
{
    /// <summary>
    /// 缓动曲线数据(Resources/TweenAnimationData 下): 进度(0~1)对应的动画值
    /// </summary>
    public class TweenAnimationCuveData : ScriptableObject
    {
        public AnimationCurve curve;

        public float GetValueByProgress(float progress)
        {
            // Progress outside the curve's keys follows the curve's wrap modes.
            return curve.Evaluate(progress);
        }
    }
}
