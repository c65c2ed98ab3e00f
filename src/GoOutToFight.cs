/*
 * Pre-battle lineup popup. Display loads the enemy side for the saved GameLevelNum, empties every
 * player slot and refreshes the hero scroll list. The one-key button and the ToJudgeBy message
 * both lead into panduanJIabn, which keeps the fetters whose members are all in the lineup and
 * shows them in heroFetter, or shows Nojiban when there are none. The DataMag singleton holds the
 * chosen lineup, passed through SetLIstIdArray, and the AttackNum total shown for the player.
 * Starting needs a positive AttackNum in every slot; the lineup is then stored in DataMag and the
 * Fight form opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement.AsyncOperations;
using DG.Tweening;

/// <summary>
/// 出战界面
/// </summary>
public class GoOutToFight : BaseUIForm
{
    /// <summary>
    /// 数据滑动界面
    /// </summary>
    ScrollContent Candidate;
    /// <summary>
    /// One slot component per enemy or player position, collected once in GetObjectThis in
    /// hierarchy order; index i means the same slot in every loop of this class.
    /// </summary>
    ReadyFightEnemyItem[] readyFightEnemyItems;
    ReadyFightPlayerItem[] readyFightPlayerItems;
    HeroFetter heroFetter;//羁绊

    Button StartGameBtn, ReturnBtn, AKeyToReplaceBtn;

    //出战阵容传进加载场景中
    List<heroDesArg> ItemHeroArgs;

    Text EnemyTeamname;//对方队名
    Text PlayerTeamName;//我方队名
    Text EnemyAttackNum;//对方阵容攻击力总和
    Text PlayerAttackNum;//我方阵容攻击力总和
    GameObject Nojiban;//我方无阵容介绍

    void Awake()
    {
        //初始化窗体类型
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;
        //获取控件
        GetObjectThis();
    }
   
    /// <summary>
    /// 获取控件
    /// </summary>
    private void GetObjectThis()
    {

        Candidate = base.gameObject.GetTheChildNodeComponetScripts<ScrollContent>("Candidate");
        GameObject btnObj = base.gameObject.GetTheChildNodeComponetScripts<RectTransform>("Button").gameObject;
        StartGameBtn= btnObj.GetTheChildNodeComponetScripts<RectTransform>("StartButton").GetComponentInChildren<Button>();
        ReturnBtn = btnObj.GetTheChildNodeComponetScripts<RectTransform>("BackButton").GetComponentInChildren<Button>();
        AKeyToReplaceBtn = btnObj.GetTheChildNodeComponetScripts<RectTransform>("ChangeButton").GetComponentInChildren<Button>();

        // The Enemy and Us halves each contain a child named AttackNum, so each lookup starts from
        // its own half instead of from the whole form.
        Transform enemyTs= base.gameObject.GetTheChildNodeComponetScripts<RectTransform>("Enemy");
        EnemyAttackNum = enemyTs.gameObject.GetTheChildNodeComponetScripts<Text>("AttackNum");
        readyFightEnemyItems = enemyTs.GetComponentsInChildren<ReadyFightEnemyItem>();

        Transform us = base.gameObject.GetTheChildNodeComponetScripts<RectTransform>("Us");
        PlayerAttackNum = us.gameObject.GetTheChildNodeComponetScripts<Text>("AttackNum");
        PlayerTeamName = us.gameObject.GetTheChildNodeComponetScripts<Text>("PlayerTeamName");
        readyFightPlayerItems = us.GetComponentsInChildren<ReadyFightPlayerItem>();

        heroFetter = base.gameObject.GetTheChildNodeComponetScripts<HeroFetter>("Camp");

        EnemyTeamname= enemyTs.gameObject.GetTheChildNodeComponetScripts<Text>("EnemyTeamname");
        Nojiban = base.gameObject.GetTheChildNodeComponetScripts<Text>("NoJIban").gameObject;
    }
    
    void Start()
    {
        StartGameBtn.onClick.AddListener(() =>
        {

            // A slot whose AttackNum is zero or below counts as empty; one such slot blocks the
            // start with a tip and leaves all state unchanged.
            bool isFull = false;
            //如果我方没满阵容
            for (int i = 0; i < readyFightPlayerItems.Length; i++)
            {
                if (readyFightPlayerItems[i].AttackNum <=0)
                {
                    isFull = true;
                    break;
                }
            }
            //如果没有出战满员
            if (isFull)
            {
                //提示窗口
                Messenger.Broadcast<string>("TipMessAgeEnd", "阵容未完成");
                return;
            }
            ItemHeroArgs =new List<heroDesArg> ();
            // The total is reset before summing, otherwise it would add onto the previous value;
            // slots of 120, 90 and 60 leave AttackNum at 270.
            BaseInstance<DataMag>.Instance.AttackNum = 0;
            //将自己的上场队员数据传入
            for (int i = 0; i < readyFightPlayerItems.Length; i++)
            {
                ItemHeroArgs.Add(readyFightPlayerItems[i].heroDesArgGet());
                //将自己的阵容攻击力总和赋值
                BaseInstance<DataMag>.Instance.AttackNum += readyFightPlayerItems[i].AttackNum;
            }
          
            // The lineup is stored in DataMag first; then this form and ChaoShenMain close and
            // Fight opens on uilayer_1.
            BaseInstance<DataMag>.Instance.SetheroDesArgs = ItemHeroArgs;
           
            UIManager.GetInstance().CloseUIForms("GoOutToFight");
            UIManager.GetInstance().CloseUIForms("ChaoShenMain");
            UIManager.GetInstance().ShowUIForms("Fight", "uilayer_1");
        });
        // On every ToJudgeBy broadcast the whole lineup is re-read and the fetter display rebuilt;
        // the listener is added in Start and this class never removes it.
        Messenger.AddListener("ToJudgeBy",ToJudgeByEvent);
        //返回区域
        ReturnBtn.onClick.AddListener(() =>
        {
            // Setting IsMainTo makes PromotePanelMag.Display skip its result tip and victory
            // animation; that Display then sets it back to false.
            BaseInstance<DataMag>.Instance.IsMainTo = true;

            UIManager.GetInstance().CloseUIForms("GoOutToFight");
            UIManager.GetInstance().ShowUIForms("PromotePanel_", "uilayer_1");
        });
        //一键替换
        AKeyToReplaceBtn.onClick.AddListener(() =>
        {
            List<heroDesArg> chosen = new List<heroDesArg>();
            // DataMag's chosen list is cleared first and handed the growing list after each
            // accepted hero, so each CanSetAKey call happens with the picks made so far in this
            // pass.
            BaseInstance<DataMag>.Instance.SetLIstIdArray(null);
            //取出队员数据
            List<heroArg> heroes = Saver.heroData;
            List<int> LisId = new List<int>(); ;
            for (int i = 0; i < heroes.Count; i++)
            {
                heroDesArg heroDesArgVr = Saver.getHeroDesData(heroes[i]);
                if (BaseInstance<DataMag>.Instance.CanSetAKey(heroDesArgVr))
                {
                    // LisId[i] keeps the Saver.heroData index of chosen[i], so the second loop can
                    // give slot i the raw heroArg; accepted heroes 3 and 7 go to slots 0 and 1.
                    LisId.Add(i);
                    chosen.Add(heroDesArgVr);
                    //存储判断羁绊条件
                    BaseInstance<DataMag>.Instance.SetLIstIdArray(chosen);
                }
            }

            for (int i = 0; i < chosen.Count; i++)
            {
                readyFightPlayerItems[i].Setdata(heroes[LisId[i]]); 
            }
            PlayerAttackNum.text=BaseInstance<DataMag>.Instance.AttackNum.ToString();

            panduanJIabn();
            TrainingInitialization();
        });
    }

    //显示调用
    public override void Display()
    {
        base.Display();
        // The form starts from an empty lineup: Nojiban shows, DataMag's chosen list is cleared
        // and the candidate list is refreshed before the enemy side loads.
        Nojiban.SetActive(true);
        BaseInstance<DataMag>.Instance.SetLIstIdArray(null);
        TrainingInitialization();

        int gameLevelNum = UserFileData.GetInstance().GetIntForKey("GameLevelNum", 0);
        EnemyAttackNum.text = BaseInstance<TheMainNumerical>.Instance.GetBroadcastContentConfg(gameLevelNum).AttackNum.ToString();
        //初始化挑战阵容对手数值
        for (int i = 0; i < readyFightEnemyItems.Length; i++)
        {
            readyFightEnemyItems[i].SetInitializeThe(gameLevelNum, i);
        }
        //清空自己的阵容
        for (int i = 0; i < readyFightPlayerItems.Length; i++)
        {
            // Each player slot is reset with chushihua and ClearData, so no hero from a previous
            // visit stays in the lineup.
            readyFightPlayerItems[i].chushihua();
            readyFightPlayerItems[i].ClearData();
        }

        heroFetter.gameObject.SetActive(false);
        BaseInstance<DataMag>.Instance.SetLIstIdArray(null);

        EnemyTeamname.text = BaseInstance<DataMag>.Instance.EnemyTeamname;
        PlayerTeamName.text = UserFileData.GetInstance().GetStringForKey("GamePlayerName");
    }

    /// <summary>
    /// Refreshes the hero scroll list: if its cell count already equals Saver.heroData.Count the
    /// cells are only updated; otherwise they are rebuilt as squares with the content's height as
    /// side and 8 units apart, so a 100-high content gives 100 by 100 cells.
    /// </summary>
    private void TrainingInitialization()
    {
        if (Candidate._dataCount == Saver.heroData.Count)
        {
            Candidate.UpdateItem();
        }
        else
        {
            Candidate.CellWidth = Candidate.MyScrollContent.rect.height;
            Candidate.CellHeight = Candidate.MyScrollContent.rect.height;
            Candidate.CellWidthSpace = 8;
            Candidate.InitContent(Saver.heroData.Count, 0);
        }
    }

    //线条有无
    private void panduanJIabn()
    {
        // Each slot's fetter list is scanned; a fetter's members are matched by id against every
        // slot, stopping at the first one that is absent, and the fetter is kept only when all are
        // found. A fetter whose fettersDes value is already listed is skipped, so two slots that
        // share one fetter give a single entry.
        List<ByInformation> byInformations = new List<ByInformation>();
        for (int i = 0; i < readyFightPlayerItems.Length; i++)
        {
            List<heroInfo[]> fetters = readyFightPlayerItems[i].GetFetters();
            if (fetters != null)
            {
                for (int j = 0; j < fetters.Count; j++)
                {
                    ByInformation byInformation = new ByInformation();
                    List<heroDesArg> heroDesArg = new List<heroDesArg>();
                    //查看该羁绊是否是组合羁绊
                    for (int g = 0; g < fetters[j].Length; g++)
                    {
                        bool inLineup = false;
                        for (int q = 0; q < readyFightPlayerItems.Length; q++)
                        {
                            if (readyFightPlayerItems[q].Id()== fetters[j][g].id)
                            {
                                heroDesArg.Add(readyFightPlayerItems[q].heroDesArgGet());
                                inLineup = true;
                                break;
                            }
                        }
                        if (!inLineup)
                        {
                            break;
                        }
                    }
                    //如果组合的英雄数量一样，就将组合信息加入
                    if (heroDesArg.Count == fetters[j].Length)
                    {
                        //判断有没有重复的羁绊描述
                        bool isNewFetter = true;
                        for (int a = 0; a < byInformations.Count; a++)
                        {
                            // fettersDes is indexed with the same j as GetFetters, so the two
                            // lists are expected to line up for each hero.
                            if (byInformations[a].Infoindex== readyFightPlayerItems[i].heroDesArgGet().fettersDes[j])
                            {
                                isNewFetter=false; 
                                break;
                            }
                        }
                        if (isNewFetter)
                        {
                            byInformation.heroArgs = heroDesArg;
                            //取出对于自己的羁绊
                            byInformation.Infoindex = readyFightPlayerItems[i].heroDesArgGet().fettersDes[j];
                            byInformations.Add(byInformation);
                        }
                      
                    }

                }
            }

        }
        //如果满足条件
        if (byInformations.Count > 0)
        {
            // With entries, heroFetter receives the list and shows while the no-fetter notice
            // hides; with none the panel is cleared and hidden and the notice shows.
            heroFetter.gameObject.SetActive(true);
            Nojiban.SetActive(false);
            heroFetter.setheroDesArg = byInformations;
        }
        else
        {
            heroFetter.ClearGam();
            heroFetter.gameObject.SetActive(false);
            Nojiban.SetActive(true);
        }

        TrainingInitialization();
    }

    /// <summary>
    /// Rebuilds DataMag's chosen list from every slot, shows the current total and recomputes the
    /// fetters.
    /// </summary>
    private void ToJudgeByEvent()
    {
        List<heroDesArg> heroDesArgs = new List<heroDesArg>();
        for (int i = 0; i < readyFightPlayerItems.Length; i++)
        {
            heroDesArgs.Add(readyFightPlayerItems[i].heroDesArgGet());
        }
        BaseInstance<DataMag>.Instance.SetLIstIdArray(heroDesArgs);
        PlayerAttackNum.text = BaseInstance<DataMag>.Instance.AttackNum.ToString();
        panduanJIabn();
    }

    private void AKeyToReplaceEvent()
    {

    }

}
