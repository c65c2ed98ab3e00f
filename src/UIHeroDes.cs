/*
 * Shows a hero's detail popup in one of two modes and wires its buttons for that mode. A messenger
 * message carries either a search result (a hero plus its search entry) or a plain hero. OnShow
 * fills the panels through init and then sets up buttons through initBtn. initBtn must run second
 * because it reads the heroDes field that init loads. In search mode the buttons discard or claim
 * the search entry; in hero mode they go back, open the rise or fire panel, or appoint the hero as
 * leader, and Hiding clears heroDes.
 */
using Csv;
using Csv.UI;
using Cysharp.Threading.Tasks;
using GameFrameWork;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fetter row: a container toggled as a whole, its head slots, and its description text.
/// </summary>
[Serializable]
public class fetterUIObj
{
    public GameObject showObj;
    public headObj[] obj;
    public Text des;
}

/// <summary>
/// A group of buttons with their labels; txt shares indexes with btn where a label is needed, as
/// with the cost label at index 2.
/// </summary>
[Serializable]
public class btnObj
{
    public Button[] btn;
    public Text[] txt;
}

public class UIHeroDes : BaseUIForm
{

    [SerializeField] headObj head;
    [SerializeField] Text heroName;
    [SerializeField] Text heroScore;
    [SerializeField] Text winNum;
    [SerializeField] Text fullRoad;
    [SerializeField] Text lossNum;


    [SerializeField] Text style;
    [SerializeField] Text styleDes;
    /// <summary>
    /// attributeValue1, attributeValue2 and attributeScore are filled by one running index over the
    /// hero's attribute keys, so each needs at least as many entries as there are attributes.
    /// </summary>
    [SerializeField] Text[] attributeValue1;
    [SerializeField] Button[] attributeBtn;
    [SerializeField] Text[] attributeValue2;
    [SerializeField] Text[] attributeScore;
    /// <summary>
    /// Slots for listed heroes; slots beyond the listed count are hidden.
    /// </summary>
    [SerializeField] headObj[] beGoodObj;

    [SerializeField] GameObject fetterTextObj;
    [SerializeField] private List<fetterUIObj> fetterObj;


    [SerializeField] List<btnObj> btnList;


    [SerializeField] Button orderBtn;
    [SerializeField] Text orderText;
    /// <summary>
    /// Needs two entries: index 0 is shown for a hero who is not the leader, index 1 for the
    /// current leader.
    /// </summary>
    [SerializeField] string[] orderStr;

    /// <summary>
    /// Loaded by init and read later by initBtn and by the click handlers; null while hidden.
    /// </summary>
    heroDesArg heroDes;

    void Awake()
    {
        //表单类型
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        //是否隐藏其他界面
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        //是否穿透
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        //显示动画类型
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        //是否可以回退
        CurrentUIType.UI_IsCanBack = true;
        GetObjectThis();
    }

    private void GetObjectThis()
    {
        // Registered once in Awake, so every broadcast of either message refills this form.
        Messenger.AddListener<searchSendHeroDes>("ShowUIHeroDes", (sendArg) =>
        {
            OnShow(sendArg);
        });

        Messenger.AddListener<heroArg>("ShowUIHeroDesDandu", (sendArg) =>
        {
            OnShow(sendArg);
        });
    }

    public void OnShow(params object[] args)
    {
        foreach (var item in args)
        {
            if (item is searchSendHeroDes)
            {
                searchSendHeroDes arg = (searchSendHeroDes)item;
                init(arg.hero);
                initBtn(arg.search);
            }
            else if (item is heroArg)
            {
                heroArg arg = (heroArg)item;
                init(arg);
                // The hero itself goes to initBtn, which picks the hero button group because it is
                // not a searchArg.
                initBtn(item);
                // Only hero mode subscribes to FireCloseUI, so a fire action can close this form
                // through HideSelf.
                SingleInstance<EventController<GameEventEnum>>.instance.AddEvent(GameEventEnum.FireCloseUI, HideSelf);
            }
        }
    }

    void HideSelf() {
        UIManager.GetInstance().CloseUIForms("UIHeroDes");
    }

    public override void Hiding()
    {
        base.Hiding();
        // Dropping heroDes means nothing from the previous hero carries into the next show.
        this.heroDes = null;
    }

