/*
 * Runs delayed callbacks attached to a GameObject. SetTimer adds this component if needed,
 * converts the wait from milliseconds to seconds and queues a TimerItem at the front of the list.
 * Each frame, every item is ticked oldest first, and items whose invoke count reaches zero are
 * removed. Fired items are gathered and invoked only after the loop. PlayAllWaitTimer fires all
 * pending callbacks once, in creation order, and clears them; StopTimer discards them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = System.Object;

public class TimerBehaviour : MonoBehaviour
{
    public class TimerItem
    {
        float WaitTime;
        float TempTime;

        TimerDelegate CallBack;

        public int CreatIndex;
        public int InvokeCount;

        Object Args;

        /// <summary>
        /// Wait time is in seconds; TempTime counts down from it and reloads after each firing.
        /// </summary>
        public TimerItem(float time, TimerDelegate callBack, object args, int invokeCount, int itemIndex)
        {
            WaitTime = time;
            TempTime = time;
            CallBack = callBack;
            CreatIndex = itemIndex;
            InvokeCount = invokeCount;
            Args = args;
        }

        //返回 是否触发
        public void Tick(ref bool isInvoke, ref bool remove)
        {
            TempTime -= Time.deltaTime;
            if (TempTime <= 0)
            {
                TempTime = WaitTime;
                InvokeCount--;
                isInvoke = true;
                // invokeCount 3 fires three times. A count of 0 or less never reaches 0 after
                // decrementing, so that item keeps firing.
                remove = InvokeCount == 0;
            }
            else
            {
                remove = false;
            }
        }

        /// <summary>
        /// True when at most one invocation remains.
        /// </summary>
        public bool IsRemove()
        {
            return InvokeCount <= 1;
        }

        public void CallBackFun()
        {
            if (CallBack != null)
            {
                CallBack(Args);
            }
        }
    }

    /// <summary>
    /// Pending timers, newest at index 0.
    /// </summary>
    List<TimerItem> mTimberItemGroup = new List<TimerItem>();
    /// <summary>
    /// Scratch list of the items that fired this frame; it is cleared after their callbacks run.
    /// </summary>
    List<TimerItem> mActiveItemGroup = new List<TimerItem>();
    /// <summary>
    /// True only while PlayAllWaitTimer is flushing.
    /// </summary>
    bool IsIgoneTimeWait;
    /// <summary>
    /// Increases with each queued timer and gives its creation order.
    /// </summary>
    int TimeIndex;
    public delegate void TimerDelegate(object args);

    public static TimerBehaviour SetTimer(GameObject go, float wait, TimerBehaviour.TimerDelegate callBack, object args = null, int invokeCount = 1)
    {
        if (go == null) { return null; }
        TimerBehaviour timber = go.GetComponent<TimerBehaviour>();
        if (timber == null)
        {
            timber = go.AddComponent<TimerBehaviour>();
        }
        // Wait is given in milliseconds: 1500 becomes 1.5 s.
        timber.SetTime(wait / 1000, callBack, args, invokeCount);
        return timber;
    }

    public static void StopTimer(GameObject go)
    {
        TimerBehaviour timber = go.GetComponent<TimerBehaviour>();
        if (timber != null)
        {
            // Clears the pending timers but leaves the component attached.
            timber.OnDisable();
        }
    }

    public static void PlayAllWaitTimer(GameObject go)
    {
        TimerBehaviour timber = go.GetComponent<TimerBehaviour>();
        if (timber != null)
        {
            timber.IsIgoneTimeWait = true;
            //排序执行当前的Time回调、解锁 
            timber.mTimberItemGroup.Sort((left, right) => { return left.CreatIndex < right.CreatIndex ? -1 : left.CreatIndex > right.CreatIndex ? 1 : 0; });
            var TimberGroup = timber.mTimberItemGroup;
            for (int i = 0; i < TimberGroup.Count; i++)
            {
                TimberGroup[i].CallBackFun();
            }
            timber.mTimberItemGroup.Clear();
            timber.IsIgoneTimeWait = false;
        }
    }

    private void SetTime(float wait, TimerBehaviour.TimerDelegate callBack, object args, int invokeCount)
    {
        if (IsIgoneTimeWait)
        {
            // During a flush, new timers run at once instead of being added to the list that is
            // being iterated.
            callBack(args);
            return;
        }
        TimeIndex++;
        mTimberItemGroup.Insert(0, new TimerItem(wait, callBack, args, invokeCount, TimeIndex));
    }

    void OnDisable()
    {
        mTimberItemGroup.Clear();
    }

    void Update()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {

        if (mTimberItemGroup.Count > 0)
        {
            // Walking backward keeps RemoveAt from shifting items not yet visited; because new
            // items are at the front, the oldest is ticked first.
            for (int i = mTimberItemGroup.Count - 1; i >= 0; i--)
            {
                if (i < mTimberItemGroup.Count)
                {
                    var item = mTimberItemGroup[i];
                    bool isInvoke = false;
                    bool remove = false;
                    item.Tick(ref isInvoke, ref remove);
                    if (remove)
                    {
                        mTimberItemGroup.RemoveAt(i);
                    }
                    if (isInvoke)
                    {
                        mActiveItemGroup.Add(item);
                    }
                }
            }
            // Callbacks run after the tick loop, so a callback that queues or stops timers does
            // not change the list mid-loop.
            for (int i = 0; i < mActiveItemGroup.Count; i++)
            {
                mActiveItemGroup[i].CallBackFun();
            }
            mActiveItemGroup.Clear();
        }
    }

}
