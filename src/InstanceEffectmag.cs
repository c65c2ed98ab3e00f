/*
 * Plays one non-looping Spine animation on a pooled effect object and, when the animation
 * completes, reparents the object to the pool Transform passed in. Attack effects first get a
 * small random offset and rotation. An object without a SkeletonAnimation or AnimationState
 * destroys itself at once, and disabling any effect object also destroys it.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class InstanceEffectmag : MonoBehaviour
{
    //播放特效动画
    Transform parentTrans;
    public void PlayAnim(Transform ParentTrans,bool IsAttack,string AnimaName)
    {
        SkeletonAnimation sAnim;
        if (IsAttack)
        {
            Vector3 ranVer3 = new Vector3(Random.Range(0, 0.2f), Random.Range(0, 0.2f));
            transform.localPosition = Vector3.zero+ranVer3;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 180)));
        }
        parentTrans = ParentTrans;
        sAnim = this.GetComponent<SkeletonAnimation>();
        if (sAnim == null || sAnim.AnimationState == null)
        {
           Destroy(transform.gameObject);
           
            return;
        }
        sAnim.timeScale = 1f;
        sAnim.loop = false;
        //重置动画
        sAnim.AnimationState.Update(0);
        sAnim.AnimationState.SetAnimation(0, AnimaName, false);
        sAnim.AnimationState.Complete += showPlayEndEvent;
       
    }
    protected  void showPlayEndEvent(TrackEntry track)
    {
        transform.parent = parentTrans;
    }

    private void OnDisable()
    {
        Destroy(transform.gameObject);
    }

}
