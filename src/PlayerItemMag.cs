/*
 * Score row for one hero in a match. Init writes kills, deaths, assists and level from a
 * HeroInformation. It then subscribes to a Messenger event for that camp and role, and the event's
 * BehaviorTree variables refresh the same texts. The Text references are fetched on first use by
 * getCom, through Init or InitializeThe. SetHeroIcon builds an icon name from camp and role.
 */
using BehaviorDesigner.Runtime;
using GameFrameWork;
using TableTool;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// KDA队
/// </summary>
public class PlayerItemMag : MonoBehaviour
{
    private int KillNujm;                               //击杀数--C数量
    private int DeathNum;                               //死亡数--B数量
    private int AssistsTheNum;                          //助攻数--A数量
    private int LevelNum;                               //等级--A数量
    private int MoneryNum;                              //金钱--A数量
    private Text ScoreText1;
    private Text LevelText1;

    private void getCom()
    {
        ScoreText1 = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "ScoreText1");
        LevelText1 = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "LevelText1");
    }
    public void Init(HeroInformation heroInformation)
    {
        if (ScoreText1 == null)
        {
            getCom();
        }
        // Shows, for example, "3/1/5" for 3 kills, 1 death and an AuxiliaryNum of 5, and "Lv:7"
        // for level 7.
        ScoreText1.text = heroInformation.KillNum + "/" + heroInformation.DeathNum + "/"+ heroInformation.AuxiliaryNum;
        LevelText1.text = "Lv:"+heroInformation.LevelNum;
        //行为树英雄的战绩变化
        string souce = "ChangeSouce_" + (heroInformation.campThis == camp.blueCamp ? Camp.Blue : Camp.Red) + "_" + heroInformation.professional;
        // Removing both handlers before adding them keeps exactly one subscription of each for
        // this event name across repeated Init calls. The name joins "ChangeSouce_", Camp.Blue or
        // Camp.Red, and the professional value with "_".
        Messenger.RemoveListener<BehaviorTree>(souce, ShowScore);
        Messenger.RemoveListener<BehaviorTree>(souce, ShowLevel);
        Messenger.AddListener<BehaviorTree>(souce, ShowScore);
        Messenger.AddListener<BehaviorTree>(souce, ShowLevel);
    }

    public void SetHeroIcon(HeroInformation heroInformation)
    {
        string ImgName = "";
        if (heroInformation.campThis == camp.blueCamp)
        {
            ImgName += "lan-";
        }
        else
        {
            ImgName += "hong-";
        }
        // For example, a blue-camp TheMiddle hero gives "lan-1" and a red-camp AWild hero gives
        // "hong-5". An unlisted role leaves only the prefix.
        switch (heroInformation.professional)
        {
            case Professional.OnTheRoad:
                ImgName += "2";
                break;
            case Professional.UnderTheRoad:
                ImgName += "3";
                break;
            case Professional.TheMiddle:
                ImgName += "1";
                break;
            case Professional.AWild:
                ImgName += "5";
                break;
            case Professional.Auxiliary:
                ImgName += "4";
                break;
            default:
                break;
        }

        // IsSpaila replaces the whole name with the "-4" form for the hero's camp, whatever role
        // was chosen above.
        if(heroInformation.campThis==camp.blueCamp && heroInformation.IsSpaila)
        {
            ImgName = "lan-4";
        }
        if(heroInformation.campThis!=camp.blueCamp && heroInformation.IsSpaila)
        {
            ImgName = "hong-4";
        }
    }

    /// <summary>
    /// 在脚本上有一些东西没有启用自身,在酬宾页面会出现,这个时候会出现空,在野区页面出现不出现,则初始化野区页面,注意,每次在哪里用从哪里启用自身将会变成空
    /// </summary>
    public void InitializeThe()
    {
        if (ScoreText1 == null)
        {
            getCom();
        }
    }
    private void ShowScore(BehaviorTree behaviorTree)
    {
        // Each tree variable is cast to int, so KillNum, DeathNum, AssistsTheNum and ThisLevel
        // must hold int values or the cast throws.
        ScoreText1.text = (int)behaviorTree.GetVariable("KillNum").GetValue() + "/" + (int)behaviorTree.GetVariable("DeathNum").GetValue() + "/" + (int)behaviorTree.GetVariable("AssistsTheNum").GetValue();
    }
    private void ShowLevel(BehaviorTree behaviorTree)
    {
        LevelText1.text = "Lv:" + (int)behaviorTree.GetVariable("ThisLevel").GetValue();
    }
}
