/*
 * Tournament bracket popup. Display rebuilds the bracket from saved keys: GameLevelNum gives the
 * level and the matches already played in its group of four, NextGroup_ gives the page,
 * TeamIsCan_{level} holds random 0/1 winner picks and Teamname_{page} holds random name indexes,
 * the last two created on first use. Played columns are filled from the left edge and mirrored
 * from the right edge, unplayed ones are cleared, and ISVictor_ decides the button text, the next
 * opponent written to DataMag.EnemyTeamname and what the start button does. DataMag.IsMainTo
 * suppresses the result tip and victory animation for one Display.
 */
using GameFrameWork;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;
/// <summary>
///进阶对战挑战面板
/// </summary>
public class PromotePanelMag : BaseUIForm
{
    Animator VictoryAnGam;

    Button LeftBtn, RightBtn, CloseBtn, StartBtn;
    Text StartText;
    GameObject[] gameObjects;
    Image[] images;
    Text[] texts;
    //LinesArray 线段，ImgsArray 背景底条，TextsArray 玩家名字
    List<GameObject[]> LinesArray;
    /// <summary>
    /// The three lists are filled together in GetObjectThis, so index k names the same bracket
    /// column in each and their Counts are equal; Display relies on this when it mixes
    /// TextsArray.Count and LinesArray.Count.
    /// </summary>
    List<Image[]> ImgsArray;
    List<Text[]> TextsArray;

    Text tittle;
    //判断是否是进入下关
    bool IsNextGame;
    //判断当前比赛是第几个
    int PageNum;
    //判断是否是添加羁绊提醒窗口
    bool IsNextPage;
    private void Awake()
    {
        //初始化窗体类型
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        CurrentUIType.UI_IsCanBack = true;
        //获取控件
        GetObjectThis();
    }
    /// <summary>
    /// 获取控件
    /// </summary>
    private void GetObjectThis()
    {
        GameObject MaintTack = base.gameObject.GetTheChildNodeComponetScripts<RectTransform>("MainTask").gameObject;
        tittle = base.gameObject.GetTheChildNodeComponetScripts<Text>("Text1");

        //点比赛
        LeftBtn = base.gameObject.GetTheChildNodeComponetScripts<Button>("Img1");
        RightBtn=base.gameObject.GetTheChildNodeComponetScripts<Button>("Img2");

        GameObject DownGam = base.transform.Find("DownButton").gameObject;
        RectTransform Button1 = DownGam.GetTheChildNodeComponetScripts<RectTransform>("Button1");
        RectTransform Button2 = DownGam.GetTheChildNodeComponetScripts<RectTransform>("Button2");
        CloseBtn = Button1.GetComponentInChildren<Button>();
        StartBtn = Button2.GetComponentInChildren<Button>();
        StartText = Button2.GetComponentInChildren<Text>();

        VictoryAnGam = base.gameObject.GetTheChildNodeComponetScripts<Animator>("VictoryAn");
        Transform pathContent = base.transform.Find("Path/Content");

        LinesArray = new List<GameObject[]>();
        ImgsArray = new List<Image[]>();
        TextsArray = new List<Text[]>();
        // Columns start at child index 2 of Path/Content, so the first two children stay out of
        // the arrays; from each slot in a column the Path line, Text1 name and Name background are
        // taken in the same order.
        for (int i = 2; i < pathContent.childCount; i++)
        {
            Transform round = pathContent.GetChild(i);
            images = new Image[round.childCount];
            gameObjects = new GameObject[round.childCount];
            texts = new Text[round.childCount];
            for (int j = 0; j < texts.Length; j++)
            {
                GameObject gameObject = round.GetChild(j).gameObject;
                gameObjects[j] = gameObject.GetTheChildNodeComponetScripts<Image>("Path").gameObject;
                texts[j] = gameObject.GetTheChildNodeComponetScripts<Text>("Text1");
                images[j] = gameObject.GetTheChildNodeComponetScripts<Image>("Name");
            }
            LinesArray.Add(gameObjects);
            ImgsArray.Add(images);
            TextsArray.Add(texts);
        }
        //挑战区域
       StartBtn.onClick.AddListener(() =>
        {

            if (IsNextGame)
            {
                //如果是下关游戏
                if (IsNextPage)
                {
                    BaseInstance<DataMag>.Instance.IsMainTo = true;

                    // A finished group moves on: NextGroup_ is advanced and the bracket redrawn,
                    // with IsMainTo set so that the redraw shows no tip or animation.
                    UserFileData.GetInstance().SetIntForKey("NextGroup_", PageNum + 1);
                    //重载Promotion
                    Display();
                }
                else
                {

                    UIManager.GetInstance().CloseUIForms("PromotePanel_");
                    UIManager.GetInstance().ShowUIForms("GoOutToFight", "uilayer_1");
                }
            }
            else
            {
                //存储数据否决上一关
                BaseInstance<DataMag>.Instance.IsMainTo = true;
                // After a loss the group restarts: ISVictor_ becomes true, GameLevelNum drops to
                // the group's first level (page 2 gives level 8) and this page gets fresh opponent
                // names.
                UserFileData.GetInstance().SetBoolForKey("ISVictor_", true);
                UserFileData.GetInstance().SetIntForKey("GameLevelNum", PageNum * 4);

                List<int> pickedNames = new List<int>();
                string chashDataKey = "";
                // Draws 15 different indexes from 0 to 19, redrawing on repeats, and appends each
                // with a trailing underscore; with 15 of 20 values needed there is always an
                // unused one left.
                for (int i = 0; i < 15; i++)
                {
                    int indexj = UnityEngine.Random.Range(0, 20);
                    while (pickedNames.Contains(indexj))
                    {
                        indexj = UnityEngine.Random.Range(0, 20);
                    }
                    pickedNames.Add(indexj);

                    chashDataKey += $"{indexj}_";
                }
                UserFileData.GetInstance().SetStringForKey($"Teamname_{PageNum}", chashDataKey);

                Display();
            }
        });
        //关闭区域
       CloseBtn.onClick.AddListener(() =>
       {
           UIManager.GetInstance().CloseUIForms("PromotePanel_");
       });
        GetSprite("Atlas/PublicSprites/黄底条.png", ImgsArray[0][0]);
    }

