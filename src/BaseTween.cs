/*
 * Drives a 0-to-1 animation for derived components. A subclass stores its start and end state,
 * sets TweenTime, mLoopType and FinishCallBack, calls InitTweenType to choose a shared easing
 * curve asset, and then calls Go. On each step, ProgressValue moves forward or backward and is
 * clamped to the duration. That ratio is mapped through the curve and handed to UpdateProgress,
 * where the subclass applies it. When either end is reached, the loop type decides what happens,
 * and finishing stops the component before the finish callback runs.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Base;
using UnityEngine;

public abstract class BaseTween : MonoBehaviour
{
    private TweenAnimationCuveData mTweenData;
    protected float TweenTime;
    protected TweenLoopType mLoopType;
    protected TweenCallbackDelegate FinishCallBack;
    private float FixedTime;
    protected bool IsRun;
    protected float ProgressValue;
    protected bool IsAdd = true;
    /// <summary>
    /// Selects the clock: when false, FixedUpdate advances by Time.fixedDeltaTime; when true,
    /// Update advances by Time.unscaledDeltaTime. Only one of the two methods does work while the
    /// tween runs.
    /// </summary>
    protected bool ignoreTimeScale;

    /// <summary>
    /// Curve assets cached by full asset name and shared by every tween instance, so each name is
    /// loaded from Resources at most once; a load that returns null is stored as well.
    /// </summary>
    static Dictionary<string, TweenAnimationCuveData> TweenAnimDataDic = new Dictionary<string, TweenAnimationCuveData>();

    protected abstract void UpdateProgress(float progress);

    protected void InitTweenType(string animationDataName)
    {
        string tweenAnimationName = "TweenAnimationData_" + animationDataName;
        // Skip the lookup when the requested curve is already the one assigned.
        if (this.mTweenData != null && this.mTweenData.name == tweenAnimationName)
        {
            return;
        }
        
        if (!TweenAnimDataDic.TryGetValue(tweenAnimationName, out this.mTweenData))
        {
            this.mTweenData = Resources.Load("TweenAnimationData/" + tweenAnimationName) as TweenAnimationCuveData;
            TweenAnimDataDic[tweenAnimationName] = this.mTweenData;
        }
    }

    public static bool IsPlaying(GameObject go)
    {
        // GetComponent returns only the first BaseTween-derived component, so with several tween
        // types on one object only that one is checked.
        var tween = go.GetComponent<BaseTween>();
        return tween != null && tween.IsRun;
    }

    /// <summary>
    /// Restarts from the beginning, going forward. Enabling the component is what lets Unity call
    /// FixedUpdate and Update again after Stop disabled it.
    /// </summary>
    protected void Go()
    {
        this.IsRun = true;
        this.IsAdd = true;
        base.enabled = true;
        this.ProgressValue = 0f;
    }

    protected void JumpToEnd()
    {
        // Applies the end state with progress 1 directly rather than through the curve, then
        // finishes the same way a completed Once tween does, including the finish callback.
        this.UpdateProgress(1f);
        this.CallBackFinish();
    }

    protected void Stop()
    {
        // Halts without running the finish callback; disabling the component also stops Unity's
        // update calls.
        this.IsRun = false;
        base.enabled = false;

        this.ProgressValue = 0f;
    }

    void FixedUpdate()
    {
        if (!IsRun || ignoreTimeScale)
        {
            return;
        }
        float deltaTime = Time.fixedDeltaTime;
        if (IsAdd)
        {
            ProgressValue += deltaTime;
        }
        else
        {
            ProgressValue -= deltaTime;
        }
        // Clamp to [0, TweenTime]. Example: TweenTime 2 with fixedDeltaTime 0.02 takes 100 steps,
        // and after 50 steps per is 0.5. With TweenTime 0 the clamp leaves 0, 0/0 is NaN and
        // becomes 0 below, and the end branch fires on the first step.
        ProgressValue = ProgressValue <= 0 ? 0 : ProgressValue;
        ProgressValue = ProgressValue > TweenTime ? TweenTime : ProgressValue;
        float per = ProgressValue / TweenTime;
        per = float.IsNaN(per) ? 0 : per;
        this.UpdateProgress(mTweenData.GetValueByProgress(per));
        // At the end, Once stops and then calls back. Loop rewinds to 0 and calls the callback
        // every cycle without stopping. PingPong reverses direction so that the following steps
        // count back down.
        if (ProgressValue >= TweenTime)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    this.ProgressValue = 0f;
                    this.CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    this.ProgressValue = 0f;
                    if (null != FinishCallBack)
                    {
                        FinishCallBack();
                    }
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
                default:
                    break;
            }
        }
        else if (ProgressValue <= 0)
        {
            // Start boundary, reached while counting down; PingPong turns forward again here.
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    this.ProgressValue = 0f;
                    this.CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    this.ProgressValue = 1f;
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
                default:
                    break;
            }
        }
    }

    void Update()
    {
        // Same stepping as FixedUpdate, but on the unscaled frame clock, so the tween keeps
        // running while Time.timeScale is 0.
        if (!IsRun || !ignoreTimeScale)
        {
            return;
        }
        float deltaTime = Time.unscaledDeltaTime;
        if (IsAdd)
        {
            ProgressValue += deltaTime;
        }
        else
        {
            ProgressValue -= deltaTime;
        }
        ProgressValue = ProgressValue <= 0 ? 0 : ProgressValue;
        ProgressValue = ProgressValue > TweenTime ? TweenTime : ProgressValue;
        float per = ProgressValue / TweenTime;
        per = float.IsNaN(per) ? 0 : per;
        this.UpdateProgress(mTweenData.GetValueByProgress(per));
        if (ProgressValue >= TweenTime)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    this.ProgressValue = 0f;
                    this.CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    this.ProgressValue = 0f;
                    if (null != FinishCallBack)
                    {
                        FinishCallBack();
                    }
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
                default:
                    break;
            }
        }
        else if (ProgressValue <= 0)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    this.ProgressValue = 0f;
                    this.CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    this.ProgressValue = 1f;
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 动画结束回调，先Stop再回调
    /// </summary>
    private void CallBackFinish()
    {
        // Stop runs first and the callback is cleared before it is invoked. A callback that starts
        // a new tween on this component therefore keeps its new FinishCallBack and its running
        // state.
        Stop();
        if (null != FinishCallBack)
        {
            var CallBack = FinishCallBack;
            FinishCallBack = null;
            CallBack();
        }
    }

    void OnDisable()
    {
        // Disabling the component or its GameObject resets progress but does not fire the finish
        // callback.
        Stop();
    }


}
