/*
 * A hero card the player drags onto a lineup slot. SetIndex binds the card to
 * Saver.heroData[Index], and Init shows the total, flags, role text and picture, greying the card
 * when DataMag.CanSet rejects the hero. OnBeginDrag lifts the Img4 picture into an ancestor four
 * levels up so it follows the pointer. OnEndDrag puts it back and, if it was released over a
 * ReadyFightPlayerItem, hands the hero to that slot and broadcasts "ToJudgeBy". IsCanUp links the
 * three drag callbacks so a refused drag ignores the later events.
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class PlayerItemCandidade : ItemBase, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Image Img4; 
    private Image IconBg;
    private Image Img1;

    private Text AttackNum;
    private Transform ParentTop;

    private heroDesArg heroDes;
    private heroArg heroarg;
    private Text cornerText;

    /// <summary>
    /// Only a successful OnBeginDrag sets this true; OnDrag and OnEndDrag return at once while it
    /// is false.
    /// </summary>
    private bool IsCanUp = false;

    private GameObject CaptainIcon;
    private GameObject TheStarIcon;

    private void Awake()
    {
        Img4 = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img4");
        AttackNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text1");
        IconBg = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "IconBg");
        Img1 = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img1");

        cornerText = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "corner").GetComponentInChildren<Text>();
        CaptainIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "CaptainIcon").gameObject;
        TheStarIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "TheStarIcon").gameObject;
        IconBg.gameObject.SetActive(false);
    }
    public override void SetIndex(int Index)
    {
        heroarg = Saver.heroData[Index];
        Init(heroarg);
        // The picture is reparented to this ancestor during a drag so that it is no longer placed
        // within this item.
        ParentTop = transform.parent.parent.parent.parent;
        IsCanUp = false;
    }
    public async void Init(heroArg arg)
    {
        heroDes = Saver.getHeroDesData(arg);
        CaptainIcon.SetActive(heroDes.isOrder);
        TheStarIcon.SetActive(heroDes.isStar);

        // Sums attributeDic for keys 1 to 5; for example, values 10, 20, 30, 40 and 50 give 150.
        // Other keys are not counted.
        int num = 0;
        for (int i = 1; i < 6; i++)
        {
            num += arg.attributeDic[i];
        }
        AttackNum.text = "" + num;

        if (!BaseInstance<DataMag>.Instance.CanSet(heroDes))
        {
            Img4.material = Singleton<Game>.Instance.grepMat;
            Img1.material = Singleton<Game>.Instance.grepMat;
        }
        else
        {
            Img4.material = null;
            Img1.material = null;
        }

        AsyncOperationHandle<Sprite> obj = await UIHelper.loadT<Sprite>(heroDes.heroPic);
        // SetIndex stores heroarg before calling Init. If the card is bound to another hero while
        // the sprite loads, this result is dropped.
        if (arg != heroarg) return;
        IconBg.sprite = Img4.sprite = obj.Result;

        cornerText.text = heroDes.simpleRoad;
        IsCanUp = false;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!BaseInstance<DataMag>.Instance.CanSet(heroDes))
        {
            Messenger.Broadcast("TipMessAgeEnd", "与已上阵选手重复");
            return;
        }
        IsCanUp = true;
        Img4.transform.parent = ParentTop;
        // Being last among siblings makes the picture draw over the other children of ParentTop.
        Img4.transform.SetAsLastSibling();
        IconBg.gameObject.SetActive(true);
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!IsCanUp)
        {
            return;
        }
        Vector3 worldPoint = UIManager.GetInstance().UIcamera.ScreenToWorldPoint(Input.mousePosition);
        Img4.transform.position = new Vector2(worldPoint.x, worldPoint.y);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!IsCanUp)
        {
            return;
        }
        IconBg.gameObject.SetActive(false);
        // The picture returns under this item at its local origin before any drop check, so it
        // comes back even when the pointer is over nothing.
        Img4.transform.parent = transform;
        Img4.transform.localPosition = Vector3.zero;

        if (!eventData.pointerEnter)                        //如果拖拽结束时，鼠标未选中任何对象
        {
            return;
        }
        ReadyFightPlayerItem readyFightPlayerItem = eventData.pointerEnter.GetComponentInParent<ReadyFightPlayerItem>();
        if (readyFightPlayerItem)
        {
            // When IsHaveNomalPos is true, the hero is accepted only into an empty slot or one
            // whose hero has the same simpleRoad. Otherwise the tip is broadcast and the slot
            // keeps its hero.
            if (!BaseInstance<DataMag>.Instance.IsHaveNomalPos(heroDes))
            {
                readyFightPlayerItem.Setdata(heroarg);
                Messenger.Broadcast("ToJudgeBy");
            }
            else
            {
                if (readyFightPlayerItem.heroDesArgGet()==null || heroDes.simpleRoad == readyFightPlayerItem.heroDesArgGet().simpleRoad)
                {
                    readyFightPlayerItem.Setdata(heroarg);
                    Messenger.Broadcast("ToJudgeBy");
                }
                else
                {
                    Messenger.Broadcast("TipMessAgeEnd", "与已上阵选手位置重复");
                }
            }
        }
        IsCanUp = false;
    }
}
