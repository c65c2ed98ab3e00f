/*
 * Floating tip popup: each TipMessageData message sets its text, and each Display schedules the
 * TipsPanel form to close two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
using DG.Tweening;
/// <summary>
/// 漂浮提示面板
/// </summary>
public class TipPanelMag : BaseUIForm
{
    void Awake()
    {
        //初始化窗体类型
        CurrentUIType.UIForms_Type = UIFormType.Floating;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;
        //获取控件
        GetObjectThis();
    }
  

    public override void Display()
    {
        base.Display();
        //使用DOTween库延时关闭
        DOTween.Sequence().InsertCallback(2f, () =>
        {
            // The DOTween sequence serves only as a two-second delay, and every Display starts a
            // new one.
            UIManager.GetInstance().CloseUIForms("TipsPanel");
        });
    }

    Text TipiText;

    /// <summary>
    /// 获取控件
    /// </summary>
    private void GetObjectThis()
    {
        TipiText = base.gameObject.GetTheChildNodeComponetScripts<Text>("Text1");
        Messenger.AddListener<string>("TipMessageData", (str) =>
        {
            TipiText.text = str;
            // Turns literal backslash-n sequences in the message into real line breaks.
            TipiText.text= TipiText.text.Replace("\\n", "\n");
        });
    }


}
