/*
 * Drives a live commentary panel: every three seconds of frame time, Update picks one of the
 * player items as the speaker and shows a broadcast line picked at random from the config. Stedata
 * marks only that speaker as talking, sets the text, and re-initialises every item from DataMag's
 * hero list. OnEnable restarts the three-second wait.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;
public class LiveMag : MonoBehaviour
{
    private GamePlayerItemMag[] gamePlayerItemMags;
    private Text TalkText;
    private int[] IndexArray;
    private bool israndom;
    private float numTime;

    private void Awake()
    {
        gamePlayerItemMags = GetComponentsInChildren<GamePlayerItemMag>();
        TalkText = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Talking").GetComponentInChildren<Text>();
        IndexArray = new int[gamePlayerItemMags.Length];
    }

    private void OnEnable()
    {
        numTime = 0;
    }

    /// <summary>
    /// Maps the five labels to 0 through 4; any other string, including null, gives 0.
    /// </summary>
    public int Road(string str)
    {
        int num=0;
        switch (str)
        {
            case "上":
                num = 0;
                break;
            case "中":
                num = 1;
                break;
            case "下":
                num = 2;
                break;
            case "辅":
                num = 3;
                break;
            case "野":
                num = 4;
                break;

        }
        return num;
    }

   public  void Stedata(int index,string Str)
    {
        numTime = 0;
        for (int i = 0; i < gamePlayerItemMags.Length; i++)
        {
            if(i==index)
            {
                gamePlayerItemMags[i].IsTalking = true;
            }
            else
            {
                gamePlayerItemMags[i].IsTalking = false;
            }
         
        }
        TalkText.text = Str;
        for (int i = 0; i < gamePlayerItemMags.Length; i++)
        {
            // DataMag's hero list needs at least as many entries as there are player items, and
            // each entry's heroPic string is also what gets passed to Road.
            gamePlayerItemMags[i].Init(DataMag.Instance.SetheroDesArgs[i].heroPic);
            IndexArray[i] = Road(DataMag.Instance.SetheroDesArgs[i].heroPic);
        }
       
    }

   

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        numTime += Time.deltaTime;
        if (numTime > 3)
        {
            numTime = 0;
            // Random.Range with int arguments excludes its maximum, so speakers are 0 to 4 and
            // config ids 31 to 36. An index that matches no item leaves every item silent.
            Stedata(Random.Range(0, 5), TheLive.Instance.GetBroadcastContentConfg(Random.Range(31, 37)).TheTextContent);
        }
       
    }
}