    void init(heroArg arg)
    {
        // value holds the base and devour numbers per attribute key, and heroDes holds the
        // descriptive data; both come from the same arg.
        heroValueDesArg value = Saver.getHeroValueDesData(arg);
        heroDes = Saver.getHeroDesData(arg);

        head.initHeroPic(heroDes.info, false, heroDes);
        heroName.text = heroDes.heroName;
        heroScore.text = heroDes.heroScore;
        fullRoad.text = heroDes.fullRoad;

        // With no style the name shows a placeholder and the description is cleared, so no text
        // from an earlier hero remains.
        if (heroDes.style == null)
        {
            style.text = "无";
            styleDes.text = "";
        }
        else
        {
            style.text = heroDes.style.styleName;
            styleDes.text = heroDes.style.des;
        }

        var attributeIndex = 0;
        // Rows follow the key order of heroDes.attribute; the lookups into value use the same
        // keys, so its base and devour tables need every one of them.
        foreach (var item in heroDes.attribute.Keys)
        {
            attributeValue1[attributeIndex].text = value.baseValue[item].ToString();
            attributeValue2[attributeIndex].text = value.devourValue[item].ToString();
            attributeScore[attributeIndex].text = heroDes.attribute[item].growName;
            attributeIndex++;
        }
        // Example: with 4 slots and 2 listed heroes, slots 0 and 1 are filled and slots 2 and 3
        // are hidden.
        for (int i = 0; i < beGoodObj.Length; i++)
        {
            if (i < heroDes.beGoodHero.Length)
            {
                beGoodObj[i].gameObject.SetActive(true);
                beGoodObj[i].init(heroDes.beGoodHero[i]);
            }
            else
            {
                beGoodObj[i].gameObject.SetActive(false);
            }
        }

        // The fetter caption is visible only when at least one fetter exists.
        if (heroDes.fetters.Count == 0)
        {
            fetterTextObj.SetActive(false);
        }
        else
        {
            fetterTextObj.SetActive(true);
        }

        // Rows beyond the fetter count are hidden; inside a shown row, head slots beyond that
        // fetter's hero count are hidden too.
        for (int i = 0; i < fetterObj.Count; i++)
        {
            if (i < heroDes.fetters.Count)
            {
                fetterObj[i].showObj.SetActive(true);
                for (int k = 0; k < fetterObj[i].obj.Length; k++)
                {
                    if (k < heroDes.fetters[i].Length)
                    {
                        fetterObj[i].obj[k].gameObject.SetActive(true);
                        fetterObj[i].obj[k].initHeroPic(heroDes.fetters[i][k], true);
                    }
                    else
                    {
                        fetterObj[i].obj[k].gameObject.SetActive(false);
                    }

                    fetterObj[i].des.text = heroDes.fettersDes[i];
                }
            }
            else
            {
                fetterObj[i].showObj.SetActive(false);
            }
        }

        initOrderText(arg);
    }

    void initOrderText(heroArg arg)
    {
        // orderHero stores the leader's oneIndex, so equality means this hero already leads.
        if (Saver.orderHero == arg.oneIndex)
        {
            orderText.text = orderStr[1];
        }
        else
        {
            orderText.text = orderStr[0];
        }
    }

