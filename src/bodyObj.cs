/*
 * Fills a hero cell in the scroll view. Init reads the hero's display data from
 * Saver.getHeroDesData, sets the tips and texts, awaits the portrait sprite and releases its
 * handle. It then rebinds the click so it opens UIHeroDes and broadcasts the hero on
 * "ShowUIHeroDesDandu".
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

public class bodyObj : MonoBehaviour
{
    [SerializeField] GameObject orderTip , starTip;
    [SerializeField] Text qualityText, roadText, nameText;
    [SerializeField] Image bodyImg;
    [SerializeField] Button btn;

    heroDesArg heroDes;
    public async void Init(bodyCellDataArg arg)
    {
        heroDes = Saver.getHeroDesData(arg.hero);
        orderTip.SetActive(heroDes.isOrder);
        starTip.SetActive(heroDes.isStar);
        qualityText.text = heroDes.heroScore;
        roadText.text = heroDes.simpleRoad;
        nameText.text = heroDes.heroName;
        var img = await UIHelper.loadT<Sprite>(heroDes.uiHeroPic);
        bodyImg.sprite = img.Result;
       UIHelper.ReleaseInstance(img);

        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowUIForms("UIHeroDes", "uilayer_1");
            Messenger.Broadcast<heroArg>("ShowUIHeroDesDandu", arg.hero);
        });
    }
}
