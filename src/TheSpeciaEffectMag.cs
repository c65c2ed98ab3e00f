/*
 * Pools and plays visual effects by index: EffeckArray holds the prefabs, WaitingParent the idle
 * pool for each index, and UsingParent the default parent while an effect plays. Each call reuses
 * the first child of the pool or instantiates the prefab, positions it, and passes the pool
 * Transform to the effect's PlayAnim so it goes back there when done. Index 4 is the TextMeshPro
 * number shown by BloodNumShow and animated by BloodPrafebAnim; the others are Spine effects
 * played through InstanceEffectmag.
 */
using UnityEngine;
using GameFrameWork;
using BehaviorDesigner.Runtime.Tasks;
using TMPro;

public class TheSpeciaEffectMag : BaseMonoInstance<TheSpeciaEffectMag>
{
    //特效数组
    public GameObject[] EffeckArray;
    //使用父节点
    public Transform[] UsingParent;
    //物体池父节点
    public Transform[] WaitingParent;

    /// <summary>
    /// Clip names line up with EffeckArray by index and are used only by SetEffect; SetEffectUp
    /// takes its clip name from the caller.
    /// </summary>
    string[] aniStr = new string[] { "cutAN", "deadAN", "transfer", "smokeAN","" };
   public void BloodNumShow(Transform LoacalParent, string value)
   {
        GameObject go = null;
        if (WaitingParent[4].childCount > 0)
        {
            go = WaitingParent[4].GetChild(0).gameObject;
            go.transform.SetParent(LoacalParent);
        }
        else
        {
            go = Instantiate(EffeckArray[4], LoacalParent);
        }
        go.GetComponent<TextMeshPro>().text = value;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0.2f, 0);
        // After its 0.1-second move and scale tween, BloodPrafebAnim reparents the text into
        // WaitingParent[4], which returns it to the pool. Scale and position are reset above
        // because pooled copies keep the tweened values.
        go.GetComponent<BloodPrafebAnim>().PlayAnim(WaitingParent[4]);

    }
    /// <summary>
    /// 后摇
    /// </summary>
    /// <param name="num">效果编号</param>
    /// <param name="LoacalParent">所在父节点</param>
    public void SetEffect(int  num, Transform LoacalParent,bool IsAttack=false)
    {

        GameObject go = null;

        Transform parentTrans = UsingParent[num];
        bool IsforSpine = IsAttack;
        if (IsAttack)
        {
            // Attack effects play under the target itself, and other effects under
            // UsingParent[num]; both start at the target's world position.
            parentTrans = LoacalParent;
        }
        if (WaitingParent[num].childCount>0)
        {
            go = WaitingParent[num].GetChild(0).gameObject;
            go.transform.SetParent(parentTrans);
        }
        else
        {
            go = Instantiate(EffeckArray[num], parentTrans);
        }
        go.transform.position = LoacalParent.position;
        go.GetComponent<InstanceEffectmag>().PlayAnim(WaitingParent[num], IsforSpine, aniStr[num]);


    }

    public void SetEffectUp(int num, Transform LoacalParent, string name, bool IsAttack = false)
    {
        GameObject go = null;

        Transform parentTrans = UsingParent[num];
        bool IsforSpine = IsAttack;
        if (WaitingParent[num].childCount > 0)
        {
            go = WaitingParent[num].GetChild(0).gameObject;
            go.transform.SetParent(LoacalParent);
        }
        else
        {
            go = Instantiate(EffeckArray[num], LoacalParent);
        }

        // Unlike SetEffect, the effect always goes under the given parent and is centred on it,
        // and UsingParent[num] is not applied.
        go.transform.localPosition = Vector3.zero;

        go.GetComponent<InstanceEffectmag>().PlayAnim(WaitingParent[num], IsforSpine, name);
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
