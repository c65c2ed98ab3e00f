/*
 * Runs a five-slot hero training screen in which each slot shows an empty, in-progress or finished
 * training, and a second panel lets the player pick a hero and pay to start one. Display resets
 * the layout, subscribes to the TrainingHeroClick message, fills the slots through
 * GetTrainingPlayer and registers a timer whose ticks update countdowns and rebuild the slots.
 * Hiding removes the subscription and the timer. Starting takes two clicks: the first raises the
 * selection panel, and the second pays through Saver and starts training for the chosen hero.
 */
using BaseConfigInit;
using DG.Tweening;
using System.Collections.Generic;
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class TrainingPanel : BaseUIForm
{
    /// <summary>
    /// Holds the hero list and the cost texts. It rests at an anchored Y of minus its own height
    /// while hidden and slides to -245 while a slot is being filled.
    /// </summary>
    private GameObject UpgradePanel;
    private GameObject TrainingBg;

    /// <summary>
    /// 训练栏
    /// </summary>
    Transform ItemBg_0;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_0_IconImg;
    /// <summary>
    /// 训练栏
    /// </summary>
    Image Item_0_SliderValue;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_0_TimeText;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_0_ClickBtn;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_0_ClickBtnText;


    /// <summary>
    /// 训练栏
    /// </summary>
    Transform ItemBg_1;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_1_IconImg;
    /// <summary>
    /// 训练栏
    /// </summary>
    Image Item_1_SliderValue;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_1_TimeText;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_1_ClickBtn;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_1_ClickBtnText;

    /// <summary>
    /// 训练栏
    /// </summary>
    Transform ItemBg_2;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_2_IconImg;
    /// <summary>
    /// 训练栏
    /// </summary>
    Image Item_2_SliderValue;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_2_TimeText;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_2_ClickBtn;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_2_ClickBtnText;


    /// <summary>
    /// 训练栏
    /// </summary>
    Transform ItemBg_3;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_3_IconImg;
    /// <summary>
    /// 训练栏
    /// </summary>
    Image Item_3_SliderValue;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_3_TimeText;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_3_ClickBtn;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_3_ClickBtnText;

    /// <summary>
    /// 训练栏
    /// </summary>
    Transform ItemBg_4;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_4_IconImg;
    /// <summary>
    /// 训练栏
    /// </summary>
    Image Item_4_SliderValue;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_4_TimeText;
    /// <summary>
    /// 训练栏
    /// </summary>
    Button Item_4_ClickBtn;
    /// <summary>
    /// 训练栏
    /// </summary>
    Text Item_4_ClickBtnText;



    /// <summary>
    /// 升级面板
    /// </summary>    
    Text CoinText;
    /// <summary>
    /// 升级面板
    /// </summary>
    Text MaterialBgText;
    Button ReturnBtn;

    Text MaterialTextMain;
    ScrollContent scrollContent;


    /// <summary>
    /// The five slot roots in slot order, so an index into this array matches the Item_N_ fields
    /// and the TrainingHeroing entries.
    /// </summary>
    Transform[] ItemBgArray;

    /// <summary>
    /// Height of the upgrade panel, read once in GetObjectThis. Shifting the panel down by exactly
    /// this amount parks it off its visible spot.
    /// </summary>
    float HightNum;
    int[] trainingTimeConfig;

    /// <summary>
    /// Hero picked in the selection list for the pending training. Set by the TrainingHeroClick
    /// handler and cleared after each second click that gets past the null check.
    /// </summary>
    heroArg heroarg;
    /// <summary>
    /// Two-step click state: 0 means the next StartTraining call opens the selection panel, and 1
    /// means the panel is open and the next call tries to start training. While it is 1, timer
    /// ticks do nothing.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Kept in a field so that Hiding can pass the same delegate instance to RemoveListener; an
    /// anonymous delegate created again would not match the registered one.
    /// </summary>
    System.Action<int, heroArg, Sprite> heroClick;
    /// <summary>
    /// Sets how the UI framework shows this form (pop-up, blocks input behind it, can be closed
    /// with back), then caches the child references that every later method uses.
    /// </summary>
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;
        trainingTimeConfig = new int[] { 10, 10, 10, 10, 10, 10 };
        GetObjectThis();
    }

    /// <summary>
    /// Finds every child by its name in the hierarchy. Slot parts are searched under their own
    /// ItemBg_N root, and each button label is searched under its button, so equal child names in
    /// different slots do not clash.
    /// </summary>
    void GetObjectThis()
    {
        UpgradePanel = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(this.gameObject, "UpgradePanel").gameObject;
        TrainingBg = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(this.gameObject, "TrainingBg").gameObject;
        GameObject Bg = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(this.gameObject, "Bg").gameObject;
        ReturnBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>(Bg, "ReturnBtn");
        MaterialTextMain = UnityHelper.GetTheChildNodeComponetScripts<Text>(Bg, "MaterialText");
        CoinText = UnityHelper.GetTheChildNodeComponetScripts<Text>(UpgradePanel, "CoinText");
        MaterialBgText = UnityHelper.GetTheChildNodeComponetScripts<Text>(UpgradePanel, "MaterialBgText");
        scrollContent = UnityHelper.GetTheChildNodeComponetScripts<ScrollContent>(UpgradePanel, "HeroBg");
        ItemBg_0 = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TrainingBg.gameObject, "ItemBg_0");
        Item_0_IconImg = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_0.gameObject, "Icon");
        Item_0_SliderValue = UnityHelper.GetTheChildNodeComponetScripts<Image>
            (ItemBg_0.gameObject, "SliderValue");
        Item_0_TimeText = UnityHelper.GetTheChildNodeComponetScripts<Text>
             (ItemBg_0.gameObject, "TimeText");
        Item_0_ClickBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_0.gameObject, "Click");
        Item_0_ClickBtnText = UnityHelper.GetTheChildNodeComponetScripts<Text>
           (Item_0_ClickBtn.gameObject, "Text");




        ItemBg_1 = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TrainingBg.gameObject, "ItemBg_1");
        Item_1_IconImg = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_1.gameObject, "Icon");

        Item_1_SliderValue = UnityHelper.GetTheChildNodeComponetScripts<Image>(ItemBg_1.gameObject, "SliderValue");
        Item_1_TimeText = UnityHelper.GetTheChildNodeComponetScripts<Text>
             (ItemBg_1.gameObject, "TimeText");
        Item_1_ClickBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_1.gameObject, "Click");
        Item_1_ClickBtnText = UnityHelper.GetTheChildNodeComponetScripts<Text>
           (Item_1_ClickBtn.gameObject, "Text");

        ItemBg_2 = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TrainingBg.gameObject, "ItemBg_2");
        Item_2_IconImg = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_2.gameObject, "Icon");

        Item_2_SliderValue = UnityHelper.GetTheChildNodeComponetScripts<Image>(ItemBg_2.gameObject, "SliderValue");
        Item_2_TimeText = UnityHelper.GetTheChildNodeComponetScripts<Text>
             (ItemBg_2.gameObject, "TimeText");
        Item_2_ClickBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_2.gameObject, "Click");
        Item_2_ClickBtnText = UnityHelper.GetTheChildNodeComponetScripts<Text>
           (Item_2_ClickBtn.gameObject, "Text");




        ItemBg_3 = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TrainingBg.gameObject, "ItemBg_3");
        Item_3_IconImg = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_3.gameObject, "Icon");

        Item_3_SliderValue = UnityHelper.GetTheChildNodeComponetScripts<Image>(ItemBg_3.gameObject, "SliderValue");
        Item_3_TimeText = UnityHelper.GetTheChildNodeComponetScripts<Text>
             (ItemBg_3.gameObject, "TimeText");
        Item_3_ClickBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_3.gameObject, "Click");
        Item_3_ClickBtnText = UnityHelper.GetTheChildNodeComponetScripts<Text>
           (Item_3_ClickBtn.gameObject, "Text");




        ItemBg_4 = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(TrainingBg.gameObject, "ItemBg_4");
        Item_4_IconImg = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_4.gameObject, "Icon");

        Item_4_SliderValue = UnityHelper.GetTheChildNodeComponetScripts<Image>(ItemBg_4.gameObject, "SliderValue");
        Item_4_TimeText = UnityHelper.GetTheChildNodeComponetScripts<Text>
             (ItemBg_4.gameObject, "TimeText");
        Item_4_ClickBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>
            (ItemBg_4.gameObject, "Click");
        Item_4_ClickBtnText = UnityHelper.GetTheChildNodeComponetScripts<Text>
           (Item_4_ClickBtn.gameObject, "Text");


        // Builds the slot array in index order so that StartTraining can move the slots by index.
        ItemBgArray = new Transform[] { ItemBg_0, ItemBg_1, ItemBg_2, ItemBg_3, ItemBg_4 };

        // Read after the lookups, so the height reflects the panel's layout at Awake time.
        HightNum = UpgradePanel.GetComponent<RectTransform>().rect.height;
    }

    /// <summary>
    /// Resets the panel to its idle layout each time it is shown, then rebuilds the slots and
    /// starts the countdown timer. GetTrainingPlayer must run before JIshiqi, because the timer
    /// callback reads TrainingHeroing.
    /// </summary>
    public override void Display()
    {
        base.Display();
        // Shows the count that Saver.getMat returns for materKind.C2. StartTraining refreshes this
        // same text after it spends materials.
        MaterialTextMain.text = Saver.getMat(materKind.C2).count.ToString();

        // Resets the two-step click so that a panel closed while a hero was being picked opens
        // again in the idle state.
        clickNum = 0;
        UpgradePanel.SetActive(false);
        TrainingBg.SetActive(true);
        // Parks the selection panel below its visible spot, so the DOAnchorPosY to -245 in
        // StartTraining slides it in from there.
        UpgradePanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -HightNum);
        // Handles a hero pick for slot num (0 to 4). It stores the hero, shows its sprite on that
        // slot's icon, and shows the coin and material costs for the hero's next training of
        // attribute num + 1.
        Messenger.AddListener<int, heroArg, Sprite>("TrainingHeroClick", heroClick = delegate (int num, heroArg hrro, Sprite sprite)
        {
            switch (num)
            {
                case 0:
                    heroarg = hrro;
                    Item_0_IconImg.image.sprite = sprite;
                    break;
                case 1:
                    heroarg = hrro;
                    Item_1_IconImg.image.sprite = sprite;
                    break;
                case 2:
                    heroarg = hrro;
                    Item_2_IconImg.image.sprite = sprite;
                    break;
                case 3:
                    heroarg = hrro;
                    Item_3_IconImg.image.sprite = sprite;
                    break;
                case 4:
                    heroarg = hrro;
                    Item_4_IconImg.image.sprite = sprite;
                    break;
            }

            // The config row index is 100 minus the hero's entry for attribute num + 1. For
            // example, an entry of 97 for slot 0 reads row 3. StartTraining uses the same formula,
            // so the cost shown here is the cost it charges.
            CoinText.text = BaseConfigInit.BaseInstance<TrainingConfgMag>.Instance.GetDataByIndex(100 - hrro.attributeUpTimeDic[num + 1]).cost[0].count + "";
            MaterialBgText.text = BaseConfigInit.BaseInstance<TrainingConfgMag>.Instance.GetDataByIndex(100 - hrro.attributeUpTimeDic[num + 1]).TheTrainingData[0].count + "";
        });

        // Costs read zero until a hero is picked, because the handler above is the only place that
        // fills them.
        CoinText.text = 0 + "";
        MaterialBgText.text = 0 + "";
        // Puts every slot back at its anchored origin, undoing the vertical moves StartTraining
        // made if the panel was closed mid-selection.
        for (int i = 0; i < ItemBgArray.Length; i++)
        {
            ItemBgArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }

        GetTrainingPlayer();
        JIshiqi();
    }

    /// <summary>
    /// Stops the countdown timer and the hero-pick subscription that Display set up. Without this,
    /// the timer callback would keep rebuilding slots while the form is hidden.
    /// </summary>
    public override void Hiding()
    {
        base.Hiding();
        GameTimer.Instance.UnRegister("TimeSecond");
        Messenger.RemoveListener<int, heroArg, Sprite>("TrainingHeroClick", heroClick);
    }

    /// <summary>
    /// Matches the number of rows in the hero list to Saver.heroData.Count and then refreshes them.
    /// An empty list is built fresh with InitContent and returns early, skipping UpdateItem. A
    /// longer hero list passes the new total to AddItem. A shorter one removes the last row once
    /// for each missing hero; for example, 8 rows and 5 heroes give three DelItem calls.
    /// </summary>
    void UpdateScroll()
    {
        if (scrollContent._dataCount == 0)
        {
            scrollContent.InitContent(Saver.heroData.Count);
            return;
        }
        if (Saver.heroData.Count > scrollContent._dataCount) scrollContent.AddItem(Saver.heroData.Count);
        else if (Saver.heroData.Count < scrollContent._dataCount)
        {
            for (int i = scrollContent._dataCount - Saver.heroData.Count; i > 0; i--)
            {
                scrollContent.DelItem(scrollContent._dataCount - 1);
            }
        }
        scrollContent.UpdateItem();
    }

    /// <summary>
    /// Wires the close button and sizes the list cells. Cell width and height equal a quarter of
    /// the list width minus 10, with 10 between cells. For example, a width of 400 gives 90-unit
    /// cells, and four cells plus three gaps take 390.
    /// </summary>
    private void Start()
    {
        ReturnBtn.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().CloseUIForms("TrainingPanel");
        });

        scrollContent.CellHeight = scrollContent.CellWidth = scrollContent.MyScrollContent.rect.width / 4f - 10;
        scrollContent.CellHeightSpace = scrollContent.CellWidthSpace = 10;
    }
    /// <summary>
    /// Loads a sprite by path and assigns it to the given image once loading finishes. Callers here
    /// do not await it, so the image changes whenever the load completes, after the calling method
    /// has moved on.
    /// </summary>
    public async System.Threading.Tasks.Task<Sprite> GetSprite(string FillName, Image Img)
    {
        var arg = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = arg.Result;
        return arg.Result;
    }
    /// <summary>
    /// First call (clickNum 0) records the slot and opens the hero list. A later call starts
    /// training for the recorded slot, whatever slot's button raised it, because it reads
    /// DataMag.Instance.SetClickIndex rather than indexOfClick.
    /// </summary>
    void StartTraining(int indexOfClick)
    {
        if (clickNum == 0)
        {
            // Distance from the clicked slot up to slot 0. For example, slot 0 at y 0 and slot 2
            // at y -400 give 400, so slot 2 moves to 0 and slot 0 moves to 400. Slots below the
            // clicked one drop by 1500.
            float num = ItemBgArray[0].localPosition.y - ItemBgArray[indexOfClick].localPosition.y;
            for (int i = 0; i < ItemBgArray.Length; i++)
            {
                if (i <= indexOfClick)
                    ItemBgArray[i].DOLocalMoveY(ItemBgArray[i].localPosition.y + num, 0.2f);
                else
                    ItemBgArray[i].DOLocalMoveY(ItemBgArray[i].localPosition.y - 1500, 0.2f);
            }
            // Stored so that the second click, and the config lookup in it, act on this slot.
            DataMag.Instance.SetClickIndex = indexOfClick;
            UpgradePanel.SetActive(true);
            UpgradePanel.GetComponent<RectTransform>().DOAnchorPosY(-245, 0.2f);
            // Refreshes the hero list on each opening so that it matches the current hero count.
            UpdateScroll();
            clickNum += 1;
            return;
        }
       
        // With no hero picked, clickNum stays 1, so the panel remains open and the next click
        // tries again.
        if (heroarg == null)
        {
            return;
        }
        clickNum = 0;
        // Same config row formula as the cost display: 100 minus the hero's entry for attribute
        // slot + 1.
        int indx = 100 - heroarg.attributeUpTimeDic[DataMag.Instance.SetClickIndex + 1];
        // The coin cost and the material cost are checked and spent together through Saver.reduce.
        // The training starts only when reduce reports isEnough, and it lasts the config row's
        // time.
        reduceArg[] args = new reduceArg[2];
        args[0] = BaseInstance<TrainingConfgMag>.Instance.GetDataByIndex(indx).cost[0];
        args[1] = BaseInstance<TrainingConfgMag>.Instance.GetDataByIndex(indx).TheTrainingData[0];
        if (Saver.reduce(args, true).isEnough)
            Saver.startTest(heroarg, DataMag.Instance.SetClickIndex + 1, BaseInstance<TrainingConfgMag>.Instance.GetDataByIndex(indx).time);

        // The panel closes and the slots return whether or not the player could pay.
        // SetActive(false) waits for the slide to finish so that the slide stays visible.
        UpgradePanel.GetComponent<RectTransform>().DOAnchorPosY(-HightNum, 0.2f).OnComplete(() => { UpgradePanel.SetActive(false); });

        // Refreshes the material count after a possible spend.
        MaterialTextMain.text = Saver.getMat(materKind.C2).count.ToString();
        for (int i = 0; i < ItemBgArray.Length; i++)
        {
            ItemBgArray[i].GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 0), 0.2f);
        }

        // Rebuilds the slots so that a started training shows as in progress at once. heroarg is
        // cleared afterwards so that a new pick is needed next time.
        GetTrainingPlayer();
        heroarg = null;
    }

    /// <summary>
    /// Ends the finished training in the given slot through Saver.endTest. The two returned
    /// strings, an ability name and an amount, form the tip broadcast as TipMessAgeEnd, and then
    /// the slots are rebuilt.
    /// </summary>
    void EndTraining(int indexOfClick)
    {
        string[] str = Saver.endTest(TrainingHeroing[indexOfClick]);
        Messenger.Broadcast("TipMessAgeEnd", TrainingHeroing[indexOfClick].heroName + "的" + str[0] + "能力提升了" + str[1] + "点");
        GetTrainingPlayer();
    }
    /// <summary>
    /// Hero per slot, rebuilt from scratch on every GetTrainingPlayer call. A null entry means the
    /// slot is empty.
    /// </summary>
    heroArg[] TrainingHeroing;
    /// <summary>
    /// Maps each hero with a test state other than noTest to slot testAttrId - 1, then sets each
    /// slot's look and click handlers. If two heroes share a testAttrId, the later one in
    /// Saver.heroData wins. Called on show, after start and end, and on every timer tick, so
    /// handlers are rebound each time.
    /// </summary>
    void GetTrainingPlayer()
    {
        List<heroArg> heroes = Saver.heroData;
        TrainingHeroing = new heroArg[5];

        for (int i = 0; i < heroes.Count; i++)
        {
            // Saver's test record gives both the state filter and the target slot. A hero with
            // testAttrId 3 lands in slot 2.
            heroTestDes tes = Saver.getTestDes(heroes[i]);
            if (tes.state != testState.noTest)
            {
                TrainingHeroing[tes.testAttrId - 1] = heroes[i];
            }
        }

        for (int i = 0; i < TrainingHeroing.Length; i++)
        {
            if (TrainingHeroing[i] == null)
            {
                // Empty slot: full bar, 00:00, the start-training label, and both the button and
                // the icon call StartTraining with this slot's index. Listeners are removed before
                // adding so that repeated rebuilds leave one handler each.
                if (i == 0)
                {
                    Item_0_ClickBtn.image.enabled = true;
                    GetSprite("Atlas/commom/btnFalse.png", Item_0_ClickBtn.image);
                    Item_0_SliderValue.fillAmount = 1;
                    Item_0_TimeText.text = "00:00";
                    Item_0_ClickBtnText.text = "开始训练";
                    Item_0_ClickBtn.onClick.RemoveAllListeners();
                    Item_0_IconImg.onClick.RemoveAllListeners();
                    Item_0_ClickBtn.onClick.AddListener(() => StartTraining(0));
                    Item_0_IconImg.onClick.AddListener(() => StartTraining(0));
                    GetSprite("Atlas/PublicSprites/AddBtn.png", Item_0_IconImg.image);
                }
                else if (i == 1)
                {
                    Item_1_ClickBtn.image.enabled = true;
                    GetSprite("Atlas/commom/btnFalse.png", Item_1_ClickBtn.image);
                    Item_1_SliderValue.fillAmount = 1;
                    Item_1_TimeText.text = "00:00";
                    Item_1_ClickBtnText.text = "开始训练";
                    Item_1_ClickBtn.onClick.RemoveAllListeners();
                    Item_1_IconImg.onClick.RemoveAllListeners();
                    Item_1_ClickBtn.onClick.AddListener(() => StartTraining(1));
                    Item_1_IconImg.onClick.AddListener(() => StartTraining(1));
                    GetSprite("Atlas/PublicSprites/AddBtn.png", Item_1_IconImg.image);
                }
                else if (i == 2)
                {
                    Item_2_ClickBtn.image.enabled = true;
                    GetSprite("Atlas/commom/btnFalse.png", Item_2_ClickBtn.image);
                    Item_2_SliderValue.fillAmount = 1;
                    Item_2_TimeText.text = "00:00";
                    Item_2_ClickBtnText.text = "开始训练";
                    Item_2_ClickBtn.onClick.RemoveAllListeners();
                    Item_2_IconImg.onClick.RemoveAllListeners();
                    Item_2_ClickBtn.onClick.AddListener(() => StartTraining(2));
                    Item_2_IconImg.onClick.AddListener(() => StartTraining(2));
                    GetSprite("Atlas/PublicSprites/AddBtn.png", Item_2_IconImg.image);
                }
                else if (i == 3)
                {
                    Item_3_ClickBtn.image.enabled = true;
                    GetSprite("Atlas/commom/btnFalse.png", Item_3_ClickBtn.image);
                    Item_3_SliderValue.fillAmount = 1;
                    Item_3_TimeText.text = "00:00";
                    Item_3_ClickBtnText.text = "开始训练";
                    Item_3_ClickBtn.onClick.RemoveAllListeners();
                    Item_3_IconImg.onClick.RemoveAllListeners();
                    Item_3_ClickBtn.onClick.AddListener(() => StartTraining(3));
                    Item_3_IconImg.onClick.AddListener(() => StartTraining(3));
                    GetSprite("Atlas/PublicSprites/AddBtn.png", Item_3_IconImg.image);
                }
                else if (i == 4)
                {
                    Item_4_ClickBtn.image.enabled = true;
                    GetSprite("Atlas/commom/btnFalse.png", Item_4_ClickBtn.image);
                    Item_4_SliderValue.fillAmount = 1;
                    Item_4_TimeText.text = "00:00";
                    Item_4_ClickBtnText.text = "开始训练";
                    Item_4_ClickBtn.onClick.RemoveAllListeners();
                    Item_4_IconImg.onClick.RemoveAllListeners();
                    Item_4_ClickBtn.onClick.AddListener(() => StartTraining(4));
                    Item_4_IconImg.onClick.AddListener(() => StartTraining(4));
                    GetSprite("Atlas/PublicSprites/AddBtn.png", Item_4_IconImg.image);
                }
            }
            else
            {
                // The hero's own testState field is checked first. For value 1, Saver's record
                // decides between finished and still training. For value 2, the slot is shown as
                // finished directly. Any other value leaves this slot's widgets as they were.
                if (TrainingHeroing[i].testState == 1)
                {
                    if (Saver.getTestDes(TrainingHeroing[i]).state == testState.testEnd)
                    {
                        // Finished slot: the button shows the finish label and calls EndTraining,
                        // while the icon loses its listeners and only shows the hero picture.
                        if (i == 0)
                        {
                            Item_0_ClickBtn.image.enabled = true;
                            GetSprite("Atlas/commom/btnTrue.png", Item_0_ClickBtn.image);
                            Item_0_SliderValue.fillAmount = 1;
                            Item_0_TimeText.text = "00:00";
                            Item_0_ClickBtnText.text = "完成训练";
                            Item_0_IconImg.onClick.RemoveAllListeners();
                            Item_0_ClickBtn.onClick.RemoveAllListeners();
                            Item_0_ClickBtn.onClick.AddListener(() => EndTraining(0));
                            GetSprite(TrainingHeroing[i].heroPic, Item_0_IconImg.image);
                        }
                        else if (i == 1)
                        {
                            Item_1_ClickBtn.image.enabled = true;
                            GetSprite("Atlas/commom/btnTrue.png", Item_1_ClickBtn.image);
                            Item_1_SliderValue.fillAmount = 1;
                            Item_1_TimeText.text = "00:00";
                            Item_1_ClickBtnText.text = "完成训练";
                            Item_1_ClickBtn.onClick.RemoveAllListeners();
                            Item_1_IconImg.onClick.RemoveAllListeners();
                            Item_1_ClickBtn.onClick.AddListener(() => EndTraining(1));
                            GetSprite(TrainingHeroing[i].heroPic, Item_1_IconImg.image);
                        }
                        else if (i == 2)
                        {
                            Item_2_ClickBtn.image.enabled = true;
                            GetSprite("Atlas/commom/btnTrue.png", Item_2_ClickBtn.image);
                            Item_2_SliderValue.fillAmount = 1;
                            Item_2_TimeText.text = "00:00";
                            Item_2_ClickBtnText.text = "完成训练";
                            Item_2_ClickBtn.onClick.RemoveAllListeners();
                            Item_2_IconImg.onClick.RemoveAllListeners();
                            Item_2_ClickBtn.onClick.AddListener(() => EndTraining(2));
                            GetSprite(TrainingHeroing[i].heroPic, Item_2_IconImg.image);
                        }
                        else if (i == 3)
                        {
                            Item_3_ClickBtn.image.enabled = true;
                            GetSprite("Atlas/commom/btnTrue.png", Item_3_ClickBtn.image);
                            Item_3_SliderValue.fillAmount = 1;
                            Item_3_TimeText.text = "00:00";
                            Item_3_ClickBtnText.text = "完成训练";
                            Item_3_ClickBtn.onClick.RemoveAllListeners();
                            Item_3_IconImg.onClick.RemoveAllListeners();
                            Item_3_ClickBtn.onClick.AddListener(() => EndTraining(3));
                            GetSprite(TrainingHeroing[i].heroPic, Item_3_IconImg.image);
                        }
                        else if (i == 4)
                        {
                            Item_4_ClickBtn.image.enabled = true;
                            GetSprite("Atlas/commom/btnTrue.png", Item_4_ClickBtn.image);
                            Item_4_SliderValue.fillAmount = 1;
                            Item_4_TimeText.text = "00:00";
                            Item_4_ClickBtnText.text = "完成训练";
                            Item_4_ClickBtn.onClick.RemoveAllListeners();
                            Item_4_IconImg.onClick.RemoveAllListeners();
                            Item_4_ClickBtn.onClick.AddListener(() => EndTraining(4));
                            GetSprite(TrainingHeroing[i].heroPic, Item_4_IconImg.image);
                        }
                    }
                    else
                    {
                        // Still training: the button image is hidden and both controls lose their
                        // listeners. The bar and the time are left for the timer callback to fill.
                        if (i == 0)
                        {
                            Debug.Log("(((((");
                            Item_0_ClickBtn.image.enabled = false;
                            Item_0_ClickBtnText.text = "训练中";
                            Item_0_ClickBtn.onClick.RemoveAllListeners();
                            Item_0_IconImg.onClick.RemoveAllListeners();
                            GetSprite(TrainingHeroing[i].heroPic, Item_0_IconImg.image);
                        }
                        else if (i == 1)
                        {
                            Item_1_ClickBtn.image.enabled = false;
                            Item_1_ClickBtnText.text = "训练中";
                            Item_1_ClickBtn.onClick.RemoveAllListeners();
                            Item_1_IconImg.onClick.RemoveAllListeners();
                            GetSprite(TrainingHeroing[i].heroPic, Item_1_IconImg.image);
                        }
                        else if (i == 2)
                        {
                            Item_2_ClickBtn.image.enabled = false;
                            Item_2_ClickBtnText.text = "训练中";
                            Item_2_ClickBtn.onClick.RemoveAllListeners();
                            Item_2_IconImg.onClick.RemoveAllListeners();
                            GetSprite(TrainingHeroing[i].heroPic, Item_2_IconImg.image);
                        }
                        else if (i == 3)
                        {
                            Item_3_ClickBtn.image.enabled = false;
                            Item_3_ClickBtnText.text = "训练中";
                            Item_3_ClickBtn.onClick.RemoveAllListeners();
                            Item_3_IconImg.onClick.RemoveAllListeners();
                            GetSprite(TrainingHeroing[i].heroPic, Item_3_IconImg.image);
                        }
                        else if (i == 4)
                        {
                            Item_4_ClickBtn.image.enabled = false;
                            Item_4_ClickBtnText.text = "训练中";
                            Item_4_ClickBtn.onClick.RemoveAllListeners();
                            Item_4_IconImg.onClick.RemoveAllListeners();
                            GetSprite(TrainingHeroing[i].heroPic, Item_4_IconImg.image);
                        }
                    }
                }
                else if (TrainingHeroing[i].testState == 2)
                {
                    // Same finished-slot setup as the testEnd branch above: the button calls
                    // EndTraining and the icon shows the hero picture.
                    if (i == 0)
                    {
                        Item_0_ClickBtn.image.enabled = true;
                        GetSprite("Atlas/commom/btnTrue.png", Item_0_ClickBtn.image);
                        Item_0_SliderValue.fillAmount = 1;
                        Item_0_TimeText.text = "00:00";
                        Item_0_ClickBtnText.text = "完成训练";
                        Item_0_IconImg.onClick.RemoveAllListeners();
                        Item_0_ClickBtn.onClick.RemoveAllListeners();
                        Item_0_ClickBtn.onClick.AddListener(() => EndTraining(0));
                        GetSprite(TrainingHeroing[i].heroPic, Item_0_IconImg.image);
                    }
                    else if (i == 1)
                    {
                        Item_1_ClickBtn.image.enabled = true;
                        GetSprite("Atlas/commom/btnTrue.png", Item_1_ClickBtn.image);
                        Item_1_SliderValue.fillAmount = 1;
                        Item_1_TimeText.text = "00:00";
                        Item_1_ClickBtnText.text = "完成训练";
                        Item_1_ClickBtn.onClick.RemoveAllListeners();
                        Item_1_IconImg.onClick.RemoveAllListeners();
                        Item_1_ClickBtn.onClick.AddListener(() => EndTraining(1));
                        GetSprite(TrainingHeroing[i].heroPic, Item_1_IconImg.image);
                    }
                    else if (i == 2)
                    {
                        Item_2_ClickBtn.image.enabled = true;
                        GetSprite("Atlas/commom/btnTrue.png", Item_2_ClickBtn.image);
                        Item_2_SliderValue.fillAmount = 1;
                        Item_2_TimeText.text = "00:00";
                        Item_2_ClickBtnText.text = "完成训练";
                        Item_2_ClickBtn.onClick.RemoveAllListeners();
                        Item_2_IconImg.onClick.RemoveAllListeners();
                        Item_2_ClickBtn.onClick.AddListener(() => EndTraining(2));
                        GetSprite(TrainingHeroing[i].heroPic, Item_2_IconImg.image);
                    }
                    else if (i == 3)
                    {
                        Item_3_ClickBtn.image.enabled = true;
                        GetSprite("Atlas/commom/btnTrue.png", Item_3_ClickBtn.image);
                        Item_3_SliderValue.fillAmount = 1;
                        Item_3_TimeText.text = "00:00";
                        Item_3_ClickBtnText.text = "完成训练";
                        Item_3_ClickBtn.onClick.RemoveAllListeners();
                        Item_3_IconImg.onClick.RemoveAllListeners();
                        Item_3_ClickBtn.onClick.AddListener(() => EndTraining(3));
                        GetSprite(TrainingHeroing[i].heroPic, Item_3_IconImg.image);
                    }
                    else if (i == 4)
                    {
                        Item_4_ClickBtn.image.enabled = true;
                        GetSprite("Atlas/commom/btnTrue.png", Item_4_ClickBtn.image);
                        Item_4_SliderValue.fillAmount = 1;
                        Item_4_TimeText.text = "00:00";
                        Item_4_ClickBtnText.text = "完成训练";
                        Item_4_ClickBtn.onClick.RemoveAllListeners();
                        Item_4_IconImg.onClick.RemoveAllListeners();
                        Item_4_ClickBtn.onClick.AddListener(() => EndTraining(4));
                        GetSprite(TrainingHeroing[i].heroPic, Item_4_IconImg.image);
                    }
                }

            }

        }
    }


    /// <summary>
    /// Registers the callback under the key TimeSecond, the key Hiding unregisters. Each tick
    /// updates the countdown of every slot Saver reports as training, then rebuilds all slots.
    /// </summary>
    void JIshiqi()
    {

        GameTimer.Instance.Register("TimeSecond", 1000, 0, delegate
        {
            // Skipped while the selection panel is open, so the rebuild cannot rebind slot buttons
            // between the first and second click.
            if (clickNum == 1)
            {
                return;
            }
            for (int j = 0; j < TrainingHeroing.Length; j++)
            {
                if (TrainingHeroing[j] != null && Saver.getTestDes(TrainingHeroing[j]).state == testState.testIng)
                {
                    // Remaining time is attributeEndTime minus now, in whatever unit
                    // Tools.GetNowTime uses. The bar shows the remaining fraction of AllTime; for
                    // example, 30 left of 120 gives 0.25, so the bar empties as training runs.
                    long time = TrainingHeroing[j].attributeEndTime - Tools.GetNowTime();

                    // When no time is left, the text and bar are not touched. The rebuild below
                    // switches the slot to finished once Saver reports testEnd.
                    if (time > 0)
                    {
                        if (j == 0)
                        {
                            Item_0_SliderValue.fillAmount = (float)time / (float)TrainingHeroing[j].AllTime;
                            Item_0_TimeText.text = BaseInstance<DataMag>.Instance.TimeTransformation(time);
                        }
                        if (j == 1)
                        {
                            Item_1_SliderValue.fillAmount = (float)time / (float)TrainingHeroing[j].AllTime;
                            Item_1_TimeText.text = BaseInstance<DataMag>.Instance.TimeTransformation(time);
                        }
                        if (j == 2)
                        {
                            Item_2_SliderValue.fillAmount = (float)time / (float)TrainingHeroing[j].AllTime;
                            Item_2_TimeText.text = BaseInstance<DataMag>.Instance.TimeTransformation(time);
                        }
                        if (j == 3)
                        {
                            Item_3_SliderValue.fillAmount = (float)time / (float)TrainingHeroing[j].AllTime;
                            Item_3_TimeText.text = BaseInstance<DataMag>.Instance.TimeTransformation(time);
                        }
                        if (j == 4)
                        {
                            Item_4_SliderValue.fillAmount = (float)time / (float)TrainingHeroing[j].AllTime;
                            Item_4_TimeText.text = BaseInstance<DataMag>.Instance.TimeTransformation(time);
                        }
                    }
                }

            }
            // Runs on every tick that is not skipped above, which is how a slot moves from
            // training to finished without any click.
            GetTrainingPlayer();
        }, false);
    }
}
