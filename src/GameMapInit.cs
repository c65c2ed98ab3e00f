/*
 * Sets up a match and drives soldier waves. Init resets the game flags and initialises each
 * Player/Enemy child hero pair with strength coefficients. It then prepares AllBuildMag. Update
 * launches a pooled spawn coroutine each time game time advances by the current interval.
 * ToSpeedUp toggles the global speed-up flag and pushes it to every AllAttribute below this
 * object. The "GameOverAi" message stops further waves.
 */
using UnityEngine;
using GameFrameWork;

/// <summary>
/// 地图初始化
/// </summary>
public class GameMapInit : MonoBehaviour
{
    /// <summary>
    /// The first wave fires 30 time units after Init, and later intervals come from config index
    /// 27.
    /// </summary>
    private  float JIange = 30;
    private float dangqian1shijian;
    private float LastTime;
    void Start()
    {
        GameFrameWork.Messenger.AddListener("GameOverAi", GameOverAi);

    }
    /// <summary>
    ///停止生产士兵 
    /// </summary>
    void GameOverAi()
    {
        this.IsStart = false;
        GameTimer.Instance.UnRegister("SpawnSoldiers");

    }
    /// <summary>
    /// 是否开始
    /// </summary>
    bool IsStart;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        LastTime = 0;
        JIange = 30;
        IsStart = true;
        dangqian1shijian = 0;
        BaseInstance<ActionPlan>.Instance.ToSpeedUp = false;
        transform.GetChild(0).gameObject.SetActive(true);
        BaseInstance<ActionPlan>.Instance.IsGameOver = false;
        
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        GameObject Enemy = GameObject.FindGameObjectWithTag("Enemy");
        // Below saved level 5, player heroes get coefficient 4, and from level 5 on they get 2.
        // Enemies always get 1.
        int GameLevelNum = GameFrameWork.UserFileData.GetInstance().GetIntForKey("GameLevelNum");
        // Children are paired by index, so Enemy needs at least as many children as Player.
        for (int i = 0; i < Player.transform.childCount; i++)
        {
            if (GameLevelNum < 5)
            {
                Player.transform.GetChild(i).GetComponent<Player_Mag>().InitBehaviour(4);
                Enemy.transform.GetChild(i).GetComponent<Enemy_Mag>().InitBehaviour(1);

            }
            else
            {
                Player.transform.GetChild(i).GetComponent<Player_Mag>().InitBehaviour(2);
                Enemy.transform.GetChild(i).GetComponent<Enemy_Mag>().InitBehaviour(1);

            }


        }
        BaseMonoInstance<AllBuildMag>.Instance.InitializeThe();
        BaseMonoInstance<AllBuildMag>.Instance.setEnemySkill();

    }
    public void ToSpeedUp()
    {
        GameTimer.Instance.UnRegister("SpawnSoldiers");
        // This toggles the flag. A second call restores normal speed.
        if (BaseInstance<ActionPlan>.Instance.ToSpeedUp)
        {
            BaseInstance<ActionPlan>.Instance.ToSpeedUp = false;

        }
        else
        {
            BaseInstance<ActionPlan>.Instance.ToSpeedUp = true;

        }
        ToSpeedUpChild(transform);
    }

    private void ToSpeedUpChild(Transform goParent)
    {
        foreach (Transform child in goParent)
        {
            // The walk is depth-first, so descendants are switched before their parent.
            ToSpeedUpChild(child);
            AllAttribute allAttribute = child.GetComponent<AllAttribute>();
            if (allAttribute)
            {
                if (BaseInstance<ActionPlan>.Instance.ToSpeedUp)
                {
                    allAttribute.ToSpeedUp();
                }
                else
                {
                    allAttribute.SlowDown();
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (IsStart)
        {
            dangqian1shijian = BaseMonoInstance<AllBuildMag>.Instance.TimeNum;
            // For example, with LastTime 0 and JIange 30, a wave starts at TimeNum 30. LastTime
            // then becomes 30 and the next interval comes from config.
            if ((dangqian1shijian-LastTime) >= JIange)
            {
                JIange = BaseInstance<AiTableConfg>.Instance.DataByIndex(27); 
                LastTime = dangqian1shijian;
                BaseMonoInstance<GameObjectPool>.Instance.StartCoroutine(BaseMonoInstance<GameObjectPool>.Instance.GetWithPools());
            }
        }
    }
}
