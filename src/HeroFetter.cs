/*
 * Lays out one card per ByInformation entry along a horizontal ScrollRect whose content width
 * grows to fit the cards. Assigning setheroDesArg destroys the previous cards, then picks a prefab
 * by hero count (2 to 5) and places it by a running slot count. It fills each card's hero icons
 * asynchronously, writes Infoindex into its Text and the part before the first colon into Tittle.
 * Card dimensions come from Hight and Wight, which Awake computes once from the scroll view's
 * height.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.UI;
public class HeroFetter : BaseMonoInstance<HeroFetter>
{

    public GameObject GameObg_0;
    public GameObject GameObg_1;
    public GameObject GameObg_2;
    public GameObject GameObg_3;
    List<ByInformation> heroDesArgs;
    ScrollRect scrollRect;
    RectTransform MyScrollContent;
    float Hight;
    float Wight;
    protected override void Awake()

    {
        base.Awake();
        scrollRect = transform.GetComponentInChildren<ScrollRect>();
        MyScrollContent = scrollRect.content;

        // A slot is half of 1.6363636 card heights wide, and the card height is 110/127 of the
        // view's height. A view 127 units tall gives Hight 110 and Wight 90.
        Hight = scrollRect.GetComponent<RectTransform>().rect.height * (110f / 127f);
        Wight = 1.6363636f * Hight / 2;
    }
    private void OnEnable()
    {
        // Only the counters are reset here; the existing cards stay until the next assignment.
        count = 0;
        indexOfPlayer = 0;
    }
    int count;
    int indexOfPlayer;
    Vector2 vec;
    StringBuilder sb;

    public List<ByInformation> setheroDesArg { get { return heroDesArgs; } 
        set 
        {
            ClearGam();
            indexOfPlayer = 0;
            count =  0;
            heroDesArgs = value;
            for (int i = 0; i < heroDesArgs.Count; i++)
            {
                GameObject go=null;
                // count is the number of slots already used, so a card of n slots is centred at
                // (n/2 + count) * Wight. After a two-hero card (count 2), a three-hero card sits
                // at 3.5 * Wight. Entries with fewer than 2 or more than 5 heroes leave go null,
                // get no card and use no slots.
                if (heroDesArgs[i].heroArgs.Count == 2)
                {
                    vec = new Vector2( Wight + count * Wight, 0);
                    count +=  2;
                    go = Instantiate(GameObg_0, MyScrollContent.transform);
                    go.transform.localPosition = vec;
                }
                else if(heroDesArgs[i].heroArgs.Count == 3)
                {
                     vec = new Vector2( Wight*1.5f + count * Wight, 0);
                    count += 3;
                    go = Instantiate(GameObg_1, MyScrollContent.transform);
                    go.transform.localPosition = vec;
                }
                else if (heroDesArgs[i].heroArgs.Count == 4)
                {
                    vec = new Vector2( Wight*2 + count * Wight, 0);
                    count += 4;
                    go = Instantiate(GameObg_2, MyScrollContent.transform);
                    go.transform.localPosition = vec;
                }
                else if (heroDesArgs[i].heroArgs.Count == 5)
                {
                    vec = new Vector2( Wight*2.5f + count * Wight, 0);
                    count += 5;
                    go = Instantiate(GameObg_3, MyScrollContent.transform);
                    go.transform.localPosition = vec;
                }
                sb = new StringBuilder();
               if (go!=null)
                {
                    // Covers every child except the last two and indexes heroArgs by child
                    // position. A prefab must therefore have no more such children than the entry
                    // has heroes. GetSprite is not awaited, so icons appear as their loads finish.
                    for (int j = 0; j < go.transform.childCount-2; j++)
                    {
                        GetSprite(heroDesArgs[i].heroArgs[j].heroPic,
                        go.transform.GetChild(j).Find("Icon").
                        GetComponent<Image>());
                    }
                    sb.Append(heroDesArgs[i].Infoindex);
                    go.transform.Find("Text").GetComponent<Text>().text = sb.ToString();
                    go.transform.Find("Tittle").GetComponent<Text>().text = sb.ToString().Split(':')[0];
           
                }
               
            }
            // Width is the total slot count times Wight, so the scroll range matches the cards.
            MyScrollContent.sizeDelta = new Vector2(Wight * count, 0);
        }
    }
    
    public async Task<Sprite> GetSprite(string FillName, Image Img)
    {
        var Obje = await UIHelper.loadT<Sprite>(FillName);

        Img.sprite = Obje.Result;
        return Obje.Result;
    }


    public void ClearGam()
    {
        int childCount = MyScrollContent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Always removes child 0: DestroyImmediate detaches it at once, the next child moves
            // to index 0, and the loop runs exactly the original count.
            DestroyImmediate(MyScrollContent.GetChild(0).gameObject);
        }
    }

    private void OnDisable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
