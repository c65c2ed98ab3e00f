/*
 * Keeps the player's saved game state in lazily loaded static caches backed by ES3, and builds
 * heroes, their derived display data and the astrology search results from the cached CSV tables.
 * Each persisted value is read from ES3 on first access and cached. Each setter writes the whole
 * value back. Callers usually take a cached list, change it in place and assign it back to its
 * property, and that assignment is what saves it. Hero creation, upgrade, attribute tests,
 * material deduction and search slots all use these lists. Material deduction can be run as a dry
 * check before being run for real.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Saver {
    #region icon
    #region Music
    private static bool m_MusicBg;
    /// <summary>
    /// A bool field cannot mark "not yet loaded" by itself, so this separate flag records whether
    /// m_MusicBg has been read from ES3.
    /// </summary>
    private static bool initMusicBg = false;
    public static bool musicBg {
        get {
            return getMusicBg();
        }
        set {
            setMusicBg(value);
        }
    }

    /// <summary>
    /// Loads the flag from ES3 once, using true when no value is saved, and then serves the cached
    /// value.
    /// </summary>
    private static bool getMusicBg() {

        if (!initMusicBg)
        {
            initMusicBg = true;
            m_MusicBg = ES3.Load<bool>("S_BGMusic", true);
        }
        return m_MusicBg;
    }
    private static void setMusicBg(bool result)
    {
        // Calling the getter first makes sure the stored value is loaded before the comparison, so
        // ES3 is only written when the value really changes.
        if (getMusicBg() != result)
        {
            ES3.Save<bool>("S_BGMusic", result);
        }
        m_MusicBg = result;
    }

    /// <summary>
    /// Uses the same load-once and write-on-change scheme as the background music flag, under its
    /// own key.
    /// </summary>
    private static bool m_MusicEffect;
    private static bool initMusicEffect = false;
    public static bool musicEffect
    {
        get
        {
            return getMusicEffect();
        }
        set
        {
            setMusicEffect(value);
        }
    }

    private static bool getMusicEffect()
    {
        if (!initMusicEffect)
        {
            initMusicEffect = true;
            m_MusicEffect = ES3.Load<bool>("S_EffectMusic", true);
        }
        return m_MusicEffect;
    }
    private static void setMusicEffect(bool result)
    {
        if (getMusicEffect() != result)
        {
            ES3.Save<bool>("S_EffectMusic", result);
        }
        m_MusicEffect = result;
    }
    #endregion

    #region 语言
    private static string m_Language;

    public static string Language {
        get {
            // A null field means "not loaded"; when no language was ever saved, the built-in
            // default is used and is not written to ES3.
            if (m_Language == null) {
                if (ES3.KeyExists("S_Language")) {
                    m_Language = ES3.Load<string>("S_Language");
                } else {
                    m_Language = "英文";
                }

            }
            return m_Language;
        }
        set {
            // The setter always writes to ES3; assigning null clears the cache, so the next read
            // goes back to ES3.
            m_Language = value;
            ES3.Save<string>("S_Language", m_Language);
        }
    }
    #endregion
    #endregion

    #region HeroData
    /// <summary>
    /// Stays null until first read; the getter returns this same list instance, so in-place changes
    /// are visible everywhere but persist only when the list is assigned back through heroData.
    /// </summary>
    private static List<heroArg> m_heroData;
    public static List<heroArg> heroData {
        get {
            return getHeroData();
        }
        set {
            setHeroData(value);
        }
    }

    private static List<heroArg> getHeroData() {
        if (m_heroData == null) {
            m_heroData = ES3.Load<List<heroArg>>("S_HeroData", new List<heroArg>());
        }
        return m_heroData;
    }
    /// <summary>
    /// Saves the whole list on every assignment and then replaces the cached instance.
    /// </summary>
    private static void setHeroData(List<heroArg> result) {
        ES3.Save<List<heroArg>>("S_HeroData", result);
        m_heroData = result;
    }

    /// <summary>
    /// 发现英雄
    /// </summary>
    /// <param name="id">发现英雄的英雄id</param>
    /// <param name="upValueDic">属性值字典，有值则覆盖发现英雄的值，属性值不能超过最高档</param>
    public static heroArg initHero(int id, Dictionary<int, int> upValueDic = null)
    {
        // Matches on the row's id field rather than the dictionary key, and passes the matched row
        // on to the overload that builds the hero.
        var heroDic = Game.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();
        var heroInfo = heroDic.FirstOrDefault(hero => hero.Value.id == id);
        return initHero(heroInfo.Value, upValueDic);
    }

    /// <summary>
    /// 发现英雄2
    /// </summary>
    /// <param name="info"></param>
    /// <param name="upValueDic"></param>
    /// <returns></returns>
    public static heroArg initHero(heroInfo info, Dictionary<int, int> upValueDic = null)
    {
        // Builds a new, unsaved hero from a table row. Every empty text field of the row is
        // replaced by a random value, and the numbers are rolled from the row's ranges. Nothing
        // here adds the hero to heroData.
        var maybeHero = new heroArg();
        //oneindex赋值
        maybeHero.oneIndex = Tools.GenerateIntID();
        
        //id赋值
        maybeHero.id = info.id;

        //heroName赋值
        if (info.heroName == "") {
            Dictionary<int, heroNameInfo> nameTable = Game.Instance.CsvDataCached.GetCsvFileDatas<heroNameInfo>();
            // rand is 0 to 99. Only 51 to 99 gives two surname parts, so a two-part name comes out
            // 49 times in 100.
            int rand = UnityEngine.Random.Range(0, 100);
            int len = 1;
            if (rand > 50) {
                len = 2;
            }

            // Random.Range with ints excludes the maximum, so index runs from 1 to Count; the name
            // table must be keyed 1..Count without gaps.
            int index = UnityEngine.Random.Range(1, nameTable.Count + 1);
            maybeHero.heroName = nameTable[index].firstName;
            for (int i = 0; i < len; i++) {
                int indexCounte = UnityEngine.Random.Range(1, nameTable.Count + 1);
                maybeHero.heroName += nameTable[indexCounte].lastName;
            }
        } else {
            maybeHero.heroName = info.heroName;
        }

        // One random number is shared by the portrait, body and UI pictures, so randomly chosen
        // images of one hero use the same number; if the row supplies pic, rand_ stays 0 for the
        // other two.
        int rand_ = 0;
        //heroPic赋值
        if (info.pic == "") {
            //连接符字符串，与需要前缀
            //"randHeroPic"
            //"randHeroPicPath"
            Dictionary<int, otherInfo> otherTable = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
            var randHeroPic = otherTable.First(other => other.Value.linkStr == "randHeroPic");

            //连接符
            string linkStr = randHeroPic.Value.linkString;

            var randHeroPicPath = otherTable.First(other => other.Value.linkStr == "randHeroPicPath");

            //前缀
            string prefix = randHeroPicPath.Value.linkString;

            //连接符字符串数组
            int[] rangeArr = Tools.transArr(linkStr, '_');

            // The "randHeroPic" entry holds a range written as two numbers joined by '_'. For a
            // range of 1 and 5, rand_ is 1 to 4, because the upper bound is exclusive.
            rand_ = UnityEngine.Random.Range(rangeArr[0], rangeArr[1]);
            maybeHero.heroPic = string.Concat(prefix, rand_, ".png");
        } else {
            maybeHero.heroPic = info.pic;
        }

        //bodyPic赋值
        if (info.bodyPic == "") {
            // Uses the rand_ chosen above, or 0 when the row had its own portrait.
            var randHeroBodyPicPath = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>().First(other => other.Value.linkStr == "randHeroBodyPicPath");
            string heroBodyPicPathPre = randHeroBodyPicPath.Value.linkString;
            maybeHero.bodyPic = string.Concat(heroBodyPicPathPre, rand_, ".png");
        } else {
            maybeHero.bodyPic = info.bodyPic;
        }

        //uiheroPic赋值
        if (info.uiheroPic == "") {
            var randHeroUIPicPath = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>().First(other => other.Value.linkStr == "randUIHeroPicPath");
            string uiheroPicPathPre = randHeroUIPicPath.Value.linkString;
            maybeHero.uiheroPic = string.Concat(uiheroPicPathPre, rand_, ".png");
        } else {
            maybeHero.uiheroPic = info.uiheroPic;
        }

        //attributeDic赋值
        maybeHero.attributeDic = new Dictionary<int, int>();
        // Each attribute is rolled from the row's [min, max) pair, so the max value itself is
        // never produced.
        foreach (int attr in info.m_attribute.Keys) {
            int attrValue = UnityEngine.Random.Range(info.m_attribute[attr][0], info.m_attribute[attr][1]);
            maybeHero.attributeDic.Add(attr, attrValue);
        }

        //attributeUpTimeDic赋值
        maybeHero.attributeUpTimeDic = new Dictionary<int, int>();
        // Copies the number of attribute tests the row allows; endTest counts these down per hero.
        foreach (int attr in info.m_attributeUpTime.Keys) {
            maybeHero.attributeUpTimeDic.Add(attr, info.m_attributeUpTime[attr]);
        }

        //devourDic赋值
        maybeHero.devourDic = new Dictionary<int, int>();
        // devourDic uses 1-based keys (array index + 1) so they line up with the attribute ids
        // used elsewhere.
        for (int i = 0; i < info.m_devour.Length; i++) {
            maybeHero.devourDic.Add(i + 1, info.m_devour[i]);
        }

        //growDic赋值
        maybeHero.growDic = new Dictionary<int, int>();

        Dictionary<int, qualityInfo> qualityTable = Game.Instance.CsvDataCached.GetCsvFileDatas<qualityInfo>();
        Dictionary<int, growInfo> growTable = Game.Instance.CsvDataCached.GetCsvFileDatas<growInfo>();
        // The grow row with the highest growValue sets the cap. Its row id is the highest grow id
        // that an up-value may reach.
        var maxGrowInfo = growTable.Max(grow => grow.Value.growValue);
        var tableMaxGrowInfo = growTable.First(grow=> grow.Value.growValue == maxGrowInfo).Value;

        foreach (int attr in qualityTable[info.quality].m_attribute.Keys) {
            // Each growDic value is a growTable row id, chosen by GameTools.getWishKey from the
            // quality row's map for that attribute.
            int index = GameTools.getWishKey(qualityTable[info.quality].m_attribute[attr]);
            maybeHero.growDic.Add(attr, index);
        }

        //有传属性，进行覆盖
        if (upValueDic != null) {
            var upValueDicKey = upValueDic.Keys;
            foreach (int id in upValueDicKey) {
                // An up-value is applied whole or not at all. With a grow id of 3 and a cap id of
                // 6, +2 gives 5, but +4 would give 7 and leaves it at 3. Every key in upValueDic
                // must already be in growDic.
                if (maybeHero.growDic[id] + upValueDic[id] <= tableMaxGrowInfo.id) {
                    maybeHero.growDic[id] += upValueDic[id];
                }
            }
        }

        //评分计算
        int maybeHero_score = 0;
        // The score is the sum of the grow rows' score fields; riseHero later overwrites it with a
        // rolled value.
        foreach (int grow_id in maybeHero.growDic.Keys) {
            maybeHero_score += growTable[maybeHero.growDic[grow_id]].score;
        }
        maybeHero.heroScore = maybeHero_score;

        return maybeHero;
    }

    /// <summary>
    /// Returns the label of the highest score band the score reaches, or null when it is below the
    /// first band.
    /// </summary>
    public static string getLv(int score) {
        string currLv = null;
        Dictionary<int, scoreInfo> scoreTable = Game.Instance.CsvDataCached.GetCsvFileDatas<scoreInfo>();
        // The table must enumerate in ascending thresholds. With bands at 0, 100 and 200, a score
        // of 150 passes 0 and 100, stops at 200 and returns the second band's label.
        foreach(var i in scoreTable.Keys) {
            if (score < scoreTable[i].score) {
                break;
            }
            currLv = scoreTable[i].des;
        }
        return currLv;
    }

    public static heroDesArg getHeroDesData(heroArg hero) {
        //表数据
        Dictionary<int, heroInfo> heroTable = Game.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();

        //初始化
        heroDesArg conArg = new heroDesArg();
        // Gathers the hero's own fields and its table row into a single display object; nothing is
        // saved.
        conArg.heroArg_ = hero;
        conArg.info = heroTable[hero.id];
        conArg.heroName = hero.heroName;
        conArg.heroPic = hero.heroPic;
        conArg.bodyPic = hero.bodyPic;
        conArg.uiHeroPic = hero.uiheroPic;

        //是否是崇拜英雄
        conArg.isOrder = hero.oneIndex == orderHero;

        //是否是剩下的星星英雄
        conArg.isStar = heroTable[hero.id].quality == 1;

        //羁绊图片
        if (heroTable[hero.id].pic == "") {
            // Without a row picture, the fetter image path is the random-portrait prefix plus the
            // "fetterHeroPic" text plus ".png".
            Dictionary<int, otherInfo> otherTable = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
            string linkStr = otherTable.First(other => other.Value.linkStr == "fetterHeroPic").Value.linkString;
            string prefix = otherTable.First(other => other.Value.linkStr == "randHeroPicPath").Value.linkString;

            conArg.herofettersPic = prefix + linkStr + ".png";
        } else {
            conArg.herofettersPic = heroTable[hero.id].pic;
        }

        //评分计算
        Dictionary<int, scoreInfo> scoreTable = Game.Instance.CsvDataCached.GetCsvFileDatas<scoreInfo>();
        // Uses the same band walk as getLv, but also keeps the band's m_need in reduce.
        foreach (var i in scoreTable.Keys) {
            if (hero.heroScore < scoreTable[i].score) {
                break;
            }
            conArg.heroScore = scoreTable[i].des;
            conArg.reduce = scoreTable[i].m_need;
        }

        //类型
        Dictionary<int, styleInfo> styleTable = Game.Instance.CsvDataCached.GetCsvFileDatas<styleInfo>();
        // Style 0 means the hero has no style, and conArg.style keeps its default.
        if (heroTable[hero.id].style != 0) {
            conArg.style = styleTable[heroTable[hero.id].style];
        }

        //方位
        Dictionary<int, heroPosInfo> heroPosTable = Game.Instance.CsvDataCached.GetCsvFileDatas<heroPosInfo>();
        conArg.fullRoad = heroPosTable[heroTable[hero.id].pos].fullName;
        conArg.simpleRoad = heroPosTable[heroTable[hero.id].pos].simpleName;

        Dictionary<int, growInfo> growTable = Game.Instance.CsvDataCached.GetCsvFileDatas<growInfo>();
        conArg.attribute = new Dictionary<int, growInfo>();
        // Turns each stored grow id back into its full growTable row, keyed by attribute.
        foreach (int attr in hero.growDic.Keys) {
            conArg.attribute.Add(attr, growTable[hero.growDic[attr]]);
        }

        //擅长怪物
        Dictionary<int, monsterInfo> monsterTable = Game.Instance.CsvDataCached.GetCsvFileDatas<monsterInfo>();
        // Resolves each monster id in the row's m_beGood into its monster row, keeping the order.
        conArg.beGoodHero = new monsterInfo[heroTable[hero.id].m_beGood.Length];
        for (int i = 0; i < conArg.beGoodHero.Length; i++) {
            conArg.beGoodHero[i] = monsterTable[heroTable[hero.id].m_beGood[i]];
        }

        //羁绊
        Dictionary<int, fettersInfo> fettersTable = Game.Instance.CsvDataCached.GetCsvFileDatas<fettersInfo>();
        conArg.fetters = new List<heroInfo[]>();
        // Fetter ids missing from the fetter table are skipped. Each fetter found becomes an array
        // of the heroInfo rows in its group.
        for (int i = 0; i < heroTable[hero.id].m_fetters.Length; i++) {
            if (fettersTable.ContainsKey(heroTable[hero.id].m_fetters[i])) {
                fettersInfo findetter = fettersTable[heroTable[hero.id].m_fetters[i]];
                heroInfo[] fettersHero = new heroInfo[findetter.m_groupHero.Length];
                for (int j = 0; j < findetter.m_groupHero.Length; j++) {
                    fettersHero[j] = heroTable[findetter.m_groupHero[j]];
                }
                conArg.fetters.Add(fettersHero);
            }
        }
        // Uses the same filter as above, so fettersDes[i] describes fetters[i].
        int[] fetterIds = heroTable[hero.id].m_fetters.Where(fettersTable.ContainsKey).ToArray();
        conArg.fettersDes = new string[fetterIds.Length];
        for (int i = 0; i < conArg.fettersDes.Length; i++) {
            conArg.fettersDes[i] = fettersTable[fetterIds[i]].des;
        }
        return conArg;
    }

    public static heroValueDesArg getHeroValueDesData(heroArg hero) {
        //表数据
        Dictionary<int, heroInfo> heroTable = Game.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();

        heroValueDesArg heroValue = new heroValueDesArg();
        heroValue.baseValue = new Dictionary<int, float>();
        heroValue.devourValue = new Dictionary<int, float>();
        foreach (int attr in hero.attributeDic.Keys) {
            // The base value adds one grow step for each test already used. For attribute 10, 3
            // tests allowed, 1 left and grow id 4: 10 + (3 − 1) × 4 = 18. The grow id is used
            // directly as the step.
            heroValue.baseValue.Add(attr, hero.attributeDic[attr] + (heroTable[hero.id].m_attributeUpTime[attr] - hero.attributeUpTimeDic[attr]) * hero.growDic[attr]);
            // Attribute ids are 1-based, so attr − 1 indexes the row's devour array; a new hero
            // has devourDic equal to that array, which gives 0.
            heroValue.devourValue.Add(attr, heroTable[hero.id].m_devour[attr - 1] - hero.devourDic[attr]);
        }
        return heroValue;
    }

    /// <summary>
    /// 英雄是否能提升
    /// </summary>
    /// <returns></returns>
    public static riseArg boolRiseHero(heroArg hero)
    {
        //表数据
        Dictionary<int, scoreInfo> scoreTable = Game.Instance.CsvDataCached.GetCsvFileDatas<scoreInfo>();

        riseArg rise = new riseArg();
        // The score table must be keyed 1..Count with its top band last; a hero already at or past
        // that band's score has no next level.
        rise.hasNextLv = hero.heroScore < scoreTable[scoreTable.Count].score;
        // The candidate to consume is another hero (a different oneIndex) with the same table id
        // and the same band label. Because hasNextLv sits inside the predicate, no candidate
        // matches when there is no next level.
        var consumeH = heroData.FirstOrDefault(ma => ma.oneIndex != hero.oneIndex && ma.id == hero.id && rise.hasNextLv && getLv(ma.heroScore) == getLv(hero.heroScore));
        if (consumeH != null) {
            rise.canRise = true;
            rise.consumeHero = consumeH;
        }
        rise.riseHero = hero;
        rise.des = getHeroDesData(rise.riseHero);
        // The current band is found again by matching the label text from getHeroDesData.
        rise.currRise = scoreTable.FirstOrDefault(score => score.Value.des == rise.des.heroScore).Value;
        if (rise.hasNextLv) rise.nextRise = scoreTable[rise.currRise.id + 1];

        return rise;
    }

    /// <summary>
    /// 英雄提升
    /// </summary>
    /// <returns></returns>
    public static void riseHero(riseArg rise)
    {
        Dictionary<int, scoreInfo> scoreTable = Game.Instance.CsvDataCached.GetCsvFileDatas<scoreInfo>();

        // Expects a riseArg from boolRiseHero with canRise true, because consumeHero and the next
        // band are dereferenced below.
        scoreInfo nextRise = scoreTable[rise.currRise.id + 1];
        int maxScore = 0;
        if (scoreTable.ContainsKey(rise.currRise.id + 2)) {
            maxScore = scoreTable[rise.currRise.id + 2].score;
        } else {
            maxScore = nextRise.score + 1;
        }
        // The new score falls within the next band. With the next band at 200 and the one after at
        // 300, it is 201 to 299. At the top, Range(a, a) returns a, which is the next band's score
        // + 1.
        int scorePoint = UnityEngine.Random.Range(nextRise.score + 1, maxScore);

        Dictionary<int, growInfo> growTable = Game.Instance.CsvDataCached.GetCsvFileDatas<growInfo>();

        //随机只能加一点

        int difference = scorePoint - rise.riseHero.heroScore;

        //升级属性
        List<int> attrs = new List<int>(rise.des.attribute.Keys);

        // Each point of score gain raises one random attribute by one grow row. The loop stops
        // when the points run out or when no attribute has a following grow id, so it cannot spin
        // forever.
        while (difference > 0 && attrs.Any(a => growTable.ContainsKey(rise.des.attribute[a].id + 1))) {
            // Picks an attribute key between the first and last key inclusive, which assumes the
            // attribute keys have no gaps.
            int attr = UnityEngine.Random.Range(attrs[0], attrs[attrs.Count - 1] + 1);
            int id = rise.des.attribute[attr].id + 1;
            if (growTable.ContainsKey(id)) {
                difference--;
                rise.des.attribute[attr] = growTable[id];
                if (difference <= 0) {
                    break;
                }
            }
        }

        //提升属性
        for (int i = 1; i <= 5; i++) {
            // Every stat takes the higher of the two heroes' values. The loop assumes attributes
            // are keyed 1 to 5 in every dictionary it touches.
            if (rise.riseHero.attributeDic[i] < rise.consumeHero.attributeDic[i]) {
                rise.riseHero.attributeDic[i] = rise.consumeHero.attributeDic[i];
            }
        }

        // The rolled score is stored directly and not recomputed from the new grow rows.
        rise.riseHero.heroScore = scorePoint;

        // Copies back the grow ids that were raised in rise.des.attribute by the loop above.
        for (int i = 1; i <= 5; i++) {
            rise.riseHero.growDic[i] = rise.des.attribute[i].id;
        }

        for (int i = 1; i <= 5; i++) {
            // The remaining test counts take the lower of the two heroes' values.
            if (rise.riseHero.attributeUpTimeDic[i] > rise.consumeHero.attributeUpTimeDic[i]) {
                rise.riseHero.attributeUpTimeDic[i] = rise.consumeHero.attributeUpTimeDic[i];
            }
        }

        // Removes the consumed hero, replaces the stored entry with the same oneIndex by the
        // upgraded object at the end of the list, and saves.
        List<heroArg> da_heroData = heroData;
        da_heroData.Remove(rise.consumeHero);
        var add_heroArg = da_heroData.First(da => da.oneIndex == rise.riseHero.oneIndex);
        da_heroData.Remove(add_heroArg);
        da_heroData.Add(rise.riseHero);
        heroData = da_heroData;
    }

    /// <summary>
    /// 开始英雄属性测试
    /// </summary>
    public static void startTest(heroArg hero, int attrId, int time)
    {
        // The hero must already be in heroData, because the entry found by oneIndex is changed
        // without a null check.
        var conhero = heroData;
        var chang_hero = conhero.FirstOrDefault(da => da.oneIndex == hero.oneIndex);
        chang_hero.attributeTestId = attrId;
        // The end time is now + time, in whatever units Tools.GetNowTime returns; AllTime keeps
        // the full duration.
        chang_hero.attributeEndTime = Tools.GetNowTime() + time;
        chang_hero.AllTime = time;
        chang_hero.testState = 1;
        heroData = conhero;
    }

    /// <summary>
    /// 英雄属性测试描述
    /// </summary>
    public static heroTestDes getTestDes(heroArg hero)
    {
        heroTestDes testDes = new heroTestDes();
        testDes.state = (testState)hero.testState;
        // A running test past its end time is reported as finished. This only changes the returned
        // value, not the saved hero.
        if (testDes.state == testState.testIng && hero.attributeEndTime <= Tools.GetNowTime()) {
            testDes.state = testState.testEnd;
        }
        testDes.testAttrId = hero.attributeTestId;
        return testDes;
    }

    /// <summary>
    /// 结束英雄属性测试
    /// </summary>
    public static string[] endTest(heroArg hero)
    {
        string[] numList = new string[2];

        var conhero = heroData;
        var find = conhero.FirstOrDefault(da => da.oneIndex == hero.oneIndex);
        // Ends the test on the stored entry and uses up one test for its attribute, which makes
        // getHeroValueDesData's base value one grow step higher.
        find.attributeEndTime = 0;
        find.testState = 0;
        //减少剩余次数
        find.attributeUpTimeDic[find.attributeTestId]--;
        // The label is looked up under "att" plus the attribute id, so this must happen before
        // attributeTestId is reset to −1 below.
        string testAttrStr = Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>().First(other => other.Value.linkStr == "att" + find.attributeTestId).Value.linkString;
        numList[0] = testAttrStr;
        // Returns the attribute label and the attribute's grow id as text.
        numList[1] = "" + find.growDic[find.attributeTestId];
        find.attributeTestId = -1;
        heroData = conhero;
        return numList;
    }


    #endregion

    /// <summary>
    /// Removes and saves the hero first, then applies the material change. The result of reduce is
    /// not checked, and reduce changes counts only when every item is sufficient.
    /// </summary>
    public static string[] fireHero(heroArg hero, reduceArg[] reduce) {
        Dictionary<int, materialInfo> materialTable = Game.Instance.CsvDataCached.GetCsvFileDatas<materialInfo>();

        // Layout: the hero name, then a name and count pair for each material. Two materials give
        // 5 entries.
        string[] nameList = new string[reduce.Length * 2 + 1];

        List<heroArg> heroDate = heroData;
        heroDate.Remove(hero);
        heroData = heroDate;

        // The Saver prefix is needed because the parameter named reduce hides the method of the
        // same name.
        Saver.reduce(reduce, true);

        nameList[0] = hero.heroName;
        int strIndex = 1;
        foreach (var redu in reduce) {
            nameList[strIndex] = materialTable[redu.id].matName;
            nameList[strIndex + 1] = "" + redu.count;
            strIndex += 2;
        }

        return nameList;
    }

    /// <summary>
    /// 签约英雄
    /// </summary>
    /// <param name="hero"></param>
    public static void signHero(heroArg hero) {
        // Appends and saves; duplicates are not checked.
        List<heroArg> hd = heroData;
        hd.Add(hero);
        heroData = hd;
    }

    #region 崇拜——Order
    //英雄的索引
    private static long m_orderHero = -1;
    public static long orderHero {
        get {
            return getOrderHero();
        }
        set {
            setOrderHero(value);
        }
    }

    /// <summary>
    /// −1 is both the unloaded marker and the saved default, so while no hero is chosen, each read
    /// goes back to ES3.
    /// </summary>
    private static long getOrderHero() {
        if (m_orderHero == -1) {
            m_orderHero = ES3.Load<long>("S_OrderHero", -1);
        }
        return m_orderHero;
    }
    private static void setOrderHero(long result) {
        ES3.Save<long>("S_OrderHero", result);
        m_orderHero = result;
    }

    public static heroArg getOrderHeroArg() {
        // Returns null when no stored hero has the chosen oneIndex.
        return heroData.FirstOrDefault(h => h.oneIndex == orderHero);
    }

    #endregion


    #region 材料
    /// <summary>
    /// Stays null until first read and follows the same shared-list and save-on-assign pattern as
    /// heroData.
    /// </summary>
    private static List<materialArg> m_material;
    public static List<materialArg> materialData {
        get {
            return getMaterial();
        }
        set {
            setMaterial(value);
        }
    }

    /// <summary>
    /// 材料数据
    /// </summary>
    /// <returns></returns>
    private static List<materialArg> getMaterial() {
        if (m_material == null) {
            m_material = ES3.Load<List<materialArg>>("S_MaterialData", new List<materialArg>());
        }
        return m_material;
    }

    /// <summary>
    /// 设置材料
    /// </summary>
    /// <param name="dic"></param>
    private static void setMaterial(List<materialArg> dic) {
        ES3.Save<List<materialArg>>("S_MaterialData", dic);
        m_material = dic;
    }




    /// <summary>
    /// 查询材料
    /// </summary>
    /// <param name="kind">材料类型</param>
    /// <returns></returns>
    public static materialArg getMat(materKind kind) {
        // Finds the table row whose kindId matches the kind's string form, then the owned entry
        // with that id.
        var mat_ = materialData;
        Dictionary<int, materialInfo> materialTable =
            Game.Instance.CsvDataCached.GetCsvFileDatas<materialInfo>();
        string kindId = Tools.convertToString(kind);
        var findMat = materialTable.FirstOrDefault(mat => mat.Value.kindId == kindId);
        var mater = mat_.FirstOrDefault(mat => mat.id == findMat.Value.id);
        // An unowned material comes back as a new object with that id. It is not added to the
        // list, so changing it saves nothing.
        if (mater == null) {
            mater = new materialArg();
            mater.id = findMat.Value.id;
        }
        return mater;
    }

    /// <summary>
    /// 扣除材料
    /// </summary>
    /// <param name="reduce">需要扣除的材料</param>
    /// <param name="isTrue">是否真正扣除</param>
    /// <returns></returns>
    public static reduceResultArg reduce(reduceArg[] reduce, bool isTrue = false) {
        // Checks every requested item against the owned count. allBool[i] is true when item i is
        // covered, and isEnough is false if any item falls short. Counts change only when isTrue
        // is set and every item is covered.
        reduceResultArg result = default(reduceResultArg);
        result.allBool = new bool[reduce.Length];
        result.isEnough = true;
        //扣除材料数量
        int index = 0;

        //需要修改的材料以及材料对象是否存在的字典
        Dictionary<materialArg, bool> matArg = new Dictionary<materialArg, bool>();

        //扣除的材料数量
        List<int> countList = new List<int>();
        // Each item is checked against the stock as it was before any deduction, so two items with
        // the same id are not added up.
        foreach (reduceArg item in reduce) {

            //查询自身材料剩余数量
            var mat_ = materialData;

            var find = mat_.FirstOrDefault(mat => mat.id == item.id);

            //判断是否存在材料
            if (find == null) {
                find = new materialArg();
                find.id = item.id;
                find.count = 0;
                // Missing materials get a fresh placeholder with count 0 that is appended only if
                // the deduction goes ahead. Repeating an owned id would add the same key twice and
                // throw.
                matArg.Add(find, false);
            } else {
                matArg.Add(find, true);
            }

            //添加要扣除的材料数量
            countList.Add(item.count);

            //判断是否足够
            if (find.count - item.count >= 0) {
                // Owning 5 and needing 3 passes (5 − 3 = 2 ≥ 0); needing 6 fails.
                result.allBool[index] = true;
            } else {
                result.isEnough = false;
            }
            index++;
        }

        if (isTrue && !result.allBool.Contains(false)) {
            int ii = 0;
            // Counts are paired with keys by position, in the order the items were added.
            foreach (var mat in matArg.Keys) {
                mat.count -= countList[ii];

                if (matArg[mat] == false) {
                    // Placeholders are appended to the cached list, which the loop above loaded
                    // through materialData.
                    m_material.Add(mat);
                }
                ii++;
            }

            materialData = m_material;

            // Broadcasts "ChangeCoin" only after counts have actually changed, so listeners can
            // refresh.
            GameFrameWork.Messenger.Broadcast("ChangeCoin");
        }
        return result;
    }

    #endregion


    #region 搜寻塔数据

    /// <summary>
    /// Search slots follow the same lazily loaded, save-on-assign pattern as the other lists.
    /// </summary>
    private static List<searchArg> m_searchData;

    public static List<searchArg> searchData {
        get {
            return getSearchData();
        }
        set {
            setSearchData(value);
        }
    }

    private static List<searchArg> getSearchData() {
        if (m_searchData == null) {
            m_searchData = ES3.Load<List<searchArg>>("S_SearchData", new List<searchArg>());
        }
        return m_searchData;
    }
    private static void setSearchData(List<searchArg> result) {
        ES3.Save<List<searchArg>>("S_SearchData", result);
        m_searchData = result;
    }

    /// <summary>
    /// 特殊解锁
    /// </summary>
    /// <param name="index"></param>
    public static searchArg lockSearchData(int index, astrologyObj obj = null) {
        // Reuses the slot with this index or appends a new one, then sets it to searching and
        // saves.
        var arr_searchData = searchData;
        var find = arr_searchData.FirstOrDefault(da => da.index == index);
        if (find == null) {
            //空位
            find = new searchArg();
            arr_searchData.Add(find);
        }
        find.index = index;
        find.state = (int)astrologyState.searchIng;

        searchData = arr_searchData;

        if (obj != null) {
            obj.changeState((astrologyState)find.state);
        }
        return find;
    }

    /// <summary>
    /// 保存搜寻状态
    /// </summary>
    /// <param name="index"></param>
    public static void saveSearchState(int index, astrologyState state)
    {
        var arr_searchData = searchData;
        // The slot must already exist; FirstOrDefault is dereferenced directly.
        arr_searchData.FirstOrDefault(da => da.index == index).state = (int)state;
        searchData = arr_searchData;
    }

    /// <summary>
    /// 计算搜寻数据
    /// </summary>
    /// <param name="index"></param>
    public static searchArg calSearchData(int index) {
        Dictionary<int, astrologyFuncInfo> astrologyFuncTable =
            Game.Instance.CsvDataCached.GetCsvFileDatas<astrologyFuncInfo>();
        // Builds cumulative upper bounds in table order. With weights 10, 20 and 30 for ids 1, 2
        // and 3, the bounds are 10, 30 and 60 and the total is 60.
        Dictionary<int, int> probabilityDic = new Dictionary<int, int>();
        int total = 0;
        foreach (var id in astrologyFuncTable.Keys) {
            total += astrologyFuncTable[id].prop;
            probabilityDic.Add(id, total);
        }

        // Draws eight function ids without replacement. Once the pool is empty or its weight is 0,
        // Range(0, 0) returns 0, nothing matches and the entry stays 0.
        int[] searchFuncId = new int[8];

        for (int i = 0; i < 8; i++) {
            bool boolFunc = false;
            int randFunc = UnityEngine.Random.Range(0, total);
            foreach (var id in probabilityDic.Keys) {
                // The first bound greater than the roll wins. In the example, a roll of 15 picks
                // id 2.
                if (randFunc < probabilityDic[id]) {
                    searchFuncId[i] = id;
                    boolFunc = true;
                    break;
                }
            }

            if (boolFunc) {
                // Removes the drawn weight. After drawing id 2, the total is 40 and id 3's bound
                // drops to 40, while id 1 keeps 10. Lowering only the larger ids assumes the table
                // enumerates in ascending id order.
                total -= astrologyFuncTable[searchFuncId[i]].prop;
                probabilityDic.Remove(searchFuncId[i]);
                List<int> ids = new List<int>(probabilityDic.Keys);
                for (int j = 0; j < ids.Count; j++) {
                    int id = ids[j];
                    if (searchFuncId[i] < id) {
                        probabilityDic[id] -= astrologyFuncTable[searchFuncId[i]].prop;
                    }
                }
            }
        }

        var arr_searchData = searchData;
        searchArg search = arr_searchData.FirstOrDefault(da => da.index == index);
        // The draw is stored only if the slot exists; the list is saved either way and null is
        // returned for a missing slot.
        if (search != null) {
            search.state = (int)astrologyState.sureHero;
            search.unSureFuncId = searchFuncId;
        }
        searchData = arr_searchData;

        return search;
    }

    /// <summary>
    /// The cache lives only in memory and is never saved. It maps a slot index to the function rows
    /// picked for it.
    /// </summary>
    public static Dictionary<int, astrologyFuncInfo[]> cacheFuncIdArr {
        //index,funcId
        get
        {
            if (m_cacheFuncIdArr == null)
            {
                m_cacheFuncIdArr = new Dictionary<int, astrologyFuncInfo[]>();
            }
            return m_cacheFuncIdArr;
        }
    }
    private static Dictionary<int, astrologyFuncInfo[]> m_cacheFuncIdArr;

    /// <summary>
    /// 保存都是未知的职能id（正式版本之前使用）
    /// </summary>
    public static void calCacheFuncId() {
        Dictionary<int, astrologyFuncInfo> astrologyFuncTable =
            Game.Instance.CsvDataCached.GetCsvFileDatas<astrologyFuncInfo>();

        // Rebuilds the cache from the saved function ids, skipping 0 entries.
        foreach (var search in searchData) {
            if (search.funcId != null) {
                for (int i = 0; i < search.funcId.Length; i++) {
                    if (search.funcId[i] != 0) {
                        cacheFuncId(search.index, i, astrologyFuncTable[search.funcId[i]]);
                    } 
                }
            }
        }
    }

    /// <summary>
    /// 选中可能是不知道的职能
    /// </summary>
    /// <param name="index"></param>
    /// <param name="funcId"></param>
    public static void cacheFuncId(int index, int funcIdIndex, astrologyFuncInfo funcId)
    {
        if (m_cacheFuncIdArr == null)
        {
            m_cacheFuncIdArr = new Dictionary<int, astrologyFuncInfo[]>();
        }

        // Each slot gets two positions, so funcIdIndex must be 0 or 1.
        if (!m_cacheFuncIdArr.ContainsKey(index))
        {
            m_cacheFuncIdArr.Add(index, new astrologyFuncInfo[2]);
        }

        m_cacheFuncIdArr[index][funcIdIndex] = funcId;
    }

    /// <summary>
    /// 清除未知面板
    /// </summary>
    public static void clearCacheFuncId() {
        // Clearing and then nulling means the next access creates a new empty dictionary.
        if (m_cacheFuncIdArr != null) {
            m_cacheFuncIdArr.Clear();
        }
        m_cacheFuncIdArr = null;
    }

    /// <summary>
    /// 保存搜寻上是已知的职能（正式版本搜寻之前使用）
    /// </summary>
    /// <param name="index"></param>
    public static void saveFuncId(int index) {
        var arr_searchData = searchData;
        searchArg search = arr_searchData.FirstOrDefault(da => da.index == index);
        
        // Copies the cached picks into the slot's funcId; empty positions stay 0, and the saved
        // ids are kept when nothing is cached.
        if (m_cacheFuncIdArr != null && m_cacheFuncIdArr.ContainsKey(index) && m_cacheFuncIdArr[index] != null)
        {
            search.funcId = new int[m_cacheFuncIdArr[index].Length];

            for (int i = 0; i < m_cacheFuncIdArr[index].Length; i++)
            {
                if (m_cacheFuncIdArr[index][i] != null)
                {
                    search.funcId[i] = m_cacheFuncIdArr[index][i].id;
                }
            }
        }

        Dictionary<int, otherInfo> otherTalbe =
            Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
        //连接符，与需要查询的ID
        //"astrologyTime"
        int time = int.Parse(otherTalbe.First(other => other.Value.linkStr == "astrologyTime").Value.linkString);
        // The end time is the current thread time plus the "astrologyTime" value, which is parsed
        // as an int.
        search.endTime = Game.Instance.TimeThread.CrrTime + time;

        searchData = arr_searchData;
    }

    /// <summary>
    /// 星象搜寻计时
    /// </summary>
    /// <param name="selectTip"></param>
    public static void showSearchTime(searchArg search, Image progImg = null, Text progText = null)
    {
        timeObjArg selectArg = new timeObjArg();
        // The id includes "UI" when a progress image is given, so the UI timer and the plain timer
        // of one slot do not share an id.
        selectArg.oneIndex = "searchTip" + (progImg == null ? "" : "UI") + search.index;
        selectArg.timeType = timeType.normal;
        selectArg.timeValue = search.endTime;

        selectArg.progImg = progImg;

        //连接符，与需要查询的ID
        //"astrologyTime"
        Dictionary<int, otherInfo> otherTalbe =
            Game.Instance.CsvDataCached.GetCsvFileDatas<otherInfo>();
        int time = int.Parse(otherTalbe.First(other => other.Value.linkStr == "astrologyTime").Value.linkString);

        // The progress maximum is the full search duration used by saveFuncId.
        selectArg.sliderMaxNum = time;
        selectArg.text = progText;
        selectArg.sendEvent = GameEventEnum.AstrologyEndTime;
        selectArg.sendData = search;

        // Sends the timer description to the TimeThread event; when it ends, AstrologyEndTime is
        // sent with this slot.
        Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.TimeThread, selectArg);
    }

    /// <summary>
    /// 选中英雄（随机）
    /// </summary>
    public static heroArg selectHero(int selectBoxIndex)
    {
        int posKey = -1;
        int qualityKey = -1;
        Dictionary<int, astrologyFuncInfo> astrologyFuncTable =
            Game.Instance.CsvDataCached.GetCsvFileDatas<astrologyFuncInfo>();

        var arr_searchData = searchData;
        var search = arr_searchData.FirstOrDefault(da => da.index == selectBoxIndex);

        // Once rolled, a slot's hero is returned unchanged until removeSearch clears it.
        if (search.hero != null) {
            return search.hero;
        }

        Dictionary<int, int> allPosDic = null;
        Dictionary<int, int> allQualityDic = null;
        Dictionary<int, int> allUpDic = null;

        // Missing or 0 function ids become −1, so the function table must contain a row keyed −1.
        // The replacement is saved with the slot below.
        if (search.funcId == null) {
            search.funcId = new int[] { -1, -1 };
        }

        for (int i = 0; i < search.funcId.Length; i++) {
            if (search.funcId[i] == 0) {
                search.funcId[i] = -1;
            }
            var func = astrologyFuncTable[search.funcId[i]];
            if (allPosDic == null) {
                allPosDic = new Dictionary<int, int>(func.m_pos);
                allQualityDic = new Dictionary<int, int>(func.m_quality);
                allUpDic = new Dictionary<int, int>(func.m_up);
            } else {
                // Sums the weight maps of both functions. Pos maps {1:10} and {1:5, 2:5} give
                // {1:15, 2:5}.
                foreach (var pos in func.m_pos.Keys) {
                    if (allPosDic.ContainsKey(pos))
                    {
                        allPosDic[pos] += func.m_pos[pos];
                    } else
                    {
                        allPosDic.Add(pos, func.m_pos[pos]);
                    }
                }

                foreach (var quality in func.m_quality.Keys) {
                    if (allQualityDic.ContainsKey(quality))
                    {
                        allQualityDic[quality] += func.m_quality[quality];
                    }
                    else
                    {
                        allQualityDic.Add(quality, func.m_quality[quality]);
                    }
                }

                foreach (var up in func.m_up.Keys)
                {
                    if (allUpDic.ContainsKey(up))
                    {
                        allUpDic[up] += func.m_up[up];
                    }
                    else
                    {
                        allUpDic.Add(up, func.m_up[up]);
                    }
                }
            }
        }

        // GameTools.getWishKey turns the summed maps into one position key and one quality key.
        posKey = GameTools.getWishKey(allPosDic);
        allPosDic = null;
        qualityKey = GameTools.getWishKey(allQualityDic);
        allQualityDic = null;

        Dictionary<int, heroInfo> allHeroTable = Game.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();
        Dictionary<int, qualityInfo> qualityTable =
            Game.Instance.CsvDataCached.GetCsvFileDatas<qualityInfo>();

        Dictionary<int, heroInfo> heroTable = null;
        // A quality key with no quality row means the heroes are filtered by position only.
        if (qualityTable.ContainsKey(qualityKey))
        {
             heroTable = allHeroTable.Where(hero => {
                return hero.Value.pos == posKey && hero.Value.quality == qualityKey;
            }).ToDictionary((k)=> {
                return k.Key;
            }, (v)=> {
                return v.Value;
            });
        } else
        {
            heroTable = allHeroTable.Where(hero => {
                return hero.Value.pos == posKey;
            }).ToDictionary((k) => {
                return k.Key;
            }, (v) => {
                return v.Value;
            });
        }

        List<int> heroTabKey = new List<int>(heroTable.Keys);
        //[0,n)
        int findKey = -1;
        // Picks uniformly among the matching heroes. An empty match leaves Range(0, 0) at 0 and
        // indexing the empty key list throws.
        findKey = UnityEngine.Random.Range(0, heroTabKey.Count);
        findKey = heroTabKey[findKey];
        // The summed up-map becomes initHero's upgrade map, raising grow ids within the table cap.
        search.hero = initHero(heroTable[findKey], allUpDic);
        searchData = arr_searchData;
        return search.hero;
    }

    /// <summary>
    /// 移除搜寻数据
    /// </summary>
    /// <param name="index"></param>
    public static void removeSearch(int index)
    {
        var arr_searchData = searchData;
        searchArg search = arr_searchData.First(se => se.index == index);
        // Resets the slot to searching, clears its timer, hero and function ids, and keeps it in
        // the list.
        search.state = (int)astrologyState.searchIng;
        search.endTime = -1;
        search.hero = null;
        search.funcId = null;
        search.unSureFuncId = null;
        searchData = arr_searchData;
        
        // Raises AstrologyReInit after saving so listeners can rebuild from the reset slot.
        Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent(GameEventEnum.AstrologyReInit);
    }

    //签约当前英雄
    public static bool signSearch(reduceArg[] reduce, bool isTrue, heroArg hero)
    {
        //用于扣除材料的字段
        bool isDone = false;
        // A dry run decides the result. With isTrue false this only reports whether the player can
        // afford it. With isTrue true, it deducts the materials and signs the hero.
        if (Saver.reduce(reduce, false).isEnough)
        {
            if (isTrue) {
                Saver.reduce(reduce, true);
                Saver.signHero(hero);
            }
            isDone = true;
        }else
        {
            isDone = false;
        }
        return isDone;
    }

    #endregion
}
