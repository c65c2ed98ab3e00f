/*
 * Talent panel that shows one TacticsItemMag per entry in AllBuildMag's SkillLevel list, plus a
 * detail box for a chosen skill. onEnAbleThis looks up the children on first use, activates items
 * up to the list length, and hides the remaining items along with the detail box.
 * SetDataSkillsExplanation fills the box from an AlredyGet and loads its icon asynchronously, and
 * EndDragThis hides the box again.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
using System.Threading.Tasks;
using UnityEngine.AddressableAssets;
public class TacticsMag: MonoBehaviour
{
    private TacticsItemMag[] tacticsItemMag;
    private GameObject SkillsExplanation;

    private Text Tittle;//标题
    private Image Icon;//图片
    private Text Describe;//描述
    private Text  Buff;//向下加属性
    private Text Leveltext;//天赋等级
    /// <summary>
    /// Runs only while tacticsItemMag is still null, so the lookups happen once.
    /// SetDataSkillsExplanation and EndDragThis rely on these fields, so onEnAbleThis has to run
    /// before them.
    /// </summary>
    private void Awake_THis()
    {

         Transform trans = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Content");
        tacticsItemMag = trans.GetComponentsInChildren<TacticsItemMag>();

        SkillsExplanation = transform.Find("Content/SkillsExplanation").gameObject;

        Tittle = UnityHelper.GetTheChildNodeComponetScripts<Text>(SkillsExplanation, "Tittle");
        Icon= UnityHelper.GetTheChildNodeComponetScripts<Image>(SkillsExplanation, "Icon");
        Describe = UnityHelper.GetTheChildNodeComponetScripts<Text>(SkillsExplanation, "Describe");
        Buff = UnityHelper.GetTheChildNodeComponetScripts<Text>(SkillsExplanation, "Buff");
        Leveltext = UnityHelper.GetTheChildNodeComponetScripts<Text>(SkillsExplanation, "Level");

    }


    public void onEnAbleThis()
    {

        if (tacticsItemMag == null)
        {
            Awake_THis();
        }
        for (int i = 0; i < tacticsItemMag.Length; i++)
        {
            // Items beyond SkillLevel.Count are hidden, and SkillLevel entries beyond the number
            // of items are not shown.
            if (i < AllBuildMag.Instance.SkillLevel.Count)
            {
                tacticsItemMag[i].gameObject.SetActive(true);

                tacticsItemMag[i].SetDataThis(AllBuildMag.Instance.SkillLevel[i]);
                 
            }
            else
            {
               
                tacticsItemMag[i].gameObject.SetActive(false);
            }
        }
        SkillsExplanation.SetActive(false);
    }

    public  void SetDataSkillsExplanation(AlredyGet alredyGet)
    {
        SkillsExplanation.SetActive(true);
        Tittle.text = alredyGet.skillInfo.name;
        Describe.text = alredyGet.skillInfo.des1;
        Buff.text = alredyGet.skillInfo.des2;
        // A LevelNum of 3 shows LV3.
        Leveltext.text = "LV" + alredyGet.LevelNum;
       // ".png" is appended to the pic name to form the load key. The task is not awaited, so the
       // previous icon stays until loading finishes.
       GetSprite(alredyGet.skillInfo.pic+".png", Icon);
    }

    public void EndDragThis()
    {
        SkillsExplanation.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
       
    }

    public async Task<Sprite> GetSprite(string FillName, Image Img)
    {
        var Obje = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = Obje.Result;
        return Obje.Result;
    }
    
}
