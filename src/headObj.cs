/*
 * Shows a portrait for a hero or a monster. initHeroPic chooses the picture path, awaits the
 * sprite, assigns it and releases the handle. It shows the corner and the road text only when des
 * is given. setGrep switches the head and frame between no material and Game.Instance.grepMat.
 */
using GameFrameWork;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class headObj : MonoBehaviour
{
    [SerializeField] Image head;
    [SerializeField] Text road;


    [SerializeField] GameObject hideCorner;

    [SerializeField] Image ThisImg;
        

    //传递的是图片名称 后缀统一为.png
    public async void initHeroPic(heroInfo hero ,bool isHeroFetters = false,heroDesArg des = null)
    {
        
        
        //根据heroInfo里 pic 决定传什么图片
        string picName = null ;
      
        // The else branches pair by position. Without fetters, des.heroPic is used when des is
        // given and hero.pic otherwise. With fetters, des.herofettersPic is used when des is given
        // and hero.pic is non-empty, hero.pic when there is no des, and the configured fallback
        // otherwise.
        if (!isHeroFetters)//!有皮肤的英雄图像 根据是否使用desdata区分
            if (des != null)
                picName = des.heroPic;
            else
                picName = hero.pic;

        else//赏赐的皮肤图片
            if (des != null && hero.pic != "")
            picName = des.herofettersPic;

        else if (des == null && hero.pic != "")
            picName = hero.pic;

        else
        {
            var otherDic = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
            // First throws if no otherInfo row has this linkStr.
            var fetterHeroPic = otherDic.First(other => other.Value.linkStr == "fetterHeroPic").Value.linkString;
            var picPathPrefix = otherDic.First(other => other.Value.linkStr == "randHeroPicPath").Value.linkString;
            // The fallback path is the prefix, then the picture name, then ".png".
            picName = picPathPrefix + fetterHeroPic + ".png";
        }
        
        var img = await UIHelper.loadT<Sprite>(picName);
        head.sprite = img.Result;
        UIHelper.ReleaseInstance(img);
        if (des != null)
        {
            hideCorner.gameObject.SetActive(true);
            road.text = des.simpleRoad;
        }
        else hideCorner.gameObject.SetActive(false);
        
    }

    public async void init(monsterInfo monster)
    {
        var img = await UIHelper.loadT<Sprite>(monster.pic);
        head.sprite = img.Result;
        UIHelper.ReleaseInstance(img);
        hideCorner.gameObject.SetActive(false);
    }

    public void setGrep(bool isGrep)
    {
        // True removes both materials, and false applies grepMat to both.
        if (isGrep)
        {
            head.material = null;
            ThisImg.material = null;
        }
        else
        {
            ThisImg.material = Game.Instance.grepMat;
            head.material = Game.Instance.grepMat;
        }
    }

}
