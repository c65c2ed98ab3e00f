/*
 * Shows a popup that lists one cell per row of the astrologyInfo table and plays a hero reveal
 * sequence driven by game events. Display hides the reveal widgets, calls Saver.calCacheFuncId,
 * builds the list and subscribes four events. Hiding unsubscribes them and calls
 * Saver.clearCacheFuncId, so the two calls stay paired across each show and hide. The reveal runs
 * in order: AstrologyShowAnimal starts the animation behind a mask that ignores clicks,
 * AstrologyShowBody shows the hero body and a random line, and AstrologyShowEndAnimal arms the
 * mask so a click opens the hero details form.
 */
using GameFrameWork;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.Module.DataBind;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Module.DataBind;
using DG.Tweening;
using Utils;
public class UIAstrology : BaseUIForm
{
    [SerializeField] animalTools animaObj;
    [SerializeField] Button maskBtn;
    [SerializeField] Image img;
    [SerializeField] Animator animator;
    [SerializeField] Text animatorText;
    /// <summary>
    /// Id of the recruitLineInfo line shown last, kept so the next reveal picks a different line.
    /// </summary>
    int lastTextId;
    [SerializeField] ScrollRect scrollRect;
    [SerializeField] AssetReference scrollObj;
    [SerializeField] Vector2 scrollOff;
    /// <summary>
    /// Created by Tools.setScrollAsync on the first build and passed back in on each later rebuild.
    /// </summary>
    ScrollLoopController scroll;
    /// <summary>
    /// Its rect width sizes both the scroll setup and each cell.
    /// </summary>
    [SerializeField] RectTransform dontRemove;
    [SerializeField] Button backBtn;


    private void Awake()
    {
        // Configures this form as an impenetrable popup that the back action can close.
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
        animaObj.gameObject.SetActive(false);
        maskBtn.gameObject.SetActive(false);
        img.gameObject.SetActive(false);
        // Drops any handler left from an earlier reveal, so a stale click cannot reopen hero
        // details.
        maskBtn.onClick.RemoveAllListeners();

        Saver.calCacheFuncId();

        initScroll();
        // AstrologyReInit rebuilds the whole list with the same path that Display uses.
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent(GameEventEnum.AstrologyReInit, initScroll);
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent<searchSendHeroDes>(GameEventEnum.AstrologyShowAnimal, showCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent<object>(GameEventEnum.AstrologyShowEndAnimal, showEndCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent<object>(GameEventEnum.AstrologyShowBody, showBody);
    }

    public override void Hiding()
    {
        base.Hiding();
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent(GameEventEnum.AstrologyReInit, initScroll);
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent<searchSendHeroDes>(GameEventEnum.AstrologyShowAnimal ,showCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent<object>(GameEventEnum.AstrologyShowEndAnimal, showEndCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent<object>(GameEventEnum.AstrologyShowBody , showBody);
        Saver.clearCacheFuncId();
    }

    #region SendBtn
    
    void showCallBack(searchSendHeroDes desArg)
    {
        img.gameObject.SetActive(false);
        animaObj.showPlay("1",false , desArg);
        animaObj.gameObject.SetActive(true);
        // The mask blocks clicks with no handler until showEndCallBack adds one, so taps during
        // the animation do nothing.
        maskBtn.onClick.RemoveAllListeners();
        maskBtn.gameObject.SetActive(true);
    }
    void showEndCallBack(object obj)
    {
        // The cast throws if the event payload is not a searchSendHeroDes.
        searchSendHeroDes desArg = (searchSendHeroDes)obj;
        // Adds rather than replaces the handler, so it depends on showCallBack having cleared the
        // old ones first.
        maskBtn.onClick.AddListener(() =>
        {
            img.gameObject.SetActive(false);
            maskBtn.gameObject.SetActive(false);//隐藏自身
            animaObj.gameObject.SetActive(false);

            UIManager.GetInstance().ShowUIForms("UIHeroDes" ,"uilayer_1");
            // The details form is shown before the broadcast carrying desArg.
            Messenger.Broadcast<searchSendHeroDes>("ShowUIHeroDes", desArg);
        });
    }

    async void showBody(object obj)
    {
        //图片先显示  根据占卜后英雄计算后ui body替换 自动替换透明
        var heroDesData = Saver.getHeroDesData(((searchSendHeroDes)obj).hero);
        // The sprite load is awaited, assigned to img and then its handle is released through
        // UIHelper.
        var bodyImg = await UI.UIHelper.loadT<Sprite>(heroDesData.bodyPic);
        img.sprite = bodyImg.Result;
        img.gameObject.SetActive(true);
        UI.UIHelper.ReleaseInstance(bodyImg);

        //动画开启隐藏
        animator.gameObject.SetActive(false);
        var textDic = Game.Instance.CsvDataCached.GetCsvFileDatas<recruitLineInfo>();
        List<int> keys = new List<int>(textDic.Keys);
        // Example: keys {1,2,3} with lastTextId 2 leaves {1,3} to pick from. A table with one key
        // keeps it, so that line repeats. An empty table makes Random.Range(0,0) return 0 and
        // keys[0] throws.
        if (keys.Count > 1 && keys.Contains(lastTextId)) keys.Remove(lastTextId);//防止连续出现同一个
        int nextTextId = keys[UnityEngine.Random.Range(0, keys.Count)];//获取随机一个id
        lastTextId = nextTextId;
        animatorText.text = textDic[nextTextId].line;
        // From() starts the image at black and tweens it back to its current color over 0.3
        // seconds. The animator is enabled only when the tween completes.
        img.DOColor(Color.black, 0.3f).From().OnComplete(() =>
        {
            animator.gameObject.SetActive(true);
        });


    }

    #endregion

    #region 生成列表

    async void initScroll()
    {
        // Because initScroll is async void, the list build continues after this await and
        // exceptions are not returned to the caller.
        scroll = await Tools.setScrollAsync(scroll, scrollRect, scrollObj, scrollOff , dontRemove.rect.width);//使用当前对象名管理
        var astrologyDic = Game.Instance.CsvDataCached.GetCsvFileDatas<astrologyInfo>();
        List<cellDataArgs> list = new List<cellDataArgs>();
        cellDataArgs arg = null;
        foreach (var id in astrologyDic.Keys)
        {
            arg = new cellDataArgs();
            var cell = new astrologyCellDataArg();
            // This is null when no saved search entry has this row's id, and the cell receives
            // that null.
            var searchArg = Saver.searchData.FirstOrDefault(ast => ast.index == astrologyDic[id].id);
            cell.sizeW = dontRemove.rect.width;
            cell.arg = searchArg;
            cell.info = astrologyDic[id];
            arg.data = cell;
            list.Add(arg);
        }

        // The scroll is reset before the new data is applied.
        scroll.initScroll();
        scroll.initWithData(list);

        // The back button is rebound on every rebuild, and clearing first keeps it to a single
        // close handler.
        backBtn.onClick.RemoveAllListeners();
        backBtn.onClick.AddListener(() => {
            UIManager.GetInstance().CloseUIForms("mainScene_UIAstrology");
        });

    }

    #endregion
}
