/*
 * A lineup slot that receives heroes dropped by PlayerItemCandidade. Setdata stores a heroArg,
 * looks up its heroDesArg through Saver and refreshes the view. Id, heroDesArgGet and GetFetters
 * expose the slot's hero and give 0 or null when the slot is empty. ClearData empties the data,
 * and chushihua resets the visible text, picture and total.
 */
using GameFrameWork;
using System.Collections.Generic;
using TableTool;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;


public class ReadyFightPlayerItem : MonoBehaviour
{
    private Image ImageIcon;
    private Text AttackText;
    private heroArg heroarg;
    private heroDesArg heroDes;

    public int AttackNum;
    private Text cornerText;

    private GameObject CaptainIcon;
    private GameObject TheStarIcon;

    private void Awake()
    {
        ImageIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img4");
        AttackText = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text1");
        cornerText = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "corner").GetComponentInChildren<Text>();

        CaptainIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "CaptainIcon").gameObject;
        TheStarIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "TheStarIcon").gameObject;

        TheStarIcon.SetActive(false);
        CaptainIcon.SetActive(false);
    }
    public void Setdata(heroArg heroDe)
    {
        heroarg = heroDe;
        heroDes = Saver.getHeroDesData(heroarg);
        Init();
    }
    public heroDesArg heroDesArgGet()
    {
        return heroDes;
    }
    public int Id()
    {
        // 0 stands for an empty slot.
        if(heroarg == null)
        {
            return 0;
        }
        else
        {
            return heroarg.id;
        }
    } 
    /// <summary>
    /// Clears only the data and the two flag icons. The picture, corner text and total stay until
    /// chushihua runs.
    /// </summary>
    public void ClearData()
    {
        heroDes = null;
        heroarg = null;
        TheStarIcon.SetActive(false);
        CaptainIcon.SetActive(false);
    }
    public List<heroInfo[]> GetFetters()
    {
        if (heroDes == null)
        {
            return null;
        }
        else
        {
            return heroDes.fetters;
        }
    }
    public string[] GetStrList()
    {
        return heroDes.fettersDes;
    }
    public async void Init()
    {
        // The hero is captured before the await. If Setdata or ClearData changes heroarg during
        // the load, the result is dropped and the view is left to the newer call.
        heroArg arg = heroarg;
        AsyncOperationHandle<Sprite> obj = await UIHelper.loadT<Sprite>(heroarg.heroPic);
        if (arg != heroarg) return;

        CaptainIcon.SetActive(heroDes.isOrder);
        TheStarIcon.SetActive(heroDes.isStar);

        cornerText.text = heroDes.simpleRoad;
        ImageIcon.enabled = true;
        ImageIcon.sprite = obj.Result;
        AttackNum = 0;
        // AttackNum is reset, then summed over attributeDic keys 1 to 5. This is the same total
        // the candidate card computes.
        for (int i = 1; i < 6; i++)
        {
            AttackNum += heroarg.attributeDic[i];
        }
        AttackText.text = "" + AttackNum;
    }


    public void chushihua()
    {
        cornerText.text = "";
        AttackText.text = "0";
        ImageIcon.enabled = false;
        AttackNum = 0;
    }

    void Start()
    {
    }
    void Update()
    {
    }
}
