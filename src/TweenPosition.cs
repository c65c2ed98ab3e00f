/*
 * Moves a Transform in a straight line between two points, in local or world space, with
 * BaseTween's curve progress scaling the offset from the start point. The Begin overloads differ
 * in their defaults. The shortest uses the EasyIn curve and the current local position. The forms
 * taking isLocalPos use EasyInOut or a named curve and start from the matching current position.
 * The callback-only form uses Line in local space. Each reuses or adds the component and calls Do.
 */
using UnityEngine;

public class TweenPosition : BaseTween
{
    public Vector3 FromPosition;
    public Vector3 ToPosition;

    private Transform mTran;

    private Vector3 Dir;
    private bool isLocal = true;

    public static void Begin(GameObject go, Vector3 to, float time)
    {
        Begin(go, go.transform.localPosition, to, time, TweenType.EasyIn);
    }

    public static void Begin(GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack, bool isLocalPos)
    {
        Begin(go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, TweenType.EasyInOut.ToString(), TweenLoopType.Once, finishCallBack, isLocalPos);
    }

    public static void Begin(GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack, bool isLocalPos)
    {
        Begin(go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, type, TweenLoopType.Once, finishCallBack, isLocalPos);
    }

    public static void Begin(GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.localPosition, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, TweenType type)
    {
        Begin(go, from, to, time, type.ToString(), TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true, bool ignoreTimeScale = false)
    {
        var tween = go.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPosition>();
        }
        tween.Do(from, to, time, type, loopType, finishCallBack, isLocalPos, ignoreTimeScale);
    }

    public static new void Stop(GameObject go)
    {
        if(null == go)
        {
            return;
        }
        var tween = go.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    public static void QuickPlayAllAnim(GameObject go)
    {
        // Completes a running tween at once: the position jumps to the target and the finish
        // callback runs. A disabled component, as Stop leaves it, is skipped.
        if (null == go)
        {
            return;
        }
        var tweenFra = go.GetComponent<TweenPosition>();
        if (tweenFra != null)
        {
            if (tweenFra.enabled)
            {
                tweenFra.JumpToEnd();
            }
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        this.isLocal = isLocalPos;
        FromPosition = from;
        ToPosition = to;
        // Dir is the full displacement. Example: from (0,0,0) to (10,0,0) at progress 0.3 places
        // the object at (3,0,0).
        Dir = ToPosition - FromPosition;
        TweenTime = time;
        mLoopType = loopType;
        FinishCallBack = finishCallBack;
        InitTweenType(type);

        mTran = transform;
        // Snap to the start point before the first timed step.
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // isLocal decides whether FromPosition and the target are applied as parent-relative or
        // world coordinates, so the start point has to be taken in the same space.
        if (isLocal)
        {
            Vector3 OffPos = Dir * progress;
            mTran.localPosition = FromPosition + OffPos;
        }
        else
        {
            Vector3 OffPos = Dir * progress;
            mTran.position = FromPosition + OffPos;
        }
    }
}
