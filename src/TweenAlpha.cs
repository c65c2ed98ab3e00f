/*
 * Fades a GameObject's opacity through a CanvasGroup, adding one when absent, by mapping
 * BaseTween's curve progress onto a linear blend between two alpha values. The static Begin
 * overloads reuse or add the TweenAlpha component and forward to Do. The short forms start from
 * alpha 1, use the Line curve and play once.
 */
using UnityEngine;

public class TweenAlpha : BaseTween
{
    public float FromAlphaValue;
    public float ToAlphaValue;

    private CanvasGroup _mWidght;

    private float _moffset;

    public static void Begin(GameObject go, float toA, float time)
    {
        Begin(go, 1, toA, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, float toA, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, 1, toA, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, string type)
    {
        Begin(go, fromA, toA, time, type, TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, TweenType type, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, fromA, toA, time, type.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        var tween = go.GetComponent<TweenAlpha>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenAlpha>();
        }
        tween.Do(fromA, toA, time, type, loopType, finishCallBack, ignoreTimeScale);
    }

    public static new void Stop(GameObject go)
    {
        // Finds this object's TweenAlpha and halts it without running the finish callback; a null
        // object is ignored.
        if (null == go)
        {
            return;
        }
        var tween = go.GetComponent<TweenAlpha>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    public void Do(float fromA, float toA, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        FromAlphaValue = fromA;
        ToAlphaValue = toA;
        // The offset is stored once, so each update needs only one multiply and one add.
        _moffset = ToAlphaValue - FromAlphaValue;
        TweenTime = time;
        mLoopType = loopType;
        FinishCallBack = finishCallBack;
        InitTweenType(type);
        _mWidght = gameObject.GetComponent<CanvasGroup>();
        if (_mWidght == null)
        {
            _mWidght = gameObject.AddComponent<CanvasGroup>();
        }
        // Set the start alpha now, so the object does not show its old opacity until the first
        // update.
        _mWidght.alpha = fromA;
        this.Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // Example: from 1 to 0 at progress 0.25 gives 1 + (-1 × 0.25) = 0.75.
        float UpdataOffset = _moffset * progress;
        _mWidght.alpha = FromAlphaValue + UpdataOffset;
    }
}