    void initBtn(object obj = null)
    {

        searchArg search = null;
        heroArg hero = null;
        // Clearing first keeps handlers from an earlier show from stacking up on the shared
        // button.
        orderBtn.onClick.RemoveAllListeners();


        // In search mode the order button is greyed with the shared material and gets no handler.
        if (obj is searchArg)
        {
            search = obj as searchArg;
            orderBtn.GetComponent<Image>().material = Singleton<Game>.Instance.grepMat;
        }
        else
        {
            hero = obj as heroArg;
            // The current leader gets a greyed button with no handler; any other hero gets an
            // active button with one handler.
            if (Saver.orderHero == hero.oneIndex)
            {
                orderBtn.GetComponent<Image>().material = Singleton<Game>.Instance.grepMat;
            }
            else
            {
                orderBtn.GetComponent<Image>().material = null;
                // The click saves the leader, swaps the text and greys the button. It then removes
                // its own listener so it fires only once and broadcasts a tip naming the hero.
                orderBtn.onClick.AddListener(() =>
                {
                    Saver.orderHero = hero.oneIndex;
                    initOrderText(hero);
                    orderBtn.GetComponent<Image>().material = Singleton<Game>.Instance.grepMat;
                    orderBtn.onClick.RemoveAllListeners();
                    Messenger.Broadcast<string>("TipMessAgeEnd", "任命了" + hero.heroName + "为队长");
                });
            }

            int attributeIndex = 0;
            foreach (var item in heroDes.attribute.Keys)
            {
                // Earlier listeners on each attribute button are removed, using the same key-order
                // index as init.
                attributeBtn[attributeIndex].onClick.RemoveAllListeners();
                attributeBtn[attributeIndex].onClick.AddListener(() =>
                {

                });
                attributeIndex++;
            }
        }

        // Group 0 holds the search-mode buttons and group 1 the hero-mode buttons; only the chosen
        // group is shown and has its listeners cleared.
        var btnListIndex = 0;
        if (search == null)
        {
            btnListIndex = 1;
        }

        for (int i = 0; i < btnList.Count; i++)
        {
            if (btnListIndex == i)
            {
                for (int k = 0; k < btnList[i].btn.Length; k++)
                {
                    btnList[i].btn[k].onClick.RemoveAllListeners();
                    btnList[i].btn[k].gameObject.SetActive(true);
                }
            }
            else
            {
                for (int k = 0; k < btnList[i].btn.Length; k++)
                {
                    btnList[i].btn[k].gameObject.SetActive(false);
                }
            }
        }
        // The first button of group 0 is made visible in both modes, after the loop that may have
        // hidden it.
        btnList[0].btn[0].gameObject.SetActive(true);

        if (btnListIndex == 0)
        {
            btnList[0].btn[0].onClick.AddListener(() =>
            {
                UIManager.GetInstance().CloseUIForms("UIHeroDes");
            });

            // Discard: closes the form, deletes the search entry by its index and raises
            // AstrologyReInit.
            btnList[0].btn[1].onClick.AddListener(() =>
            {
                UIManager.GetInstance().CloseUIForms("UIHeroDes");
                Saver.removeSearch(search.index);
                SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.AstrologyReInit);
            });
            // The label shows the count of the first cost entry, so heroDes.reduce needs at least
            // one entry.
            btnList[0].txt[2].text = heroDes.reduce[0].count.ToString();
            btnList[0].btn[2].onClick.AddListener(() =>
            {
                // The entry is removed and AstrologyReInit raised only when signSearch returns
                // true; on false the form stays open unchanged.
                if (Saver.signSearch(heroDes.reduce, true, search.hero))
                {
                    Saver.removeSearch(search.index);
                    UIManager.GetInstance().CloseUIForms("UIHeroDes");
                    SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.AstrologyReInit);
                }
            });
        }
        else
        {
            // Back: raises ReInitHeroUI before closing.
            btnList[1].btn[0].onClick.AddListener(() =>
            {
                SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.ReInitHeroUI);
                UIManager.GetInstance().CloseUIForms("UIHeroDes");
            });

            riseArg riseDes = Saver.boolRiseHero(hero);
            // The rise button stays only when the hero info name is non-empty and boolRiseHero
            // reports a next level; otherwise it is hidden.
            if (heroDes.info.heroName != "" && riseDes.hasNextLv)
            {
                btnList[1].btn[1].onClick.AddListener(() =>
                {
                    // Opens the rise panel, then broadcasts RiseHero, which UIRise listens for to
                    // fill itself with this hero.
                    UIManager.GetInstance().ShowUIForms("UIRisePanel", "uilayer_1");
                    Messenger.Broadcast<heroArg>("RiseHero", hero);
                });
            }
            else
            {
                btnList[1].btn[1].gameObject.SetActive(false);
            }
            btnList[1].btn[2].onClick.AddListener(() =>
            {
                // Same pattern for firing: open UIFirePanel, then send the hero with FireHero.
                UIManager.GetInstance().ShowUIForms("UIFirePanel", "uilayer_1");
                Messenger.Broadcast<heroArg>("FireHero", hero);
            });
        }
    }

}
