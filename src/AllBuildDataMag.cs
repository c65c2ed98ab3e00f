/*
 * Keeps the map's registered units in two name-keyed dictionaries and two lists of Transforms, and
 * answers tower, lane, jungle and hero queries for the AI from them. Every query goes through
 * GetTrees, which scans both dictionaries for objects that carry a BehaviorTree and filters them
 * by the tree's ThisCamp and ThisCreeps variables. Tower queries then order one lane by distance
 * from that camp's Crystal tower. The dictionaries must be installed through Add, AddForRed or
 * DIctioary before any lookup. The front-tower cache is filled on first use and rebuilt only by
 * setMyTeamFrontTower, and Clear resets everything between games.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
// 存储建筑的数据
public  class AllBuildDataMag : BaseMonoInstance<AllBuildDataMag>
{

    private Dictionary<string, ObjectInformation> keyValuePairs = new Dictionary<string, ObjectInformation>();
    private Dictionary<string, ObjectInformation> keyValuePairsRed = new Dictionary<string, ObjectInformation>();
    public  List<SharedVariable> blueSharedVariables=new List<SharedVariable>();
    public  List<SharedVariable> RedSharedVariables=new List<SharedVariable>();

    public  List<Vector3> TheVector3=new List<Vector3>();


    public  List<Transform> TheTransformsblue = new List<Transform>();
    public  List<Transform> TheTransformsred = new List<Transform>();


    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException when the name is not registered, and no
    /// fallback is tried; the other name lookups below behave the same way.
    /// </summary>
    public  ObjectInformation GetTableConfg(string key)
    {
        return keyValuePairs[key];
    }

    public  ObjectInformation GetTableConfgForRed(string key)
    {
        return keyValuePairsRed[key];
    }

    
    /// <summary>
    /// Write-only, and it replaces the whole dictionary instead of merging into it, so entries
    /// added earlier are dropped.
    /// </summary>
    public  Dictionary<string, ObjectInformation> Add
    {
        set
        {
            keyValuePairs = value;
        }
    }

    public  Dictionary<string, ObjectInformation> AddForRed
    {
        set
        {
            keyValuePairsRed = value;
        }
    }


    public void DIctioary(Dictionary<string, ObjectInformation> blue, Dictionary<string, ObjectInformation> red)
    {
        keyValuePairs = blue;
        keyValuePairsRed = red;
    }
    /// <summary>
    /// 蓝防守点
    /// </summary>
    public  Vector3 DiViewThisblue(string FindWithName)
    {
        return keyValuePairsRed[FindWithName].transform.position;
    }

    /// <summary>
    /// 红防守点
    /// </summary>
    public  Vector3 DiViewThisEs(string FindWithName)
    {

        return keyValuePairs[FindWithName].transform.position;
    }

    /// <summary>
    /// SoldiersMag passes the names of its spawn points here, so those names must be present in
    /// keyValuePairs.
    /// </summary>
    public Transform GetTransByName(string FindWithName)
    {
        return keyValuePairs[FindWithName].transform;
    }

    public  void AddTransformForB(Transform transform)
    {
        TheTransformsblue.Add(transform);
    }

        /// <summary>
        /// Takes the Transform at index out of the list and returns it, or returns null when index
        /// is not below Count. With three entries, index 2 returns and removes the last one, while
        /// index 3 returns null. Remove deletes the first equal entry, which is the one at index
        /// unless the same Transform also sits earlier in the list.
        /// </summary>
        public  Transform GetTheTransformsBfoe(int index)
    {
        Transform transform;
        if (TheTransformsblue.Count > index)
        {
            transform = TheTransformsblue[index];
            TheTransformsblue.Remove(transform);
            return transform;
        }
        else
        {

            return null;

        }
    }
    public  void RemoveBlueForB(Transform transform)
    {
        TheTransformsblue.Remove(transform);
    }

    public  void AddTransformForR(Transform transform)
    {
        TheTransformsred.Add(transform);
    }

    /// <summary>
    /// Applies the same take-by-index rule as GetTheTransformsBfoe, but to TheTransformsred.
    /// </summary>
    public  Transform GetTheTransformsSecond(int index)
    {
        Transform transform;
        if (TheTransformsred.Count > index)
        {
            transform = TheTransformsred[index];
            TheTransformsred.Remove(transform);
            return transform;
        }
        else
        {
            return null;
        }
    }
    public  void RemoveRedForB(Transform transform)
    {
        TheTransformsred.Remove(transform);
    }
    public  void Clear()
    {
        TheTransformsblue.Clear();
        TheTransformsred.Clear();
        // The dictionaries are held by reference, so this also empties the very instances that
        // were handed to Add, AddForRed or DIctioary.
        keyValuePairs.Clear();
        keyValuePairsRed.Clear();
        // Emptying the cache makes the next GetMyTeamFrontTower rebuild it from whatever
        // dictionaries are installed then.
        frontTowers.Clear();
    }

    /// <summary>
    /// 地图上带行为树的单位,按阵营(null为任意)与种类
    /// </summary>
    private List<BehaviorTree> GetTrees(Camp? camp, IsCreeps creeps)
    {
        List<BehaviorTree> trees = new List<BehaviorTree>();
        foreach (Dictionary<string, ObjectInformation> dic in new[] { keyValuePairs, keyValuePairsRed })
        {
            foreach (ObjectInformation information in dic.Values)
            {
                BehaviorTree b = information.GetComponent<BehaviorTree>();
                // A null camp matches either side, and because of the short-circuit ThisCamp is
                // not read in that case. ThisCreeps is always read, so every stored value must
                // unbox to those enums.
                if (b != null && (camp == null || (Camp)b.GetVariable("ThisCamp").GetValue() == camp) && (IsCreeps)b.GetVariable("ThisCreeps").GetValue() == creeps)
                {
                    trees.Add(b);
                }
            }
        }
        return trees;
    }

    private static float Blood(BehaviorTree b)
    {
        // Convert.ToSingle accepts whatever numeric type BloodNum holds; SoldiersMag stores it as
        // a float.
        return System.Convert.ToSingle(b.GetVariable("BloodNum").GetValue());
    }

    private static Professional Road(BehaviorTree b)
    {
        return (Professional)b.GetVariable("ThisProfessional").GetValue();
    }

    private static Camp Other(Camp camp)
    {
        // Red maps to Blue, and every value other than Blue also maps to Blue.
        return camp == Camp.Blue ? Camp.Red : Camp.Blue;
    }

    /// <summary>
    /// 某方某路的塔,由高地到前线(离己方水晶由近到远)
    /// </summary>
    private List<BehaviorTree> GetRoadTowers(Camp camp, Professional professional)
    {
        List<BehaviorTree> towers = GetTrees(camp, IsCreeps.Tower);
        // The camp's Crystal-lane tower is the reference point, so that camp must have such a
        // tower; otherwise Find yields null here.
        Vector3 home = towers.Find(b => Road(b) == Professional.Crystal).transform.position;
        towers = towers.FindAll(b => Road(b) == professional);
        // Sorting by ascending distance puts the high-ground tower first and the front tower last,
        // and dead towers stay in the list. Distances 5, 20 and 12 sort to 5, 12, 20.
        towers.Sort((x, y) => Vector3.Distance(x.transform.position, home).CompareTo(Vector3.Distance(y.transform.position, home)));
        return towers;
    }

    /// <summary>
    /// 小兵的第index个目标: 本路敌方的塔,从前线往高地
    /// </summary>
    public Transform GetNextTarget(Camp camp, Professional professional, int index)
    {
        List<BehaviorTree> towers = GetRoadTowers(Other(camp), professional);
        // Counts from the end of the list. With three enemy lane towers, index 0 gives towers[2],
        // the front one, and index 2 gives the high-ground one; index 3 or more is out of range.
        return towers[towers.Count - 1 - index].transform;
    }

    /// <summary>
    /// Keyed by the camp name, an underscore and the profession name. Each value is the frontmost
    /// living tower, or null once every tower in that lane is down.
    /// </summary>
    private Dictionary<string, Transform> frontTowers = new Dictionary<string, Transform>();

    /// <summary>
    /// 己方本路最前方的塔
    /// </summary>
    public Transform GetMyTeamFrontTower(Camp camp, Professional professional)
    {
        // Only a missing key triggers a rebuild. A stored null, or a tower that has died since, is
        // returned as it is until setMyTeamFrontTower runs again.
        if (!frontTowers.ContainsKey(camp + "_" + professional))
        {
            setMyTeamFrontTower();
        }
        return frontTowers[camp + "_" + professional];
    }

    /// <summary>
    /// 记录双方每路最前方的存活的塔(塔被摧毁时重新记录)
    /// </summary>
    public void setMyTeamFrontTower()
    {
        foreach (Camp camp in new[] { Camp.Blue, Camp.Red })
        {
            for (int i = 1; i < 4; i++)
            {
                // Only profession values 1 to 3 are covered, so the cache holds those six keys.
                // Other professions are still not found after the rebuild, and a lane whose towers
                // all have BloodNum of 0 or less stores null.
                List<BehaviorTree> towers = GetRoadTowers(camp, (Professional)i).FindAll(b => Blood(b) > 0);
                frontTowers[camp + "_" + (Professional)i] = towers.Count > 0 ? towers[towers.Count - 1].transform : null;
            }
        }
    }

    /// <summary>
    /// 本方野区可攻击的野怪
    /// </summary>
    public Transform GetAwild(Camp camp)
    {
        // Returns the first living unit in dictionary order, not the nearest one, or null when
        // none is alive.
        return GetTrees(camp, IsCreeps.IsCreepTrue).Find(b => Blood(b) > 0)?.transform;
    }

    /// <summary>
    /// 存活的龙
    /// </summary>
    public Transform GetDragon()
    {
        return GetTrees(null, IsCreeps.dragon).Find(b => Blood(b) > 0)?.transform;
    }

    private static Transform MinBlood(List<BehaviorTree> trees)
    {
        BehaviorTree min = null;
        foreach (BehaviorTree b in trees)
        {
            // Ties keep the earlier tree. With bloods 0, 30, 12 and 12, the dead one is skipped
            // and the third entry is returned.
            if (Blood(b) > 0 && (min == null || Blood(b) < Blood(min)))
            {
                min = b;
            }
        }
        return min?.transform;
    }

    /// <summary>
    /// 敌方血量最低的塔
    /// </summary>
    public Transform GetOtherTeam(Camp camp)
    {
        return MinBlood(GetTrees(Other(camp), IsCreeps.Tower));
    }

    /// <summary>
    /// 敌方血量最低的英雄
    /// </summary>
    public Transform GetOtherTeamMiBlood(Camp camp)
    {
        return MinBlood(GetTrees(Other(camp), IsCreeps.hero));
    }

    /// <summary>
    /// 敌方本路的对线英雄
    /// </summary>
    public Transform AHeroToTheLine(Camp camp, Professional professional)
    {
        // Returns the first enemy hero whose ThisProfessional equals the lane, or null when there
        // is none.
        return GetTrees(Other(camp), IsCreeps.hero).Find(b => Road(b) == professional)?.transform;
    }

    /// <summary>
    /// 己方本路的高地塔
    /// </summary>
    public BehaviorTree GetHighTower(Camp camp, Professional professional)
    {
        // Index 0 of the distance-sorted list is the tower nearest its own Crystal, alive or not.
        // An empty lane throws ArgumentOutOfRangeException.
        return GetRoadTowers(camp, professional)[0];
    }

    /// <summary>
    /// 双方英雄的经济总和,交给战斗界面显示
    /// </summary>
    public void SetMonery()
    {
        int blue = 0, red = 0;
        // The (int) cast unboxes, so Economic must hold a boxed int exactly; a boxed float there
        // throws InvalidCastException.
        foreach (BehaviorTree b in GetTrees(Camp.Blue, IsCreeps.hero)) blue += (int)b.GetVariable("Economic").GetValue();
        foreach (BehaviorTree b in GetTrees(Camp.Red, IsCreeps.hero)) red += (int)b.GetVariable("Economic").GetValue();
        // Listeners of MoneryShow receive the blue total first and then the red total, both as
        // strings.
        GameFrameWork.Messenger.Broadcast("MoneryShow", blue.ToString(), red.ToString());
    }
}
