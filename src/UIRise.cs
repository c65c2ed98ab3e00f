/*
 * Fills the hero rise popup from Saver.boolRiseHero when a RiseHero message arrives and lets the
 * player confirm the rise. The confirm button appears only when the rise is possible. Confirming
 * applies the rise through Saver.riseHero and plays the rise animation, which OnShow hides again
 * on the next show.
 */
using Csv;
using GameFrameWork;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class UIRise : BaseUIForm
{
    /// <summary>
    /// Looked up by canRise with First, so it needs an entry for each canRise value that can occur,
    /// or First throws.
    /// </summary>
    [SerializeField] RiseDes[] panelDes;

    [SerializeField] Text textDes;
    [SerializeField] headObj head;
    [SerializeField] Text currQuality;
    [SerializeField] Text nextQuality;

    [SerializeField] Button sureBtn;
    [SerializeField] Button closeBtn;
    [SerializeField] animalTools animal;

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
        // UIHeroDes broadcasts this right after opening UIRisePanel.
        Messenger.AddListener<heroArg>("RiseHero", (her) =>
        {
            OnShow(her);
        });
    }

    public void OnShow(params object[] args)
    {
        foreach (var item in args)
        {
            if (item is heroArg)
            {
                heroArg arg = (heroArg)item;
                init(arg);
            }
        }
        animal.gameObject.SetActive(false);
    }

    void init(heroArg arg)
    {
        riseArg riseDes = Saver.boolRiseHero(arg);
        head.initHeroPic(riseDes.des.info, false, riseDes.des);
        head.setGrep(riseDes.canRise);
        textDes.text = panelDes.First(f => f.canRise == riseDes.canRise).des;
        heroDesArg des = Saver.getHeroDesData(arg);
        currQuality.text = riseDes.currRise.des;
        nextQuality.text = riseDes.nextRise.des;

        sureBtn.gameObject.SetActive(riseDes.canRise);
        // Listeners are cleared before adding, so each show leaves one handler per button holding
        // that show's riseDes and arg.
        sureBtn.onClick.RemoveAllListeners();
        sureBtn.onClick.AddListener(() =>
        {

            Saver.riseHero(riseDes);
            animal.gameObject.SetActive(true);
            animal.showPlay("animation", false, arg, 1);
        });
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseUIForms("UIRisePanel");
        });
    }
}
