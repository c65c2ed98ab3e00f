/*
 * List entry that caches its Img4 child image in Awake and, in Init, loads the hero's uiheroPic
 * sprite into it asynchronously. Init is async void, so callers cannot await the load.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
public class FetterItem : ItemBase
{
    Image Img4;
    Text text_;
    private void Awake()
    {
        Img4 = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img4");
        text_ = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text1");
    }

    public override void SetIndex(int Index)
    {
    }

    public async void Init(heroInfo hero)
    {
        var Obje = await UIHelper.loadT<Sprite>(hero.uiheroPic);
        Img4.sprite = Obje.Result;
    }
}
