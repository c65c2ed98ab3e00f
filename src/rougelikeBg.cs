/*
 * Runs a panel that offers three randomly drawn skills and sends the chosen one out by message.
 * InitGame is the entry point: on its first call it binds child components and button listeners
 * through getcom. It then shows the panel, sets AllBuildMag.Instance.Zanting to true and fills
 * each slot, awaiting the icon loads one after another. A click calls ClickEvent, which sets
 * Zanting back to false and broadcasts the slot's SkillInfo under "SkillsToSend", after which the
 * panel hides itself.
 */
using System;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.ResourceManagement.AsyncOperations;

public class rougelikeBg : MonoBehaviour
{
    private Button VideoBtn,AllBtn;
    
    private Button OneItem;
    private Image IconOne;
    private Text DesOne;
    private Text TittleOne;
    private Text LevelOne;
    private Text BuffOne;
    
    private Button TwoItem;
    private Image IconTwo;
    private Text DesTwo;
    private Text TittleTwo;
    private Text LevelTwo;
    private Text BuffTwo;
    
    private Button ThreeItem;
    private Image IconThree;
    private Text DesThree;
    private Text TittleThree;
    private Text LevelThree;
    private Text BuffThree;

    /// <summary>
    /// Filled by SkillInfoConfg.Instance.RandomGet(); the slots read indices 0 to 2, so it must
    /// hold at least three entries.
    /// </summary>
    private SkillInfo[] skillInfos;

    private Text NextTittle;

    private void getcom()
    {
        // Children are found by name: the buttons under this object, and each slot's icon and
        // texts under that slot's button.
        VideoBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "Video");
        AllBtn = UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "All");
        
        OneItem= UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject,"ItemOne");
        IconOne= UnityHelper.GetTheChildNodeComponetScripts<Image>(OneItem.gameObject,"Icon");
        DesOne= UnityHelper.GetTheChildNodeComponetScripts<Text>(OneItem.gameObject,"Describe");
        TittleOne= UnityHelper.GetTheChildNodeComponetScripts<Text>(OneItem.gameObject,"Tittle");
        LevelOne= UnityHelper.GetTheChildNodeComponetScripts<Text>(OneItem.gameObject,"Level");
        BuffOne= UnityHelper.GetTheChildNodeComponetScripts<Text>(OneItem.gameObject,"Buff");
        
        TwoItem= UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject,"ItemTwo");
        IconTwo= UnityHelper.GetTheChildNodeComponetScripts<Image>(TwoItem.gameObject,"Icon");
        DesTwo= UnityHelper.GetTheChildNodeComponetScripts<Text>(TwoItem.gameObject,"Describe");
        TittleTwo= UnityHelper.GetTheChildNodeComponetScripts<Text>(TwoItem.gameObject,"Tittle");
        LevelTwo= UnityHelper.GetTheChildNodeComponetScripts<Text>(TwoItem.gameObject,"Level");
        BuffTwo= UnityHelper.GetTheChildNodeComponetScripts<Text>(TwoItem.gameObject,"Buff");
        
        ThreeItem= UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject,"ItemThree");
        IconThree= UnityHelper.GetTheChildNodeComponetScripts<Image>(ThreeItem.gameObject,"Icon");
        DesThree= UnityHelper.GetTheChildNodeComponetScripts<Text>(ThreeItem.gameObject,"Describe");
        TittleThree= UnityHelper.GetTheChildNodeComponetScripts<Text>(ThreeItem.gameObject,"Tittle");
        LevelThree= UnityHelper.GetTheChildNodeComponetScripts<Text>(ThreeItem.gameObject,"Level");
        BuffThree= UnityHelper.GetTheChildNodeComponetScripts<Text>(ThreeItem.gameObject,"Buff");

        NextTittle = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "NextTittle");
        
        
        
        // The video button calls InitGame again with the stored threshold, drawing a new set of
        // three skills without closing the panel.
        VideoBtn.onClick.AddListener(()=>
        {
           InitGame(NextValue);
        });
        
        AllBtn.onClick.AddListener(()=>
        {
            // Takes all three offered skills, broadcasting one message per skill in slot order.
            ClickEvent(0);
            ClickEvent(1);
            ClickEvent(2);
            transform.gameObject.SetActive(false);
        });
        
        OneItem.onClick.AddListener(()=>
        {
           ClickEvent(0);
           transform.gameObject.SetActive(false);
        });
        
        TwoItem.onClick.AddListener(()=>
        {
            ClickEvent(1);
            transform.gameObject.SetActive(false);
        });
        
        ThreeItem.onClick.AddListener(()=>
        {
            ClickEvent(2);
            transform.gameObject.SetActive(false);
        });
    }

    private void ClickEvent(int ClickNum)
    {
        AllBuildMag.Instance.Zanting = false;
        Messenger.Broadcast<SkillInfo>("SkillsToSend", skillInfos[ClickNum]);
    }

    /// <summary>
    /// Kept from the last InitGame call so the video button can redraw with the same value.
    /// </summary>
    int NextValue;
    public async void InitGame(int NextValueGEt)
    {
        NextValue = NextValueGEt;
        // DesOne is null only before getcom has run, so components are bound and listeners added
        // once, not on every call.
        if (DesOne==null)
        {
            getcom();
        }
        transform.gameObject.SetActive(true);
        AllBuildMag.Instance.Zanting = true;
        //初始化战术系统
        skillInfos=SkillInfoConfg.Instance.RandomGet();

        // The threshold number is inserted into a fixed label.
        NextTittle.text ="经济达到"+ NextValueGEt+"开启下次战术调整";

        // Each icon loads from the skill's pic name plus ".png"; each await finishes before the
        // next slot starts, so the slots fill in order.
        AsyncOperationHandle<Sprite> iconOneHandle = await UI.UIHelper.loadT<Sprite>(skillInfos[0].pic + ".png");
        IconOne.sprite = iconOneHandle.Result;
        DesOne.text = skillInfos[0].des1;
        TittleOne.text = skillInfos[0].name;
        LevelOne.text = "LV " + AllBuildMag.Instance.GetLevelOfSkill(skillInfos[0], false);
        BuffOne.text = skillInfos[0].des2;

        
        AsyncOperationHandle<Sprite> iconTwoHandle = await UI.UIHelper.loadT<Sprite>(skillInfos[1].pic + ".png");
        IconTwo.sprite = iconTwoHandle.Result;
        DesTwo.text = skillInfos[1].des1;
        TittleTwo.text = skillInfos[1].name;
        LevelTwo.text = "LV " + AllBuildMag.Instance.GetLevelOfSkill(skillInfos[1], false);
        BuffTwo.text = skillInfos[1].des2;


        AsyncOperationHandle<Sprite> iconThreeHandle = await UI.UIHelper.loadT<Sprite>(skillInfos[2].pic+".png");
        IconThree.sprite = iconThreeHandle.Result;
        DesThree.text = skillInfos[2].des1;
        TittleThree.text = skillInfos[2].name;
        LevelThree.text = "LV " + AllBuildMag.Instance.GetLevelOfSkill(skillInfos[2], false);
        BuffThree.text = skillInfos[2].des2;
    }
}
