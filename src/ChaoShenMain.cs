/*
 * Main menu form. Awake sets the display settings on CurrentUIType, then finds the child objects
 * by name and wires every button. Player, Scout and Train open other forms by name on "uilayer_1".
 * Start opens "PromotePanel_" only after a roster check. Shop, Sign, Rank, Task, Tactics and
 * Setting only broadcast a tip on "TipMessAgeEnd". Display restarts the background music each time
 * the form is shown.
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面
/// </summary>
public class ChaoShenMain : BaseUIForm
{
    /// <summary>
    /// Filled with every Image under the "Crowd" child, in hierarchy order. GetComponentsInChildren
    /// without arguments skips inactive objects.
    /// </summary>
    private Image[] CrowdImg;                       //人数
    private Button Btn_Shop;
    private Button Btn_Sign;
    private Button Btn_Rank;
    private Button Btn_Task;
    private Button Btn_Player;
    private Button Btn_Start;
    private Button Btn_Train;
    private Button Btn_Scout;
    private Button Btn_Tactics;
    private Button Btn_Setting;

    /// <summary>
    /// Awake runs once per instance, so the button listeners in GetObjectThis are added only once
    /// however often the form is shown.
    /// </summary>
    void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;//是否可返回;
        GetObjectThis();
    }
    public override void Display()
    {
        base.Display();
        // PlayMusic returns an IEnumerator that runs as a coroutine on this form, so it stops if
        // this object is disabled or destroyed.
        StartCoroutine(SoundManager.Instance.PlayMusic(0));
    }
    private void GetObjectThis()
    {
        // Every lookup goes by child name, so renaming "Crowd", "MiddlePanel", "DownPanel" or a
        // button holder in the prefab breaks it. Each button is the first Button found under its
        // named holder.
        GameObject CrowdGameObject = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Crowd").gameObject;
        CrowdImg = CrowdGameObject.GetComponentsInChildren<Image>();

        GameObject middleGameobject = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "MiddlePanel").gameObject;
        Btn_Shop = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(middleGameobject, "Shop").GetComponentInChildren<Button>();
        Btn_Sign = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(middleGameobject, "Sign").GetComponentInChildren<Button>();
        Btn_Rank = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(middleGameobject, "Rank").GetComponentInChildren<Button>();
        Btn_Task = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(middleGameobject, "Task").GetComponentInChildren<Button>();

        GameObject downGameobject = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "DownPanel").gameObject;
        Btn_Player = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Player").GetComponentInChildren<Button>();
        Btn_Start = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Start").GetComponentInChildren<Button>();
        Btn_Train = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Train").GetComponentInChildren<Button>();
        Btn_Scout = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Scout").GetComponentInChildren<Button>();
        Btn_Tactics = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Tactics").GetComponentInChildren<Button>();
        Btn_Setting = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(downGameobject, "Setting").GetComponentInChildren<Button>();
        Btn_Player.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().ShowUIForms("mainScene_UIHero", "uilayer_1");
        });
        Btn_Start.onClick.AddListener(delegate ()
        {
            // Start needs at least five entries in Saver.heroData. With four, it broadcasts the
            // tip and returns before IsMainTo is set, so PromotePanel_ never opens.
            if(Saver.heroData.Count < 5)
            {
                Messenger.Broadcast("TipMessAgeEnd", "选手不足,无法开始");
                return;
            }
            // IsMainTo is set on DataMag before ShowUIForms runs, so it is already true when
            // PromotePanel_ is displayed.
            BaseInstance<DataMag>.Instance.IsMainTo = true;
            UIManager.GetInstance().ShowUIForms("PromotePanel_", "uilayer_1");
        });
        Btn_Scout.onClick.AddListener(delegate ()
        {
            UIManager.GetInstance().ShowUIForms("mainScene_UIAstrology", "uilayer_1");
        });
        Btn_Train.onClick.AddListener(delegate ()
        {
           UIManager.GetInstance().ShowUIForms("TrainingPanel", "uilayer_1");
        });

        // Shop and the five buttons after it open no form; each only broadcasts the same tip
        // string.
        Btn_Shop.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
        Btn_Sign.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
        Btn_Rank.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
        Btn_Task.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
        Btn_Tactics.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
        Btn_Setting.onClick.AddListener(delegate ()
        {
            Messenger.Broadcast("TipMessAgeEnd", "功能开发中!敬请期待!");
        });
    }
}
