/*
 * Runs the match clock: while SetGameStart is true, Update advances TimeGet by frame time
 * multiplied by SetMultipleTime. StartGame sets that multiplier to 3, which also speeds up
 * SoldiersMag's spawn timer. Each assignment of true to SetGameStart, repeated or not, resets
 * SoldiersMag's spawn interval to 20.
 */
using UnityEngine;

public class GameTimeMag : BaseMonoInstance<GameTimeMag>
{
    private int MultipleTime = 1;
    bool IsGameStart=false;

    float InGameTime;
    protected override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartGame()
    { 
        SetMultipleTime = 3;
    }

    public void EndGame()
    {
        
    }

    public int SetMultipleTime{ get { return MultipleTime; }set { MultipleTime = value; } }
    public float TimeGet { get { return InGameTime; } set { InGameTime = value; } }

    public bool SetGameStart { get { return IsGameStart; } 
        set { 
            IsGameStart = value;
            if (value)
            {
                gameStartdataInstanc();
            }
        } }

    private void gameStartdataInstanc()
    {
        //设置小兵时间
        SoldiersMag.instance.TheTimeInterval = 20;


    }
   

    // Update is called once per frame
    void Update()
    {
        if (SetGameStart)
        {
            TimeGet += Time.deltaTime * MultipleTime;
        }
    }
}
