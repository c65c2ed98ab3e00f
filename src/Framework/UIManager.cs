/*
 * A singleton that shows and hides UI forms. The first time ShowUIForms sees a name, it loads
 * "UIForms/<name>.prefab" synchronously through Addressables, clones it under a named layer of a
 * root "Canvas" object, and caches its BaseUIForm. Every call then moves the form to the front and
 * calls Display. CloseUIForms calls Hiding only on a cached, live, active form.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace GameFrameWork
{
    /// <summary>
    /// UI管理器: 窗体预设在 "UIForms/窗体名.prefab",第一次显示时同步加载并克隆到指定层级下
    /// </summary>
    public class UIManager
    {
        private static UIManager instance;
        private Transform canvas;
        private readonly Dictionary<string, BaseUIForm> allUIForms = new Dictionary<string, BaseUIForm>();

        public Camera UIcamera { get { return Camera.main; } }

        public static UIManager GetInstance()
        {
            // !instance.canvas uses Unity's object truth test, so a destroyed canvas builds a new
            // manager with an empty form cache.
            if (instance == null || !instance.canvas) instance = new UIManager();
            return instance;
        }

        private UIManager()
        {
            // A plain GameObject named Canvas; no Canvas component is added here.
            canvas = new GameObject("Canvas").transform;
        }

        private Transform GetLayer(string layerName)
        {
            // Find looks only at direct children of the canvas, so layers stay one level deep.
            Transform layer = canvas.Find(layerName);
            if (layer == null)
            {
                layer = new GameObject(layerName).transform;
                layer.SetParent(canvas, false);
            }
            return layer;
        }

        /// <summary>显示窗体</summary>
        public void ShowUIForms(string uiFormName, string layerName)
        {
            // !form catches a cached form whose object was destroyed, so it is loaded again.
            if (!allUIForms.TryGetValue(uiFormName, out BaseUIForm form) || !form)
            {
                // WaitForCompletion blocks the calling thread until the prefab is loaded.
                GameObject prefab = Addressables.LoadAssetAsync<GameObject>("UIForms/" + uiFormName + ".prefab").WaitForCompletion();
                if (prefab == null) return;
                GameObject go = Object.Instantiate(prefab, GetLayer(layerName));
                go.name = uiFormName;
                form = go.GetComponent<BaseUIForm>();
                allUIForms[uiFormName] = form;
            }
            // The last sibling draws above the other forms in its layer.
            form.transform.SetAsLastSibling();
            form.Display();
        }

        /// <summary>关闭窗体(未打开时无事发生)</summary>
        public void CloseUIForms(string uiFormName)
        {
            if (allUIForms.TryGetValue(uiFormName, out BaseUIForm form) && form && form.gameObject.activeSelf)
            {
                form.Hiding();
            }
        }
    }
}
