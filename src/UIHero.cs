/*
 * Runs a popup that lists the player's heroes in a scroll view, filtered by position through a set
 * of toggles. Display builds the unfiltered list, binds the back button, labels the toggles from
 * heroPosInfo and subscribes HeroToggle and ReInitHeroUI. Hiding clears the scroll objects and
 * unsubscribes. selectIndex holds the current filter, so ReInitHeroUI, which UIFire raises after a
 * dismissal, rebuilds the list with the same filter.
 */
using GameFrameWork;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Utils;

public class UIHero : BaseUIForm
{
    [SerializeField] ScrollRect scrollRect;
    [SerializeField] AssetReference scrollObj;
    [SerializeField] Vector2 scrollOff;
    ScrollLoopController scroll;
    [SerializeField] Button backBtn;
    /// <summary>
    /// Filter toggles, labelled in the order of the heroPosInfo table's keys.
    /// </summary>
    [SerializeField] heroToggle[] tog;

    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;

        GetObjectThis();
    }


    void GetObjectThis()
    {
    }

    public override void Display()
    {
        base.Display();
        initScroll(-1);
        btnInit();//这里的 heroBtn 控制

        initTog();
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent<int>(GameEventEnum.HeroToggle , SelectTogCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent(GameEventEnum.ReInitHeroUI, reInitCallBack);
    }

    public override void Hiding()
    {
        base.Hiding();
        scroll.clearObj();
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent<int>(GameEventEnum.HeroToggle, SelectTogCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent(GameEventEnum.ReInitHeroUI, reInitCallBack);
    }

    void reInitCallBack()
    {
        initScroll(selectIndex);
    }

    void SelectTogCallBack(int i)
    {
        initScroll(i);
    }

    async void initScroll(int roadId = -1)
    {
        // The filter is recorded before the await, so a ReInitHeroUI arriving mid-build still uses
        // it.
        selectIndex = roadId;
        var heroDic = Game.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();
        scroll = await Tools.setScrollAsync(scroll, scrollRect, scrollObj, scrollOff);//使用当前对象名管理

        List<cellDataArgs> list = new List<cellDataArgs>();
        cellDataArgs arg = null;
        foreach (var hero in Saver.heroData)
        {
            arg = new cellDataArgs();
            // A value of -1 keeps every hero. Otherwise a hero is kept only when its heroInfo pos
            // equals roadId, so roadId 2 keeps heroes with pos 2. heroDic throws if a saved hero
            // id is missing from the table.
            if (roadId == -1 || heroDic[hero.id].pos == roadId)
            {
                var cell = new bodyCellDataArg();
                cell.hero = hero;
                arg.data = cell;
                list.Add(arg);
            }
        }

        scroll.initScroll();
        scroll.initWithData(list);

    }

    void btnInit()
    {
        backBtn.onClick.RemoveAllListeners();
        backBtn.onClick.AddListener(()=> 
        {
            UIManager.GetInstance().CloseUIForms("mainScene_UIHero");
        });
    }

    void initTog()
    {
        var posDic = Game.Instance.CsvDataCached.GetCsvFileDatas<heroPosInfo>();

        // Toggles are filled in key order, so tog must have at least as many elements as the table
        // has rows.
        int i= 0;
        foreach(var key in posDic.Keys)
        {
            tog[i].init(posDic[key]);
            i++;
        }
    }

    /// <summary>
    /// A value of -1 means no position filter.
    /// </summary>
    int selectIndex = -1;
}
