/*
 * Holds sprite, audio and prefab arrays assigned in the inspector and serves lookups from them by
 * name or index. Each name lookup builds its own name-to-asset dictionary from its array on first
 * use and keeps it afterwards, so later changes to the array are not seen. When two assets share a
 * name, the later one wins. Name lookups that miss fall back to an element of the array instead of
 * returning null. The team, NPC and map getters index straight into their arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteHelp : MonoBehaviour
{
    public Sprite[] AllSprite;
	public Sprite[] DownSprite;
    public Sprite[] Icons;
    public Sprite[] MainIcons;
	public Sprite[] CapacityIcons;
    public Sprite[] HeroFightImg;
    public Sprite[] NewVersionSprites;
    public Sprite[] NewVersionBuildingHead;
    public Sprite[] MapSprites;
    public Sprite[] TeamIcon;
    public Sprite[] RecruitPlayersSprites;
    public Sprite[] npcIcons; //npc头像
    public AudioClip[] Audios;
    private Dictionary<string, UnityEngine.Sprite> _spriteDic;
	private Dictionary<string, UnityEngine.Sprite> DownSpriteDic;
	private Dictionary<string, UnityEngine.Sprite> IconsSpriteDic;
    private Dictionary<string, UnityEngine.Sprite> MainIconsSpriteDic;
    private Dictionary<string, UnityEngine.Sprite> CapacitySpriteDic;
    public GameObject[] GameObjects_;
    private Dictionary<string, UnityEngine.GameObject> GameObjectsDic;
    private Dictionary<string, UnityEngine.Sprite> HeroFightImgDic;
    private Dictionary<string, UnityEngine.Sprite> NewVersionSpritesDic;
    private Dictionary<string, UnityEngine.Sprite> NewVersionBuildingHeadDic;
    private Dictionary<string, UnityEngine.Sprite> DicRecruitPlayersSprites;
    Dictionary<string, AudioClip> GetAudioByName;


    /// <summary>
    /// A clip name that is not found returns the first clip in Audios.
    /// </summary>
    public AudioClip GetByName(string name) {
        if (GetAudioByName == null)
        {
            GetAudioByName = new Dictionary<string, AudioClip>();
            foreach (AudioClip go in Audios)
            {
                GetAudioByName[go.name] = go;
            }
        }
        if (GetAudioByName.ContainsKey(name))
        {
            return GetAudioByName[name];
        }
        return Audios[0];
    }

    public Sprite GetSpriteById(int id)
	{
        // Any id outside the array, negative included, returns the first sprite instead.
        if (id < 0 || id >= AllSprite.Length)
        {
            return AllSprite[0];
        }
        return AllSprite[id];
	}

    public Sprite GetSpriteByName(string spriteName)
    {
        if (_spriteDic == null)
        {
            _spriteDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in AllSprite)
            {
                _spriteDic[go.name] = go;
            }
        }
        if (_spriteDic.ContainsKey(spriteName))
        {
            return _spriteDic[spriteName];
        }
        return AllSprite[0];
    }

	public Sprite GetDownSpriteById(int id)
	{
        // Same fallback as GetSpriteById, applied to DownSprite.
        if (id < 0 || id >= DownSprite.Length)
        {
            return DownSprite[0];
        }
        return DownSprite[id];
	}
	
	public Sprite GetDownSpriteByName(string spriteName)
	{
        if (DownSpriteDic == null)
		{
            DownSpriteDic = new Dictionary<string, Sprite>();
			foreach (Sprite go in DownSprite)
			{
                DownSpriteDic[go.name] = go;
			}
		}
        if (DownSpriteDic.ContainsKey(spriteName))
        {
            return DownSpriteDic[spriteName];
        }
		return DownSprite[0];
	}
	
    /// <summary>
    /// 获取等级图标  重ICON
    /// </summary>
    public Sprite getIconSpriteByName(string spriteName = "", int index = 0)
    {
        // Fallback order: a non-empty name found in the dictionary, then the icon at index if
        // index is below the length, then the first icon. Example: a missing name with index 5 and
        // 3 icons returns Icons[0].
        if (IconsSpriteDic == null)
        {
            IconsSpriteDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in Icons)
            {
                IconsSpriteDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && IconsSpriteDic.ContainsKey(spriteName))
        {
            return IconsSpriteDic[spriteName];
        }
        if (Icons.Length > index)
        {
            return Icons[index];
        }
        return Icons[0];
    }
    /// <summary>
    /// 获取等级图标  重ICON
    /// </summary>
    public Sprite getMainIconSpriteByName(string spriteName = "", int index = 0)
    {
        // Same lookup order as getIconSpriteByName, applied to MainIcons.
        if (MainIconsSpriteDic == null)
        {
            MainIconsSpriteDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in MainIcons)
            {
                MainIconsSpriteDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && MainIconsSpriteDic.ContainsKey(spriteName))
        {
            return MainIconsSpriteDic[spriteName];
        }
        if (MainIcons.Length > index)
        {
            return MainIcons[index];
        }
        return MainIcons[0];
    }

    /// <summary>
    /// 获取等级图标
    /// </summary>
    public Sprite CapacityGetSpriteByName(string spriteName = "", int index = 0)
    {
        // Same lookup order as getIconSpriteByName, applied to CapacityIcons.
        if (CapacitySpriteDic == null)
        {
            CapacitySpriteDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in CapacityIcons)
            {
                CapacitySpriteDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && CapacitySpriteDic.ContainsKey(spriteName))
        {
            return CapacitySpriteDic[spriteName];
        }
        if (CapacityIcons.Length > index)
        {
            return CapacityIcons[index];
        }
        return CapacityIcons[0];
    }


    public GameObject CoinAnimGam(string name)
    {
        // Returns a prefab reference from GameObjects_ by name, or its first entry for an empty or
        // unknown name; nothing is instantiated here.
        if (GameObjectsDic == null)
        {
            GameObjectsDic = new Dictionary<string, GameObject>();
            foreach (GameObject go in GameObjects_)
            {
                GameObjectsDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(name) && GameObjectsDic.ContainsKey(name))
        {
            return GameObjectsDic[name];
        }
        return GameObjects_[0];
    }

    public Sprite GetFightIconByName(string spriteName)
    {
        // Empty or unknown names give HeroFightImg[0].
        if (HeroFightImgDic == null)
        {
            HeroFightImgDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in HeroFightImg)
            {
                HeroFightImgDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && HeroFightImgDic.ContainsKey(spriteName))
        {
            return HeroFightImgDic[spriteName];
        }
        return HeroFightImg[0];
    }

    public Sprite GetNewVersionSprte(string spriteName)
    {
        // Empty or unknown names give NewVersionSprites[0].
        if (NewVersionSpritesDic == null)
        {
            NewVersionSpritesDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in NewVersionSprites)
            {
                NewVersionSpritesDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && NewVersionSpritesDic.ContainsKey(spriteName))
        {
            return NewVersionSpritesDic[spriteName];
        }
        return NewVersionSprites[0];
    }
    /// <summary>
    /// 根据名字获取建筑头像
    /// </summary>
    public Sprite NewVersionBuildingHeadByName(string spriteName = "", int index=0)
    {
        // An empty name selects by index and returns before the dictionary is built. A non-empty
        // name that is not found ignores index and returns the first head.
        if (string.IsNullOrEmpty(spriteName))
        {
            return NewVersionBuildingHead[index];
        }
        if (NewVersionBuildingHeadDic == null)
        {
            NewVersionBuildingHeadDic = new Dictionary<string, Sprite>();
            foreach (Sprite go in NewVersionBuildingHead)
            {
                NewVersionBuildingHeadDic[go.name] = go;
            }
        }
        if (!string.IsNullOrEmpty(spriteName) && NewVersionBuildingHeadDic.ContainsKey(spriteName))
        {
            return NewVersionBuildingHeadDic[spriteName];
        }
        return NewVersionBuildingHead[0];
    }

    /// <summary>
    /// 地图上的名字
    /// </summary>
    public Sprite GetMapSprite(string Index) {
        // Index is a 1-based number in text, so "3" selects MapSprites[2]. int.Parse throws
        // FormatException for text that is not an integer.
        return MapSprites[int.Parse(Index) - 1];
    }
    /// <summary>
    /// 队伍图标
    /// </summary>
    public Sprite GetTeamIcon(int Index)
    {
        return TeamIcon[Index];
    }
    /// <summary>
    /// 获取玩家头像
    /// </summary>
    public Sprite GetPlayerByName(string spriteName)
    {
        if (DicRecruitPlayersSprites == null)
        {
            DicRecruitPlayersSprites = new Dictionary<string, Sprite>();
            foreach (Sprite go in RecruitPlayersSprites)
            {
                DicRecruitPlayersSprites[go.name] = go;
            }
        }
        // An unknown name returns the first recruit sprite.
        if (DicRecruitPlayersSprites.ContainsKey(spriteName))
        {
            return DicRecruitPlayersSprites[spriteName];
        }
        return RecruitPlayersSprites[0];
    }

    /// <summary>
    /// 获取NPC头像
    /// </summary>
    public Sprite GetNpcIcon(int index) {
        return npcIcons[index];
    }
}
