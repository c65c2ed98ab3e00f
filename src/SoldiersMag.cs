/*
 * Spawns minion waves for both sides while the match clock runs, reusing despawned minions from a
 * pool per side. Update accumulates game time scaled by GameTimeMag's multiplier; each
 * TheTimeInterval it opens a wave, and within a wave it spawns a group every PawnLineSpacingTime
 * until three groups are out. Each group gives both camps one minion per profession value 1 to 3.
 * A minion is taken from the pool Transform or instantiated from a prefab, configured through
 * behaviour-tree variables, and placed at the F1 or F8 building. OnDisable returns every live
 * minion to its pool, and HaseCanAttackSoldier publishes per-lane lists of minions as global
 * behaviour-tree variables.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
using GameFrameWork;

public class SoldiersMag : BaseMonoInstance<SoldiersMag>
{
    //喽啰兵生成的父节点
    private Transform RedParent;
    private Transform BlueParent;

    //物体池
    private Transform PlayerObjectPool;
    private Transform EnemyObjectPool;

    //存储时间
    private float TimeNum=0;
    //生成个数
    private int NumberOfGenerated;

    private int indexOfSoldeier;
    /// <summary>
    /// Instantiated for red when the red pool is empty; BlueBehaviorTreeSoldier plays the same role
    /// for blue.
    /// </summary>
    public BehaviorTree BehaviorTreeSoldier;
    public BehaviorTree BlueBehaviorTreeSoldier;

    //存储父节点
    private Transform ParentTran;
    //存储实例化出的树棵
    private BehaviorTree behaviorTreeInstance;
    //赋值的容器
    private SharedTransformList sharedTransformList;
    //小兵出生间隔时间
    public int TheTimeInterval = 20;
    /// <summary>
    /// Game-time gap between groups inside a wave; with a multiplier of 3 it passes in about 0.67
    /// real seconds.
    /// </summary>
    private int PawnLineSpacingTime = 2;

    void Start()
    {
        // Update, GetWithPools and OnDisable all use the four child Transforms found here.
        sharedTransformList = new SharedTransformList();
        sharedTransformList.Value = new List<Transform>();
        BlueParent=UnityHelper.GetTheChildNodeComponetScripts<Transform>(gameObject, "PlayerSoldiers");
        RedParent = UnityHelper.GetTheChildNodeComponetScripts<Transform>(gameObject, "EnemySoldiers");

        PlayerObjectPool = UnityHelper.GetTheChildNodeComponetScripts<Transform>(gameObject, "PlayerObjectPool");
        EnemyObjectPool = UnityHelper.GetTheChildNodeComponetScripts<Transform>(gameObject, "EnemyObjectPool");
    }
    public Transform GetparentOfPool
    {
        get { return PlayerObjectPool; }
        set { PlayerObjectPool = value; }
    }
    public Transform GetEnemyparentOfPool
    {
        get { return EnemyObjectPool; }
        set { EnemyObjectPool = value; }
    }
    // Update is called once per frame
    void Update()
    {
        if (GameTimeMag.Instance.SetGameStart)
        {
            // With the defaults of 20 and 2: TimeNum reaches 2, a group spawns and TimeNum resets,
            // and this repeats until NumberOfGenerated is 3. TimeNum then climbs to 20, the
            // counter resets, and the next wave's first group comes 2 units later, 22 units after
            // the last one.
            TimeNum += Time.deltaTime*GameTimeMag.Instance.SetMultipleTime;
            if (TimeNum>= TheTimeInterval)
            {
                NumberOfGenerated = 0;
                TimeNum =0;
            }
            if (TimeNum >= PawnLineSpacingTime&& NumberOfGenerated <= 2)
            {
                TimeNum =0;
                NumberOfGenerated++;
                GetWithPools();
            }
        }
        else
        {
            // Pinning the counter at 3 while stopped means that, after a start, the first group
            // waits a full interval plus one spacing: 22 game-time units with the defaults.
            NumberOfGenerated = 3;
            indexOfSoldeier = 0;
        }
    }
    private void GetWithPools()
    {
        //实例化
         
        for (int i = 1; i < 4; i++)
        {
           // Reuses the pool's first child. SetParent moves it out of the pool, so the next
           // iteration takes the following one.
           if (PlayerObjectPool.childCount>0)
           {
                behaviorTreeInstance = PlayerObjectPool.GetChild(0).GetComponent<BehaviorTree>();
                behaviorTreeInstance.transform.SetParent(BlueParent);
                //设置蓝方
                behaviorTreeInstance.SetVariableValue("ThisCamp",Camp.Blue);
                //判断是哪个兵
                behaviorTreeInstance.SetVariableValue("ThisProfessional", (Professional)i);
                //设置血量
                behaviorTreeInstance.SetVariableValue("BloodNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(18));
                //设置花费
                behaviorTreeInstance.SetVariableValue("ThePrice", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(20));
                //设置攻击的间隔时间
                behaviorTreeInstance.SetVariableValue("AttackInterval", 1f);
                //设置移动速度
                behaviorTreeInstance.SetVariableValue("MoveSpeed", 1f);
                //设置攻击力
                behaviorTreeInstance.SetVariableValue("AttackNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(19));
                //设置集合用于存储碰撞到的敌方单位
                behaviorTreeInstance.SetVariableValue("collidedGameObject", new List<Transform>());
                // Names follow the side letter, the profession value and the group count, such as
                // B_2_0 for the first group since the start. HaseCanAttackSoldier finds minions by
                // this prefix.
                behaviorTreeInstance.transform.name = "B_" + i+"_"+ indexOfSoldeier;
            }
           else
            {
                // This instantiation path sets the same variables as the pooled path, so a change
                // to one block has to be mirrored in the other.
                behaviorTreeInstance = Instantiate(BlueBehaviorTreeSoldier, BlueParent);
                behaviorTreeInstance.SetVariableValue("ThisCamp", Camp.Blue);
                behaviorTreeInstance.SetVariableValue("ThisProfessional", (Professional)i);
                behaviorTreeInstance.SetVariableValue("BloodNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(18));
                behaviorTreeInstance.SetVariableValue("ThePrice", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(20));
                behaviorTreeInstance.SetVariableValue("AttackInterval", 1f);
                behaviorTreeInstance.SetVariableValue("MoveSpeed", 1f);
                behaviorTreeInstance.SetVariableValue("AttackNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(19));
                behaviorTreeInstance.SetVariableValue("collidedGameObject", new List<Transform>());
                behaviorTreeInstance.transform.name = "B_" + i + "_" + indexOfSoldeier;
            }
            //设置位置
            behaviorTreeInstance.transform.position = AllBuildDataMag.Instance.GetTransByName("F1").position;
            //设置实例的物体可用
            behaviorTreeInstance.gameObject.SetActive(true);
            //激活树（要把树激活，要不然是无法激活行为树）
            behaviorTreeInstance.EnableBehavior();

           if (EnemyObjectPool.childCount>0)
            {
                behaviorTreeInstance = EnemyObjectPool.GetChild(0).GetComponent<BehaviorTree>();
                behaviorTreeInstance.transform.SetParent(RedParent);
                //设置红方
                behaviorTreeInstance.SetVariableValue("ThisCamp", Camp.Red);
                //判断是哪个兵
                behaviorTreeInstance.SetVariableValue("ThisProfessional", (Professional)i);
                //设置血量
                behaviorTreeInstance.SetVariableValue("BloodNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(18));
                //设置花费
                behaviorTreeInstance.SetVariableValue("ThePrice", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(20));
                //设置攻击的间隔时间
                behaviorTreeInstance.SetVariableValue("AttackInterval", 1f);
                //设置移动速度
                behaviorTreeInstance.SetVariableValue("MoveSpeed", 1f);
                //设置攻击力
                behaviorTreeInstance.SetVariableValue("AttackNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(19));
                //设置集合用于存储碰撞到的敌方单位
                behaviorTreeInstance.SetVariableValue("collidedGameObject", new List<Transform>());
                behaviorTreeInstance.transform.name = "R_" + i + "_" + indexOfSoldeier;
            }
           else
            {
                behaviorTreeInstance = Instantiate(BehaviorTreeSoldier, RedParent);
                behaviorTreeInstance.SetVariableValue("ThisCamp", Camp.Red);
                behaviorTreeInstance.SetVariableValue("ThisProfessional", (Professional)i);
                behaviorTreeInstance.SetVariableValue("BloodNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(18));
                behaviorTreeInstance.SetVariableValue("ThePrice", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(20));
                behaviorTreeInstance.SetVariableValue("AttackInterval", 1f);
                behaviorTreeInstance.SetVariableValue("MoveSpeed", 1f);
                behaviorTreeInstance.SetVariableValue("AttackNum", (float)BaseInstance<AiTableConfg>.Instance.DataByIndex(19));
                behaviorTreeInstance.SetVariableValue("collidedGameObject", new List<Transform>());
                behaviorTreeInstance.transform.name = "R_" + i + "_" + indexOfSoldeier;
            }
            // Red minions start at the F8 building and blue ones at F1.
            behaviorTreeInstance.transform.position = AllBuildDataMag.Instance.GetTransByName("F8").position;
            behaviorTreeInstance.gameObject.SetActive(true);
            // Every variable is assigned before EnableBehavior, so the tree starts with this
            // spawn's camp, lane and stats rather than values left over from the pool.
            behaviorTreeInstance.EnableBehavior();
        }
        // Incremented once per group rather than per minion, so all six minions of a group share
        // the same suffix.
        indexOfSoldeier++;
    }
    /// <summary>
    /// 对应阵营父节点寻找小兵类型
    /// </summary>
    public void HaseCanAttackSoldier(Camp camp,Professional professional)
    {
        // The prefix is the side letter plus the profession's integer value, which matches the
        // names GetWithPools gives, such as B_2.
        string strOfParent = "";
        if (camp== Camp.Blue)
        {
            ParentTran = BlueParent;
            strOfParent=strOfParent+ "B_" + (int)professional;
        }
        else
        {
            ParentTran = RedParent;
            strOfParent = strOfParent+"R_" + (int)professional;
        }
        // A fresh list on each call, so lists published earlier keep their own contents.
        sharedTransformList = new SharedTransformList();
        sharedTransformList.Value = new List<Transform>();
        for (int i = 0; i < ParentTran.childCount; i++)
        {
            // Collects only minions whose OutOfTheTowerAtTheFront flag is true, and every child of
            // the parent needs a BehaviorTree exposing that bool.
            if(ParentTran.GetChild(i).name.Contains(strOfParent)&& (bool)ParentTran.GetChild(i).GetComponent<BehaviorTree>().GetVariable("OutOfTheTowerAtTheFront").GetValue())
            {
                sharedTransformList.Value.Add( ParentTran.GetChild(i));
            }
        }
      
        // Only OnTheRoad, UnderTheRoad and TheMiddle publish to global variables; for AWild and
        // Auxiliary the list is built and then discarded.
        switch (professional)
        {
            case Professional.OnTheRoad:
                if (camp == Camp.Blue)
                {
                    GlobalVariables.Instance.SetVariable("B_On_LineOut", sharedTransformList);
                }
                else
                {
                    GlobalVariables.Instance.SetVariable("R_On_LineOut", sharedTransformList);
                }
                break;
            case Professional.UnderTheRoad:
                if(camp == Camp.Blue)
                {
                    GlobalVariables.Instance.SetVariable("B_Down_LineOut", sharedTransformList);
                }
                else
                {
                    GlobalVariables.Instance.SetVariable("R_Down_LineOut", sharedTransformList);
                }
                break;
            case Professional.TheMiddle:
                if (camp == Camp.Blue)
                {
                    GlobalVariables.Instance.SetVariable("B_Mid_LineOut", sharedTransformList);
                }
                else
                {
                    GlobalVariables.Instance.SetVariable("R_Mid_LineOut", sharedTransformList);
                }
                break;
            case Professional.AWild:

                break;
            case Professional.Auxiliary:

                break;
        }
    }

    private void OnDisable()
    {
       //回收物体
        TimeNum = 0;
        // Each SetParent takes child 0 away from the parent, so the loop ends once every minion is
        // back in the pool. GetWithPools reconfigures and renames them on reuse.
        while (BlueParent.childCount > 0)
        {
            BlueParent.GetChild(0).SetParent(PlayerObjectPool);
        }
        while (RedParent.childCount > 0)
        {
            RedParent.GetChild(0).SetParent(EnemyObjectPool);
        }
        
      
    }
}
