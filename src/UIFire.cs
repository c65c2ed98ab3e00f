/*
 * Runs a confirmation popup that dismisses a hero and refunds part of its cost. A heroArg given
 * through OnShow, or through the "FireHero" message subscribed in Awake, leads to init. Init
 * builds refund entries from the hero's reduce list, shows the first entry's icon and amount, and
 * binds the three buttons. Confirming calls Saver.fireHero, shows a tip, closes this form and the
 * hero details form, then raises FireCloseUI and ReInitHeroUI so other forms can refresh.
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Utils;

public class UIFire : BaseUIForm
{
    [SerializeField] Image resImg;
    [SerializeField] Text resCount;
    [SerializeField] headObj head;
    [SerializeField] Button cancelBtn , sureBtn , closeBtn;

    /// <summary>
    /// Refund entries, one per reduce entry of the hero, with counts stored as negative numbers.
    /// </summary>
    reduceArg[] sellCount;

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;

        GetObjectThis();
    }


    public override void Display()
    {
        base.Display();
    }

    void GetObjectThis()
    {
        // Subscribed once in Awake, so the "FireHero" broadcast reaches this form and calls init.
        Messenger.AddListener<heroArg>("FireHero", fireBtnCall);
    }

    public void OnShow(params object[] args)
    {
        // Each heroArg among the arguments runs init, and a later one rebinds over the earlier
        // one.
        foreach (var arg in args)
        {
            if(arg is heroArg)
            {
                init((heroArg)arg); 
            }
        }
    }

    async void init(heroArg arg)
    {
        var heroDes = Saver.getHeroDesData(arg);
        sellCount = new reduceArg[heroDes.reduce.Length];
        for(int i = 0; i < sellCount.Length; i++)
        {
            sellCount[i] = new reduceArg();
            sellCount[i].id = heroDes.reduce[i].id;
            sellCount[i].kind = heroDes.reduce[i].kind;
            // Refunds 75% of the cost, truncated and negated. Example: count 10 gives 7.5, which
            // becomes -7. Count 3 gives 2.25, which becomes -2.
            sellCount[i].count = -(int)(heroDes.reduce[i].count * 0.75f);
        }
        // Only the first refund entry is displayed. An empty reduce array makes sellCount[0] throw
        // here.
        var resIcon = await UIHelper.loadT<Sprite>(Game.Instance.CsvDataCached.GetCsvFileDatas<materialInfo>()[sellCount[0].id].pic);
        resImg.sprite = resIcon.Result;
        UIHelper.ReleaseInstance(resIcon);
        resCount.text = Mathf.Abs(sellCount[0].count).ToString();
        head.initHeroPic(heroDes.info, false, heroDes);

        cancelBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("UIFirePanel");
        });

        sureBtn.onClick.RemoveAllListeners();
        sureBtn.onClick.AddListener(()=> 
        {
            // The tip reads the hero name from name[0], the material from name[1] and the amount
            // from name[2], which is parsed as an int and shown as its absolute value.
            var name = Saver.fireHero(arg , sellCount);
            //sellCount[0].count 有可能变化造成误差
            Messenger.Broadcast<string>("TipMessAgeEnd", "解约了" + name[0] + "获得了" + name[1] + "*" + Mathf.Abs(int.Parse(name[2]))); 

            UIManager.GetInstance().CloseUIForms("UIFirePanel");
            UIManager.GetInstance().CloseUIForms("UIHeroDes");

            // These events are raised after both forms are closed. UIHero rebuilds its list on
            // ReInitHeroUI.
            SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.FireCloseUI);
            SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.ReInitHeroUI);
            //关闭
            //之后刷新物品和英雄更新
        });
        
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(()=> 
        { 
            UIManager.GetInstance().CloseUIForms("UIFirePanel");
        });
    }

    private void fireBtnCall(heroArg arg)
    {
        OnShow(arg);//包括赏赐
    }

}
