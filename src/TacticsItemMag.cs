/*
 * Skill icon inside a TacticsMag view. SetDataThis shows an AlredyGet's picture and level.
 * Pressing the icon asks the TacticsMag on the grandparent to show that skill's explanation, and
 * releasing it calls EndDragThis.
 */
using GameFrameWork;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

/// <summary>
/// 战法小头像
/// </summary>
public class TacticsItemMag : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    private Image Icon;
    private Text LevelText;

    private AlredyGet alredyGetThis;
    private TacticsMag tacticsMag;

    private void Awake()
    {
        Icon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Icon");
        LevelText = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text");

        // The TacticsMag must be on the grandparent when Awake runs; otherwise tacticsMag is null
        // and both pointer handlers throw.
        tacticsMag = transform.parent.parent.GetComponent<TacticsMag>();
    }
    public void SetDataThis(AlredyGet alredyGet)
    {
        alredyGetThis = alredyGet;
        GetSprite(alredyGet.skillInfo.pic + ".png", Icon);
        LevelText.text = "" + alredyGet.LevelNum;
    }
    public async Task<Sprite> GetSprite(string FillName, Image Img)
    {
        AsyncOperationHandle<Sprite> obj = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = obj.Result;
        return obj.Result;
    }
    public void OnDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Passes the AlredyGet stored by SetDataThis, which is null until SetDataThis has run.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        tacticsMag.SetDataSkillsExplanation(alredyGetThis);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        tacticsMag.EndDragThis();
    }
}