    //显示调用
    public override void Display()
    {
        base.Display();
        VictoryAnGam.gameObject.SetActive(false);


        IsNextPage = false;
        int gameLevelNum = UserFileData.GetInstance().GetIntForKey("GameLevelNum", 0);
        IsNextGame = UserFileData.GetInstance().GetBoolForKey("ISVictor_");
        // Winner picks are made once per level: eight random 0 or 1 values, where 0 picks the
        // first and 1 the second entry of a pair.
        if (String.IsNullOrEmpty(UserFileData.GetInstance().GetStringForKey($"TeamIsCan_{gameLevelNum}")))
        {
            string chashDataKey = "";
            for (int j = 0; j < 8; j++)
            {
                int indexj = UnityEngine.Random.Range(0, 2);
                chashDataKey += $"{indexj}_";
            }
            UserFileData.GetInstance().SetStringForKey($"TeamIsCan_{gameLevelNum}", chashDataKey);
        }
        tittle.text = BaseInstance<TheMainNumerical>.Instance.GetBroadcastContentConfg(gameLevelNum).LevelName;
        // num is the count of matches already played in the current group of four; level 6 gives
        // 2.
        int num = gameLevelNum % 4;
        // The trailing underscore leaves one empty last element, so eight picks become nine
        // entries and the right half's start, winnerSides.Length / 2, is 4.
        String[] winnerSides = UserFileData.GetInstance().GetStringForKey($"TeamIsCan_{gameLevelNum}").Split('_');

        PageNum = UserFileData.GetInstance().GetIntForKey("NextGroup_", 0);
        if (String.IsNullOrEmpty(UserFileData.GetInstance().GetStringForKey($"Teamname_{PageNum}")))
        {
            List<int> pickedNames = new List<int>();
            string chashDataKey = "";
            for (int i = 0; i < 15; i++)
            {
                int indexj = UnityEngine.Random.Range(0, 20);
                while (pickedNames.Contains(indexj))
                {
                    indexj = UnityEngine.Random.Range(0, 20);
                }
                pickedNames.Add(indexj);

                chashDataKey += $"{indexj}_";
            }
            UserFileData.GetInstance().SetStringForKey($"Teamname_{PageNum}", chashDataKey);
        }
        // Name indexes 0 to 6 fill the first column after the player's slot 0, and indexes from 7
        // fill the last column, so that column can use at most eight of the fifteen stored names.
        String[] names = UserFileData.GetInstance().GetStringForKey($"Teamname_{PageNum}").Split('_');
        TextsArray[0][0].text = UserFileData.GetInstance().GetStringForKey("GamePlayerName");
        for (int j = 1; j < TextsArray[0].Length; j++)
        {
            TextsArray[0][j].text = BaseInstance<TeamName>.Instance.GetName(int.Parse(names[j - 1]));
        }
        for (int j = 0; j < TextsArray[TextsArray.Count - 1].Length; j++)
        {
            TextsArray[TextsArray.Count - 1][j].text = BaseInstance<TeamName>.Instance.GetName(int.Parse(names[j + 7]));
        }

        //判断是否是最后一个对手
        if (gameLevelNum != 0 && num == 0 && PageNum * 4 != gameLevelNum)
        {
            // The level is a multiple of 4 but past this page's first level, so the group was just
            // finished and all three earlier rounds are drawn as played; level 4 on page 0 gives
            // num 3.
            num = 3;
        }
        //填充已进行的比赛
        for (int j = 0; j < num; j++)
        {
            // From the second round on, the player's name is carried into this column and the
            // player's winning line replaces the losing one.
            if (j > 0)
            {
                TextsArray[j][0].text = TextsArray[j - 1][0].text;
                LinesArray[j - 1][1].SetActive(false);
                LinesArray[j - 1][0].SetActive(true);
            }
            for (int j1 = 2; j1 < LinesArray[j].Length; j1 += 2)
            {
                GetSprite("Atlas/PublicSprites/黄底条.png", ImgsArray[j][0]);
                int indexs0 = int.Parse(winnerSides[j1 / 2 - 1]);
                LinesArray[j][j1 + indexs0].SetActive(true);
                if (indexs0 == 0)
                {
                    LinesArray[j][j1 + indexs0 + 1].SetActive(false);
                }
                else
                {
                    LinesArray[j][j1 + indexs0 - 1].SetActive(false);
                }
                TextsArray[j + 1][j1 / 2].text = TextsArray[j][j1 + int.Parse(winnerSides[j1 / 2 - 1])].text;
            }

            // The right half is drawn from the outside in with picks from winnerSides[4] on:
            // column Count-j-1 gets its winning lines lit, and the winners' names go into column
            // Count-j-2, whose first slot gets the blue bar.
            for (int j1 = 0; j1 < TextsArray[TextsArray.Count - j - 2].Length; j1++)
            {
                int indexs0 = int.Parse(winnerSides[winnerSides.Length / 2 + j1]);
                LinesArray[TextsArray.Count - j - 1][j1 * 2 + indexs0].SetActive(true);
                if (indexs0 == 0)
                {
                    LinesArray[TextsArray.Count - j - 1][j1 * 2 + indexs0 + 1].SetActive(false);
                }
                else
                {
                    LinesArray[TextsArray.Count - j - 1][j1 * 2 + indexs0 - 1].SetActive(false);
                }
                TextsArray[LinesArray.Count - j - 2][j1].text = TextsArray[LinesArray.Count - j - 1][j1 * 2 + indexs0].text;
                GetSprite("Atlas/PublicSprites/蓝底条.png", ImgsArray[LinesArray.Count  - j - 2][0]);
            }
        }

        //未进行的比赛清空
        for (int j = num; j < 4; j++)
        {
            // Unplayed rounds are wiped on both halves, lines hidden, names blanked and bars set
            // to blue, for columns num to 3 on the left and their mirror columns on the right.
            for (int j1 = 0; j1 < LinesArray[j].Length; j1++)
            {
                LinesArray[j][j1].SetActive(false);
            }
            for (int j1 = 0; j1 < TextsArray[j + 1].Length; j1++)
            {
                TextsArray[j + 1][j1].text = "";
                GetSprite("Atlas/PublicSprites/蓝底条.png", ImgsArray[j + 1][j1]);
            }

            for (int j1 = 0; j1 < TextsArray[TextsArray.Count - j - 2].Length; j1++)
            {
                TextsArray[TextsArray.Count - j - 2][j1].text = "";
                GetSprite("Atlas/PublicSprites/蓝底条.png", ImgsArray[TextsArray.Count  - j - 2][j1]);
            }

            for (int j1 = 0; j1 < LinesArray[LinesArray.Count - j - 1].Length; j1++)
            {
                LinesArray[LinesArray.Count - j - 1][j1].SetActive(false);
            }
        }

        if (gameLevelNum != 0)
        {
            if (IsNextGame)
            {
                if (!BaseInstance<DataMag>.Instance.IsMainTo)
                {
                    Messenger.Broadcast<string>("TipMessAgeEnd",
                         BaseInstance<TheMainNumerical>.Instance.GetBroadcastContentConfg(gameLevelNum - 1).Victory);
                }
                
                StartText.text = "开始游戏";
                // A level that is a multiple of 4 after a win means the player won the group, so
                // the name is carried into column 3 and the yellow center slot of column 4.
                if (gameLevelNum % 4 == 0)
                {
                    TextsArray[3][0].text = TextsArray[2][0].text;
                    GetSprite("Atlas/PublicSprites/黄底条.png", ImgsArray[4][0]);
                    TextsArray[4][0].text = TextsArray[3][0].text;

                    // While the page is still behind this level the button offers the next group
                    // and the victory animation plays, hidden again by a GameTimer entry keyed by
                    // this transform's name.
                    if (PageNum * 4 != gameLevelNum)
                    {

                        StartText.text = "下个比赛";

                        if (!BaseInstance<DataMag>.Instance.IsMainTo)
                        {
                            VictoryAnGam.gameObject.SetActive(true);
                            VictoryAnGam.Play("VictoryAn");
                            GameTimer.Instance.Register(transform.name, 4000, 1, (param, inp, inp1) =>
                            {
                                VictoryAnGam.gameObject.SetActive(false);
                            });
                        }
                 
                        IsNextPage = true;
                    }
                    else
                    {
                        // Otherwise the page has already advanced, num is 0, and the first
                        // opponent of the new group becomes the enemy.
                        BaseInstance<DataMag>.Instance.EnemyTeamname = TextsArray[num][1].text;
                    }
                   
                }
                else
                {
                    // Mid-group win: the player's name moves into column num with a yellow bar and
                    // the player's line in the previous round is lit.
                    GetSprite("Atlas/PublicSprites/黄底条.png", ImgsArray[num][0]);
                    TextsArray[num][0].text = TextsArray[num-1][0].text;
                    LinesArray[num - 1][0].SetActive(true);
                    LinesArray[num - 1][1].SetActive(false);

                    //取出目前进入的比赛对手名字
                    if (num < 3)
                    {
                        // Rounds 1 and 2 take the opponent from slot 1 of column num; in round 3
                        // it is the right-half finalist in slot 0 of column num + 2, column 5.
                        BaseInstance<DataMag>.Instance.EnemyTeamname = TextsArray[num][1].text;
                    }
                    else
                    {
                        BaseInstance<DataMag>.Instance.EnemyTeamname = 
                            TextsArray[num + 2][0].text;
                    }
                }

            }
            else
            {

                // A loss shows the current level's File text unless IsMainTo is set, and the
                // button becomes a retry.
                if (!BaseInstance<DataMag>.Instance.IsMainTo)
                {
                    Messenger.Broadcast<string>("TipMessAgeEnd",
                        BaseInstance<TheMainNumerical>.Instance.GetBroadcastContentConfg(gameLevelNum).File);
                }

                StartText.text = "再次挑战";
                if (gameLevelNum % 4 == 0)
                {
                    TextsArray[3][0].text = TextsArray[2][0].text;
                    GetSprite("Atlas/PublicSprites/蓝底条.png", ImgsArray[4][0]);
                    // After losing a group final the center slot gets the right-half finalist's
                    // name from column 5 with a blue bar.
                    TextsArray[4][0].text = TextsArray[5][0].text;
                }
                else
                {
                    GetSprite("Atlas/PublicSprites/蓝底条.png", ImgsArray[num][0]);
                    // A mid-group loss puts the opponent from slot 1 of the previous column into
                    // the player's position and, before round 3, lights the opponent's line
                    // instead of the player's.
                    TextsArray[num][0].text = TextsArray[num - 1][1].text;
                    if (num < 3)
                    {
                        LinesArray[num - 1][1].SetActive(true);
                        LinesArray[num - 1][0].SetActive(false);
                        BaseInstance<DataMag>.Instance.EnemyTeamname = TextsArray[num][1].text;
                    }
                    else
                    {
                        BaseInstance<DataMag>.Instance.EnemyTeamname =
                            TextsArray[num + 2][0].text;
                    }
                }
            }
        }
        else
        {
            // Level 0 counts as ready to start: IsNextGame is forced true and the first opponent
            // is slot 1 of column 0.
            IsNextGame = true;
            //取出目前进入的比赛对手名字
            BaseInstance<DataMag>.Instance.EnemyTeamname = TextsArray[num][1].text;
            StartText.text = "开始比赛";
        }
        // Cleared on every Display, so a suppression set by a button covers one redraw only.
        BaseInstance<DataMag>.Instance.IsMainTo = false;
    }

    public override void Hiding()
    {
        base.Hiding();
        GameTimer.Instance.UnRegister(transform.name);
    }
    /// <summary>
    /// Loads the sprite at the given address with UIHelper.loadT and assigns it to the Image;
    /// callers here do not await it, so the sprite may arrive after Display has returned.
    /// </summary>
    public async  Task<Sprite> GetSprite(string FillName, Image Img)
    {
        AsyncOperationHandle<Sprite> sprite= await  UIHelper.loadT<Sprite>(FillName);
        Img.sprite = sprite.Result;
        return sprite.Result;
    }
}
