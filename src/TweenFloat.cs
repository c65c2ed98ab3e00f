/*
 * Animates a plain float and reports each value to a caller-supplied delegate, which applies it.
 * Timing, curves and looping come from BaseTween.
 */
using UnityEngine;

public class TweenFloat : BaseTween
{
    
    public delegate void SetFloatCallBackDelegate(float value);
    public float FromFloat;
    public float ToFloat;

    SetFloatCallBackDelegate UpdateFloatCallBack;

    private float FloatDis;

    public static void Begin(GameObject go, float from, float to, float time, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack = null)
    {
        // Short form: Line curve, played once, on the fixed-step clock.
        Begin(go, from, to, time, TweenType.Line.ToString(), TweenLoopType.Once, updateFloatCallBack, finishCallBack);
    }

    public static void Begin(GameObject go, float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        var tween = go.GetComponent<TweenFloat>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenFloat>();
        }
        tween.Do(from, to, time, type, loopType, updateFloatCallBack, finishCallBack, ignoreTimeScale);
    }

    public static new void Stop(GameObject go)
    {
        var tween = go.GetComponent<TweenFloat>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    public void Do(float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        FromFloat = from;
        ToFloat = to;
        FloatDis = to - from;
        TweenTime = time;
        mLoopType = loopType;
        UpdateFloatCallBack = updateFloatCallBack;
        FinishCallBack = finishCallBack;
        InitTweenType(type);
        // Reports the start value immediately, before the first timed step.
        this.UpdateProgress(0f);
        this.Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // Example: from 10 to 20 at progress 0.5 gives 15. With no update delegate the value is
        // computed and dropped.
        float curFloat = FromFloat + FloatDis * progress;
        if(UpdateFloatCallBack != null)
        {
            UpdateFloatCallBack(curFloat);
        }
    }
    /// <summary>
    /// 修改动画时间
    /// </summary>
    public void SetTimeTween(float NUm){
		// Changes the duration without resetting elapsed time, so the ratio is recomputed. For
		// example, 1 s elapsed of 2 s is 50%, and after setting 4 s it becomes 25%. A duration
		// shorter than the elapsed time clamps on the next step and ends the cycle.
		TweenTime = NUm;
	}
}
