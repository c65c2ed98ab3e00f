/*
 * Drives the in-match HUD. It looks up its child widgets once, then reacts to Messenger broadcasts
 * from the match to show the clock, kills, gold, towers left, a win-rate bar, big-event banners,
 * live chat lines and the win or lose screen. Hero reports arrive one at a time and are collected
 * into two per-camp lists. Each report runs UpdateDate, which re-sums gold and kills, redraws the
 * odds bar and starts a tactic round when a side's gold passes the next CSV threshold. Display
 * creates the lists, so it must run before the first report, and it must be paired with Hiding.
 */
using DG.Tweening;
using GameFrameWork;
using Spine.Unity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class FightPanel : BaseUIForm
{
  private Text Blue_Score, Red_Score;
  private Text Blue_TowerNum, Red_Tower;
  private Text Blue_Economic, Red_Economic;
  private Text TimeText;

  private LiveMag LiveGam;
  private InformationMag InformationGam;
  private TacticsMag TacticsGam;

  private Button Btn_Live, Btn_Information, Btn_Strategy;
  private Button Btn_FastForward;

  private Text FastForwardText;

  private Button Btn_Skip;

  private GameObject WinGam, LoseGam;
  private Animator WinAnimator, LoseAnimator;

  private Button WinBtn, LoseBtn;

  /// <summary>
  /// Towers left on each side. Display sets both to 15, and each TowerDestroyed broadcast for a
  /// camp subtracts one, with no lower bound.
  /// </summary>
  private int BlueTowerNum;
  private int RedRowerNum;

  /// <summary>
  /// Set by the skip button and cleared by Display; Update reads it every frame.
  /// </summary>
  private bool GameEnd;

  /// <summary>
  /// True after the fast-forward button set the time multiplier to 10; false after it set 5 or
  /// after Display reset it.
  /// </summary>
  private bool isSpeedAdd;

  /// <summary>
  /// Created empty in Display and filled by HeroInformation broadcasts, one entry per distinct
  /// hero.
  /// </summary>
  private List<HeroInformation> PlayerHeroInformation;
  private List<HeroInformation> EnemyHeroInformation;
  private LiveMag liveMag;

  /// <summary>
  /// Recomputed from zero in every UpdateDate call rather than accumulated.
  /// </summary>
  private int playerKillNum, enemyKillNum;

  private int Playermoney, Enemymoney;

  private int playerTowerNum, enemyTowerNum;

  private void Awake()
  {
    // Registers as a pop-up form that can be backed out of; widgets are cached here so Display can
    // use them on every show.
    CurrentUIType.UIForms_Type = UIFormType.PopUp;
    CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
    CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
    CurrentUIType.UI_IsCanBack = true;
    GetObjectThis();
  }
  private Text CoinText;
  PlayerItemMag[] playerItemMag;

  Animator BigEvent;
  Text BigEventText;
  rougelikeBg rougelikeBgMag;

  string[] TacticalStandard;    //招式节点
  int indexOfSkillTimePlayer;   //我的招式次数
  int indexOfSkillTimeEnemy;    //敌人招式次数

  float EconomyGap;             //经济差值

  Image EconomyGapSlider;       //优劣势Slider
  Text EconomyGapTittle;        //当前优劣势
  Text EconomyGapConclusion;    //优劣势结论

  SkeletonGraphic skeletonGraphicOne;     //火焰特效1
  SkeletonGraphic skeletonGraphicTwo;     //火焰特效2

  /// <summary>
  /// Win-rate offset taken from the gold gap. It is recalculated only when both sides have five
  /// heroes reported; otherwise it keeps its previous value, starting at 0.
  /// </summary>
  private int ChangeValue;


  /// <summary>
  /// Finds every widget by child name and registers Messenger listeners that last for the object's
  /// lifetime; Hiding does not remove these.
  /// </summary>
  private void GetObjectThis()
  {
    WinGam = transform.Find("Win").gameObject;
    LoseGam = transform.Find("Lose").gameObject;
    WinAnimator = UnityHelper.GetTheChildNodeComponetScripts<Animator>(WinGam, "WinAnim");
    LoseAnimator = UnityHelper.GetTheChildNodeComponetScripts<Animator>(LoseGam, "LoseAnim");
    WinBtn = WinGam.GetComponent<Button>();
    LoseBtn = LoseGam.GetComponent<Button>();

    BigEvent = UnityHelper.GetTheChildNodeComponetScripts<Animator>(gameObject, "FeatureAn");  //大事件
    BigEventText = UnityHelper.GetTheChildNodeComponetScripts<Text>(BigEvent.gameObject, "Text");
    rougelikeBgMag = UnityHelper.GetTheChildNodeComponetScripts<rougelikeBg>(gameObject, "rougelikeBg");  //招式脚本

    //招式节点--开局运行一次
    Dictionary<int, otherInfo> otherInfos = Singleton<Game>.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
    // The first row whose linkStr is SkillTimes supplies the gold thresholds, separated by '_'.
    // First throws if either row is missing, and float.Parse throws on non-numeric text.
    TacticalStandard = otherInfos.First(other => other.Value.linkStr == "SkillTimes").Value.linkString.Split('_');
    EconomyGap = float.Parse(otherInfos.First(other => other.Value.linkStr == "EconomyGap").Value.linkString);

    // Both result screens return the same way: close the fight form and open the two main forms on
    // uilayer_1.
    WinBtn.onClick.AddListener(() =>
    {
      UIManager.GetInstance().CloseUIForms("Fight");
      UIManager.GetInstance().ShowUIForms("ChaoShenMain", "uilayer_1");
      UIManager.GetInstance().ShowUIForms("PromotePanel_", "uilayer_1");
    });
    LoseBtn.onClick.AddListener(() =>
    {
      UIManager.GetInstance().CloseUIForms("Fight");
      UIManager.GetInstance().ShowUIForms("ChaoShenMain", "uilayer_1");
      UIManager.GetInstance().ShowUIForms("PromotePanel_", "uilayer_1");
    });

    GameObject TopPanel;
    TopPanel = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "TopPanel").gameObject;
    GameObject Score;
    Score = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TopPanel, "Score").gameObject;
    Blue_Score = UnityHelper.GetTheChildNodeComponetScripts<Text>(Score, "Text1");
    Red_Score = UnityHelper.GetTheChildNodeComponetScripts<Text>(Score, "Text2");

    GameObject Yours;
    Yours = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TopPanel, "Yours").gameObject;
    Blue_TowerNum = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(Yours, "Tower").GetComponentInChildren<Text>();
    Blue_Economic = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(Yours, "Coin").GetComponentInChildren<Text>();

    GameObject Theirs;
    Theirs = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TopPanel, "Theirs").gameObject;
    Red_Tower = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(Theirs, "Tower").GetComponentInChildren<Text>();
    Red_Economic = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(Theirs, "Coin").GetComponentInChildren<Text>();

    TimeText = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TopPanel, "Times").GetComponentInChildren<Text>();

    GameObject MiddlePanel;
    MiddlePanel = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "MiddlePanel").gameObject;
    LiveGam = UnityHelper.GetTheChildNodeComponetScripts<LiveMag>(MiddlePanel, "Live");
    liveMag = LiveGam.GetComponent<LiveMag>();
    InformationGam = UnityHelper.GetTheChildNodeComponetScripts<InformationMag>(MiddlePanel, "Information");
    TacticsGam = UnityHelper.GetTheChildNodeComponetScripts<TacticsMag>(MiddlePanel, "Tactics");

    GameObject ButtonPanel;
    ButtonPanel = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Button").gameObject;
    Btn_Live = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button1").GetComponentInChildren<Button>();
    Btn_Information = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button2").GetComponentInChildren<Button>();
    Btn_Strategy = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button3").GetComponentInChildren<Button>();
    Btn_FastForward = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button4").GetComponentInChildren<Button>();
    FastForwardText = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button4").GetComponentInChildren<Text>();
    Btn_Skip = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(ButtonPanel, "Button5").GetComponentInChildren<Button>();


    CoinText = UnityHelper.GetTheChildNodeComponetScripts<Text>(WinGam.gameObject, "CoinNum");

    // Information tab rows in hierarchy order. UpdateHeroData treats the first five as player rows
    // and the rest as enemy rows.
    playerItemMag = InformationGam.transform.Find("Content").GetComponentsInChildren<PlayerItemMag>();

    _ = UnityHelper.GetTheChildNodeComponetScripts<Image>(ButtonPanel, "OddsBg").gameObject;   //优劣势面板
    EconomyGapSlider = UnityHelper.GetTheChildNodeComponetScripts<Image>(ButtonPanel, "SliderValue");        //优劣势slider
    EconomyGapTittle = UnityHelper.GetTheChildNodeComponetScripts<Text>(ButtonPanel, "Tittle");              //优劣势标题
    EconomyGapConclusion = UnityHelper.GetTheChildNodeComponetScripts<Text>(ButtonPanel, "Conclusion");      //优劣势结论
    skeletonGraphicOne = UnityHelper.GetTheChildNodeComponetScripts<SkeletonGraphic>(ButtonPanel, "An1");    //火焰特效
    skeletonGraphicTwo = UnityHelper.GetTheChildNodeComponetScripts<SkeletonGraphic>(ButtonPanel, "An2");

    //时间显示
    Messenger.AddListener<int>("GameTimeAI", (int num) =>
    {
      // The int payload is ignored; the clock text comes from BroadcastEvents.
      TimeText.text = BaseInstance<BroadcastEvents>.Instance.TimeStrGet();
    });

    //英雄数据收集
    Messenger.AddListener<HeroInformation>("HeroInformation", (HeroInformation heroInformation) =>
    {
      // Contains keeps a hero that reports again from being counted twice. Every report, new or
      // repeated, triggers a full recount.
      if (heroInformation.campThis == camp.Player)
      {
        if (!PlayerHeroInformation.Contains(heroInformation))
          PlayerHeroInformation.Add(heroInformation);
      }
      else if (!EnemyHeroInformation.Contains(heroInformation))
      {
        EnemyHeroInformation.Add(heroInformation);
      }
      UpdateDate();
    });

    Messenger.AddListener("ChangeOddsValue", ChangeValueSlider);
    Messenger.AddListener("CombatDataChange", UpdateHeroData);

    //战斗结果
    Messenger.AddListener<bool>("GameOverresults", (bool ISSuc) =>
    {
      // The level number is read before the increment, so the reward comes from the config of the
      // level just won. The reward is the text after the first '#'. It is shown as-is and passed,
      // negated, as the count to Saver.reduce for id 1, kind Mat.
      int levelNum = UserFileData.GetInstance().GetIntForKey("GameLevelNum", 0);
      if (ISSuc)
      {
        UserFileData.GetInstance().SetIntForKey("GameLevelNum", levelNum + 1);
        string reward = TheMainNumerical.Instance.GetBroadcastContentConfg(levelNum).Reward.Split('#')[1];
        CoinText.text = reward;
        reduceArg[] rewards = new reduceArg[1];
        rewards[0].id = 1;
        rewards[0].kind = "Mat";
        rewards[0].count = -int.Parse(reward);
        Saver.reduce(rewards, true);
        UserFileData.GetInstance().SetBoolForKey("ISVictor_", true);
        WinGam.SetActive(true);
        WinAnimator.Play("winAn");
        return;
      }
      UserFileData.GetInstance().SetBoolForKey("ISVictor_", false);
      LoseGam.SetActive(true);
      LoseAnimator.Play("loseAn");
    });

    //大事件
    Messenger.AddListener<string>("BigEvent", (string eventText) =>
    {
      BigEvent.gameObject.SetActive(true);
      BigEventText.text = eventText;
      BigEvent.Play("FeatureAn");
      // The banner hides itself two seconds after each show.
      DOTween.Sequence().InsertCallback(2f, () =>
      {
        BigEvent.gameObject.SetActive(false);
      });
    });

    //直播消息
    Messenger.AddListener<int, string>("BoBO", (int index, string str) =>
    {
      // Forwards each live message index and text to the Live panel.
      liveMag.Stedata(index, str);
    });
  }

  // Start is called before the first frame update
  void Start()
  {
    // Each tab button swaps the highlighted sprite and shows exactly one of the three panels. The
    // tactics tab also calls TacticsGam.onEnAbleThis each time it opens.
    Btn_Live.onClick.AddListener(() =>
    {
      GetSprite(@"Atlas/PublicSprites/选中标签.png", Btn_Live.image);
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Information.image);
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Strategy.image);
      LiveGam.gameObject.SetActive(true);
      InformationGam.gameObject.SetActive(false);
      TacticsGam.gameObject.SetActive(false);

    });
    Btn_Information.onClick.AddListener(() =>
    {
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Live.image);
      GetSprite(@"Atlas/PublicSprites/选中标签.png", Btn_Information.image);
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Strategy.image);
      LiveGam.gameObject.SetActive(false);
      InformationGam.gameObject.SetActive(true);
      TacticsGam.gameObject.SetActive(false);
    });
    Btn_Strategy.onClick.AddListener(() =>
    {
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Live.image);
      GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Information.image);
      GetSprite(@"Atlas/PublicSprites/选中标签.png", Btn_Strategy.image);
      LiveGam.gameObject.SetActive(false);
      InformationGam.gameObject.SetActive(false);
      TacticsGam.gameObject.SetActive(true);
      TacticsGam.onEnAbleThis();
    });
    // Toggles the time multiplier between 10 and 5, swaps the label and calls ToSpeedUp on the map
    // in both directions.
    Btn_FastForward.onClick.AddListener(() =>
    {
      if (!isSpeedAdd)
      {
        isSpeedAdd = true;
        BaseMonoInstance<GameTimeMag>.Instance.SetMultipleTime = 10;
        FastForwardText.text = "恢复";
        GameObject.Find("GameMap 3").GetComponent<GameMapInit>().ToSpeedUp();
      }
      else
      {
        isSpeedAdd = false;
        BaseMonoInstance<GameTimeMag>.Instance.SetMultipleTime = 5;
        FastForwardText.text = "加速";
        GameObject.Find("GameMap 3").GetComponent<GameMapInit>().ToSpeedUp();
      }
    });
    // Ends the match at once. Below level 5 the result is always a win. From level 5 on it is a
    // win only if DataMag's AttackNum has reached the AttackNum configured for the current level:
    // for example, config 30 and current 28 gives a loss.
    Btn_Skip.onClick.AddListener(() =>
    {
      GameEnd = true;
      BaseMonoInstance<GameTimeMag>.Instance.EndGame();

      //如果没打完5关
      if (UserFileData.GetInstance().GetIntForKey("GameLevelNum", 0) < 5)
        Messenger.Broadcast("GameOverresults", true);


      else  //打完5关
      {
        int AttackNum = TheMainNumerical.Instance.GetBroadcastContentConfg(UserFileData.GetInstance().GetIntForKey("GameLevelNum", 0)).AttackNum;

        if (DataMag.Instance.AttackNum >= AttackNum)
          Messenger.Broadcast("GameOverresults", true);
        else
          Messenger.Broadcast("GameOverresults", false);
      }

      //动画
      Messenger.Broadcast("GameOverAi");
    });
  }
  /// <summary>
  /// Resets all per-match state so the form can be shown again for a new fight: flags, tab
  /// selection, hero lists, the tower counts, top-bar text, tactic indices and the odds baseline.
  /// </summary>
  public override void Display()
  {
    base.Display();
    //卡牌技能量初始化
    BaseMonoInstance<AllBuildMag>.Instance.SkillsInit();


    //隐藏大事件
    BigEvent.gameObject.SetActive(false);
    //音效与BGM
    SoundManager.Instance.StopMusic(0);
    StartCoroutine(SoundManager.Instance.PlayMusic(1));

    //计时器结束判断
    GameEnd = false;
    //隐藏胜利界面
    WinGam.SetActive(false);
    LoseGam.SetActive(false);

    //默认选择直播
    GetSprite(@"Atlas/PublicSprites/选中标签.png", Btn_Live.image);
    GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Information.image);
    GetSprite(@"Atlas/PublicSprites/标签.png", Btn_Strategy.image);
    //加速
    isSpeedAdd = false;
    FastForwardText.text = "加速";

    PlayerHeroInformation = new List<HeroInformation>();
    EnemyHeroInformation = new List<HeroInformation>();

    //设置基地信息
    BlueTowerNum = 15;
    RedRowerNum = 15;
    Blue_Score.text = "0";
    Red_Score.text = "0";
    Blue_TowerNum.text = $"{BlueTowerNum}";
    Red_Tower.text = $"{RedRowerNum}";
    Blue_Economic.text = "1.5k";
    Red_Economic.text = "1.5k";
    TimeText.text = "00:00";
    LiveGam.gameObject.SetActive(true);
    TacticsGam.gameObject.SetActive(false);
    InformationGam.gameObject.SetActive(false);

    // Added here and removed in Hiding; showing twice without hiding in between would add
    // duplicate handlers.
    Messenger.AddListener<camp>("TowerDestroyed", BuilddataSet);
    Messenger.AddListener<string, string >("MoneryShow", SetMonery);
    Messenger.AddListener<string, string>("KillNumShow", KillNumShow);
    liveMag.Stedata(0, "兄弟们,开冲!");


    //rougelike事件生成
    //不在FightPanel控制具体的发火时间点
    indexOfSkillTimePlayer = 1;     //等于1，代表【下一招式时间点】，其实当前所用的时间节点在index - 1
    indexOfSkillTimeEnemy = 1;
    // Baseline win rate of 50; ChangeValueSlider adds the gold-gap offset on top of it.
    BaseMonoInstance<AllBuildMag>.Instance.OddsValue = 50;    //初始化值
    // The first tactic round uses the threshold at index 1, so TacticalStandard needs at least two
    // entries.
    rougelikeBgMag.InitGame(int.Parse(TacticalStandard[indexOfSkillTimePlayer]));

    GameObject.Find("GameMap 3").GetComponent<GameMapInit>().Init();

    //隐藏火焰特效
    skeletonGraphicOne.gameObject.SetActive(false);
    skeletonGraphicTwo.gameObject.SetActive(false);

  }
  public override void Hiding()
  {
    base.Hiding();
    SoundManager.Instance.StopMusic(1);
    Messenger.RemoveListener<camp>("TowerDestroyed", BuilddataSet);
    Messenger.RemoveListener<string, string>("MoneryShow", SetMonery);
    Messenger.RemoveListener<string, string>("KillNumShow", KillNumShow);
  }
  private void KillNumShow(string playerKill,string enemyKill)
  {
    Blue_Score.text = playerKill;
    Red_Score.text = enemyKill;
  }

  /// <summary>
  /// 更新我双方的金钱量
  /// </summary>
  private void SetMonery(string playerMonery, string enemyMonery)
  {
    Blue_Economic.text = playerMonery;
    Red_Economic.text = enemyMonery;
  }

  //销毁某方塔，减少塔的数量
  private void BuilddataSet(camp Thiscamp)
  {
    // Any camp other than Player counts as the red side.
    if (Thiscamp == camp.Player)
    {
      BlueTowerNum--;
      Blue_TowerNum.text = $"{BlueTowerNum}";

    }
    else
    {
      RedRowerNum--;
      Red_Tower.text = $"{RedRowerNum}";
    }
  }
  /// <summary>
  /// 更新双方K头数
  /// </summary>
  private void KillNm()
  {

  }

  /// <summary>
  /// Rebuilds the totals from both hero lists, then updates the odds, the tactic triggers and the
  /// top bar.
  /// </summary>
  private void UpdateDate()
  {
    playerKillNum =0;
    enemyKillNum =0;
    Playermoney = 0;
    Enemymoney = 0;
    for (int i = 0; i < PlayerHeroInformation.Count; i++)
    {
      Playermoney = Playermoney + PlayerHeroInformation[i].MoneyNum;
      playerKillNum = playerKillNum + PlayerHeroInformation[i].KillNum;

    }
    for (int i = 0; i < EnemyHeroInformation.Count; i++)
    {
      Enemymoney = Enemymoney + EnemyHeroInformation[i].MoneyNum;
      enemyKillNum = enemyKillNum + EnemyHeroInformation[i].KillNum;

    }

    //处理优劣势变更值
    if (PlayerHeroInformation.Count == 5 && EnemyHeroInformation.Count == 5)
    {
      // For example, 9000 against 6500 gold with EconomyGap 500 gives 2500 / 500 = 5. A gap of
      // -2300 gives -4.6, which Ceil rounds up to -4.
      int difference = Playermoney - Enemymoney;
      ChangeValue = 0;
      ChangeValue = (int)Mathf.Ceil(difference / EconomyGap);
    }
    //改变优劣势Slider
    ChangeValueSlider();
    
    //功能事件检测
    if (indexOfSkillTimePlayer < TacticalStandard.Length - 1 && Playermoney >= int.Parse(TacticalStandard[indexOfSkillTimePlayer]))
    {
      //生成事件
      indexOfSkillTimePlayer++;
      // The player check stops at Length - 1, so this read after the increment stays in range.
      // Each report advances at most one threshold, even if gold jumped past several.
      rougelikeBgMag.InitGame(int.Parse(TacticalStandard[indexOfSkillTimePlayer]));
    }

    // The enemy check runs up to the last entry and asks AllBuildMag for an enemy skill instead of
    // a new round. Once the index reaches Length, the check stays false.
    if (indexOfSkillTimeEnemy < TacticalStandard.Length && Enemymoney >= int.Parse(TacticalStandard[indexOfSkillTimeEnemy])) {
      indexOfSkillTimeEnemy++;
      BaseMonoInstance<AllBuildMag>.Instance.setEnemySkill();
    }

    //更新经济
    Blue_Economic.text = zhuanhuan(Playermoney);
    Red_Economic.text = zhuanhuan(Enemymoney);
    Blue_Score.text = $"{playerKillNum}";
    Red_Score.text = $"{enemyKillNum}";



  }
  /// <summary>
  /// Short gold label: below 1000 it shows the plain number, otherwise thousands with two decimals.
  /// For example, 999 gives "999" and 1500 gives "1.50K".
  /// </summary>
  private string zhuanhuan(int num)
  {
    if (num < 1000)
    {
      return $"{num}";
    }
    float e = (float)num / 1000;
    return $"{e.ToString("f2")}K";
  }

  //时间
  private void Update()
  {
    if (GameEnd)
    {
      TimeText.text = DataMag.Instance.SecondToMinute((int)BaseMonoInstance<GameTimeMag>.Instance.TimeGet);
    }
  }
  //选择Button图片
  public async Task<Sprite> GetSprite(string FillName, Image Img)
  {

    // Callers do not await this, so the image changes only once UIHelper.loadT completes.
    AsyncOperationHandle<Sprite> AsyncOperationHandle = await UIHelper.loadT<Sprite>(FillName);
    Img.sprite = AsyncOperationHandle.Result;
    return AsyncOperationHandle.Result;
  }

  /// <summary>
  /// Fills the Information rows: rows 0 to 4 take player heroes, and later rows take enemy heroes
  /// at i - 5. It needs five player heroes and enough enemy heroes for the remaining rows.
  /// </summary>
  private void UpdateHeroData()
  {
    for (int i = 0; i < playerItemMag.Length; i++)
    {
      if (i < 5)
      {
        playerItemMag[i].Init(PlayerHeroInformation[i]);
      }
      else
      {
        playerItemMag[i].Init(EnemyHeroInformation[i - 5]);
      }
    }

  }

  /// <summary>
  /// 优劣势变更值函数
  /// </summary>
  public void ChangeValueSlider()
  {
    // Win rate is the baseline plus the gold offset, clamped to 1..99. The bar fills from the
    // opposite side in 5% steps: for example, 57 rounds up to 60, so fillAmount becomes 0.4. Bands
    // change at 15, 30, 45, 60, 75 and 90. Only 75 to 89 shows the first flame, and only 90 and
    // above shows the second.
    float winRate = BaseMonoInstance<AllBuildMag>.Instance.OddsValue + ChangeValue;
    winRate = winRate < 1 ? 1 : winRate;
    winRate = winRate > 99 ? 99 : winRate;
    //伪装
    EconomyGapSlider.fillAmount = 1 - Mathf.Ceil(winRate / 5) * 5 / 100f;
    EconomyGapTittle.text = $"当前胜率{winRate}%";
    if (winRate < 15)
    {
      EconomyGapConclusion.text = "我方大逆风";
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(false);
    }
    else if (winRate < 30)
    {
      EconomyGapConclusion.text = "我方逆风";
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(false);
    }
    else if (winRate < 45)
    {
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(false);
      EconomyGapConclusion.text = "我方劣势";
    }
    else if (winRate < 60)
    {
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(false);
      EconomyGapConclusion.text = "我方均势";
    }
    else if (winRate < 75)
    {
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(false);
      EconomyGapConclusion.text = "我方优势";
    }
    else if (winRate < 90 )
    {
      skeletonGraphicOne.gameObject.SetActive(true);
      skeletonGraphicTwo.gameObject.SetActive(false);
      skeletonGraphicOne.AnimationState.SetAnimation(0, "fireAN1", true);
      // Update(0f) applies the newly set animation immediately rather than on the next frame.
      skeletonGraphicOne.Update(0f);
      EconomyGapConclusion.text = "我方顺风";

    }
    else {
      EconomyGapConclusion.text = "我方大顺风";
      skeletonGraphicOne.gameObject.SetActive(false);
      skeletonGraphicTwo.gameObject.SetActive(true);
      skeletonGraphicTwo.AnimationState.SetAnimation(0, "fireAN2", true);
      skeletonGraphicTwo.Update(0f);
    }
  }

}
