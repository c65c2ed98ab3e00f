/*
 * Defines the enums and UIType settings that describe a UI form, and a MonoBehaviour base for
 * forms. Display and Hiding only activate or deactivate the form's GameObject; they are virtual so
 * derived forms can extend them.
 */
using UnityEngine;

namespace GameFrameWork
{
    /// <summary>窗体类型</summary>
    public enum UIFormType { Normal, Fixed, PopUp, Floating }

    /// <summary>窗体显示方式</summary>
    public enum UIFormShowMode { Normal, ReverseChange, HideOther }

    /// <summary>窗体透明度(能否穿透)</summary>
    public enum UIFormLucenyType { Lucency, Translucence, ImPenetrable, Pentrate }

    /// <summary>窗体显示动画</summary>
    public enum UIShowAnimaType { Ordinary }

    /// <summary>
    /// Defaults: Normal type, Normal show mode, Lucency, the Ordinary animation and no back
    /// navigation.
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucency;
        public UIShowAnimaType UIForm_Tween = UIShowAnimaType.Ordinary;
        public bool UI_IsCanBack = false;
    }

    /// <summary>
    /// UI窗体基类
    /// </summary>
    public class BaseUIForm : MonoBehaviour
    {
        /// <summary>
        /// Each form starts with its own UIType, so changing one form's settings leaves the others
        /// alone unless the same UIType object is assigned to several forms.
        /// </summary>
        private UIType _CurrentUIType = new UIType();

        public UIType CurrentUIType
        {
            get { return _CurrentUIType; }
            set { _CurrentUIType = value; }
        }

        /// <summary>显示</summary>
        public virtual void Display()
        {
            gameObject.SetActive(true);
        }

        /// <summary>隐藏</summary>
        public virtual void Hiding()
        {
            gameObject.SetActive(false);
        }
    }
}
