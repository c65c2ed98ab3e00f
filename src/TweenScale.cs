/*
 * Scales a Transform's local scale linearly between two vectors using BaseTween's curve progress.
 * The Begin overloads reuse or add the component, default to the Line curve and a single play, and
 * the shortest form starts from the current scale.
 */
using UnityEngine;

public class TweenScale : BaseTween
{
    public Vector3 FromScale;
    public Vector3 ToScale;

    private Transform mTran;

    public static void Begin(GameObject go, Vector3 to, float time)
    {
        Begin(go, go.transform.localScale, to, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin(go, from, to, time, type, TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType = TweenLoopType.Once, TweenCallbackDelegate finishCallBack = null, bool ignoreTimeScale = false)
    {
        var tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.Do(from, to, time, type, loopType, finishCallBack, ignoreTimeScale);
    }

    public static new void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        var tween = go.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    public static void QuickPlayAllAnim(GameObject go)
    {
        // Jumps a running scale tween to ToScale and fires its finish callback; a disabled
        // component is left alone.
        if (null == go)
        {
            return;
        }
        var tweenFra = go.GetComponent<TweenScale>();
        if (tweenFra != null)
        {
            if (tweenFra.enabled)
            {
                tweenFra.JumpToEnd();
            }
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack,bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        FromScale = from;
        ToScale = to;
        TweenTime = time;
        mLoopType = loopType;
        FinishCallBack = finishCallBack;
        InitTweenType(type);

        mTran = transform;
        // Apply the start scale before the first timed step.
        mTran.localScale = FromScale;
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // The difference is recomputed on each call, so changing FromScale or ToScale in the
        // inspector mid-tween takes effect. Example: from (1,1,1) to (2,2,2) at progress 0.5 gives
        // (1.5,1.5,1.5).
        Vector3 OffPos = (ToScale - FromScale) * progress;
        mTran.localScale = FromScale + OffPos;
    }
}
