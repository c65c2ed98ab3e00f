/*
 * Turns a Transform's local rotation between two Euler-angle orientations by spherical
 * interpolation, driven by BaseTween's curve progress. The short Begin overloads start from the
 * current local rotation and use the Line curve. Each overload reuses or adds the component and
 * calls Do.
 */
using UnityEngine;

public class TweenRotation : BaseTween
{
    public Quaternion FromRotator;
    public Quaternion ToRotator;

    private Transform mTran;

    public static void Begin(GameObject go, Vector3 to, float time)
    {
        Begin(go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.localRotation.eulerAngles, to, time, type, TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin(go, from, to, time, type, TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        var tween = go.GetComponent<TweenRotation>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenRotation>();
        }
        tween.Do(from, to, time, type, loopType, finishCallBack, ignoreTimeScale);
    }

    public static new void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        var tween = go.GetComponent<TweenRotation>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    public static void QuickPlayAllAnim(GameObject go)
    {
        // Finishes a running rotation at the target immediately and fires the finish callback;
        // this is skipped when the component is disabled.
        if (null == go)
        {
            return;
        }
        var tweenFra = go.GetComponent<TweenRotation>();
        if (tweenFra != null)
        {
            if (tweenFra.enabled)
            {
                tweenFra.JumpToEnd();
            }
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        // Angles become quaternions, so the turn follows the shortest arc between the two
        // orientations. A target of 360 degrees about one axis, starting from 0, is the same
        // orientation and produces no visible spin.
        FromRotator = Quaternion.Euler(from);
        ToRotator = Quaternion.Euler(to);
        TweenTime = time;
        mLoopType = loopType;
        FinishCallBack = finishCallBack;
        InitTweenType(type);

        mTran = transform;
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // Example: from (0,0,0) to (0,90,0) at progress 0.5 gives 45 degrees about Y.
        // Quaternion.Slerp clamps progress to [0,1], so curve values outside that range do not
        // overshoot.
        Quaternion OffPos = Quaternion.Slerp(FromRotator, ToRotator, progress);
        mTran.localRotation = OffPos;
    }
}
