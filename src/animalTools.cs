/*
 * Plays a Spine animation on a UI SkeletonGraphic and reacts to its events. showPlay stores the
 * requested clip, loop flag and payload in fields, hooks the event and completion handlers, and
 * restarts track 0 only when the clip or loop flag differs from the last one started. On
 * completion, a non-looping clip hides the object and the handlers are unhooked. Some clip names
 * then chain more work: "1" broadcasts and loops "2", and "animation" closes a panel and
 * broadcasts the stored hero argument. getBonePoint turns a bone's local position into scaled UI
 * units.
 */
using UnityEngine.EventSystems;
using Spine.Unity;
using UnityEngine;
using GameFrameWork;

public class  animalTools : UIBehaviour
{
    public SkeletonGraphic animal;

    public animalLoopType loop;
    string nowPlayName;
    string currPlayName;
    bool nowLoop;
    bool currLoop;
    object data;

    /// <summary>
    /// 显示动画
    /// </summary>
    public virtual void showPlay(string playName, bool isLoop = false, object data=null, float timeScale=1)
    {
        animal.gameObject.SetActive(true);
        animal.timeScale = timeScale;
        nowPlayName = playName;
        nowLoop = isLoop;
        this.data = data;
        //动态初始化
        if (animal.Skeleton == null)
        {
            animal.Initialize(true);
        }

        // startingAnimation acts as the record of the last clip started, since showPlay overwrites
        // it below and the completion handler clears it.
        currPlayName = animal.startingAnimation;
        currLoop     = animal.startingLoop;

        //#补充:待机不播放完成事件
        if (playName != "daiji")
        {
            // Removing before adding keeps a single subscription per handler across repeated
            // calls.
            animal.AnimationState.Event -= showPlayingEvent;
            animal.AnimationState.Complete -= showPlayEndEvent;
            animal.AnimationState.Event += showPlayingEvent;
            animal.AnimationState.Complete += showPlayEndEvent;
        }

        // A repeat request, such as showPlay("2", true) twice, returns here and leaves the running
        // loop untouched, though the handlers were already rebound above.
        if (currPlayName == playName && isLoop == currLoop)
            return;

        this.gameObject.SetActive(true);

        // Resetting the pose and clearing tracks stops leftover bone transforms from the previous
        // clip from carrying over, and Update(0) applies the first frame at once.
        animal.Skeleton.SetToSetupPose();
        animal.AnimationState.ClearTracks();
        animal.AnimationState.SetAnimation(0, playName, isLoop);
        animal.Update(0);

        animal.startingAnimation = playName;
        animal.startingLoop = isLoop;
    }

    protected virtual void showPlayingEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == "chuxian")
        {
            Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<object>(GameEventEnum.AstrologyShowBody,data);
        }
    }

    protected virtual void showPlayEndEvent(Spine.TrackEntry track)
    {
        if (!nowLoop)
        {
            // Clearing this lets the next showPlay of the same clip get past the early return.
            animal.startingAnimation=null;
            this.gameObject.SetActive(false);
        }
        //播放完成事件:解绑
        animal.AnimationState.Event -= showPlayingEvent;
        animal.AnimationState.Complete -= showPlayEndEvent;

        // Only clip "1" chains into a looping "2", which in turn rebinds the handlers.
        if (nowPlayName == "1")
        {
            //发射
            Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<object>(GameEventEnum.AstrologyShowEndAnimal,data);
            showPlay("2", true);
            return;
        }
        if (nowPlayName == "animation")
        {
            //播放完成后关闭界面
            UIManager.GetInstance().CloseUIForms("UIRisePanel");
            Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.ReInitHeroUI);
            // The cast throws InvalidCastException unless the payload given with "animation" is a
            // heroArg.
            heroArg arg = (heroArg)data;
            Messenger.Broadcast<heroArg>("ShowUIHeroDesDandu",arg);
            return;
        }
      
    }

    public Vector3 getBonePoint(string boneName)
    {
        Vector3 bonePoint=Vector3.zero;
        if (animal.Skeleton.FindBone(boneName) != null)
        {
            // Vector2 times Vector2 is component-wise, so a bone at (0.5, 0.2) with scale (2, 2)
            // gives (100, 40, 0). A missing bone yields zero.
            bonePoint = animal.Skeleton.FindBone(boneName).GetLocalPosition() * (Vector2)animal.transform.localScale * 100;
        }
        return bonePoint;
    }
}
