/*
 * Hero button in the training list. SetIndex binds it to Saver.heroData[Index], checks the hero's
 * state through Saver.getTestDes and sets the button's click action to match. Init then shows the
 * captain and star flags, the picture and the role text.
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class TrainHeroItem : ItemBase
{
    private Image BgImg;
    private Text text_;

    private heroDesArg heroDes;
    private heroArg heroarg;
    private Button button;

    private heroTestDes heroTestDes;

    private GameObject CaptainIcon;
    private GameObject star;

    private void Awake()
    {
        BgImg = transform.GetComponent<Image>();
        text_ = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "locationText");
        button = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "Icon");

        CaptainIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "captain").gameObject;
        star = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "star").gameObject;

}
    public override void SetIndex(int Index)
    {
        heroarg = Saver.heroData[Index];

        // SetIndex can run again on the same item, so old listeners are removed first; otherwise
        // each call would add another click action.
        button.onClick.RemoveAllListeners();

        heroTestDes = Saver.getTestDes(heroarg);
        // Any nonzero state turns the card black, and a click only broadcasts the tip. State 0
        // turns the card white, and a click broadcasts "TrainingHeroClick".
        if (heroTestDes.state != 0)
        {
            BgImg.color = Color.black;
            button.onClick.AddListener(() =>
            {
                Messenger.Broadcast("TipMessAgeEnd","该选手训练中");
            });
        }
        else
        {
            BgImg.color = Color.white;
            button.onClick.AddListener(() =>
            {
                // The lambda reads SetClickIndex, heroarg and the button sprite when it is
                // clicked, so it sends the values current at that moment.
                Messenger.Broadcast("TrainingHeroClick", BaseInstance<DataMag>.Instance.SetClickIndex ,heroarg, button.image.sprite);        //当前位置  选手属性  选手图片
            });
        }
        Init(heroarg);
    }
    public async void Init(heroArg arg)
    {
        heroDes = Saver.getHeroDesData(arg);
        CaptainIcon.SetActive(heroDes.isOrder);
        star.SetActive(heroDes.isStar);
        AsyncOperationHandle< Sprite > obj = await UIHelper.loadT<Sprite>(heroDes.heroPic);
        // Drops the loaded sprite if SetIndex bound the item to another hero during the load.
        if (arg != heroarg) return;
        button.image.sprite = obj.Result;
        text_.text = heroDes.simpleRoad;
    }

}
