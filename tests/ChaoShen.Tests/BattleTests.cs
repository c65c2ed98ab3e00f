/*
 * Plays whole matches on a small map built in code and checks the game's rules through unit state,
 * Messenger broadcasts and the HUD. NewMatch builds the map inactive, switches it on, runs a
 * frame, subscribes listeners that append to the shared heard list, calls GameMapInit.Init and
 * runs one more frame; every test starts with it. Node, Unit and Tower build the objects, Touch
 * and RunUntil move the match on, and Soldier finds a spawned soldier by lane. The tests then
 * advance frames with Player.Run and assert on statuses, blood, economy, lane lists, heard
 * messages and HUD text.
 */
using System.Collections.Generic;
using System.Linq;
using GameFrameWork;
using Pathfinding;
using Spine.Unity;
using TMPro;
using UnityEngine;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The match's rules, on a small map made here (the battle map is an engine scene).</summary>
    public class BattleTests : GameTest
    {
        /// <summary>
        /// Root of the map NewMatch builds; Soldier and the wave test look soldiers up under it by
        /// path, so the child names given here are part of what the tests rely on.
        /// </summary>
        private GameObject map;
        private Player_Mag blueTop, blueWild;
        private Enemy_Mag redTop, redWild;
        private Tower_Mag blueCrystal, redCrystal, blueTower, redTower;
        private Creeps_Mag wolf, boar;
        /// <summary>
        /// Every message the listeners catch, as "name argument" strings in arrival order; tests
        /// read its last entries or filter it by prefix, so the order of appends matters.
        /// </summary>
        private readonly List<string> heard = new List<string>();

        /// <summary>
        /// A map along x: the blue base at 0, the red base at 100; three routes (top y=10, mid y=0, bottom y=-10),
        /// each base -> middle -> base; a crystal, two gate towers and one tower a lane a side (red's top heroes hold
        /// RedBuild/Xia); five heroes a side, as the match screen's rows read them; a jungle creep a side.
        /// </summary>
        private void NewMatch()
        {
            Play.NewSave();
            map = new GameObject("GameMap 3");
            // The map is built inactive and switched on only after the whole hierarchy, the pools
            // and the effects exist.
            map.SetActive(false);
            map.AddComponent<GameMapInit>();
            Transform m = Node("Map", map.transform, 0, 0);
            m.gameObject.AddComponent<AllBuildMag>();
            Transform routes = Node("RouteGam", m, 0, 0);
            for (int r = 0; r < 3; r++)
            {
                Transform route = Node("Route" + r, routes, 0, 0);
                // Route r gets waypoints at x = 0, 50 and 100 with y = 10 - 10r, so r=0 gives y=10
                // (top), r=1 gives 0 and r=2 gives -10; route 0's middle waypoint (50, 10) is the
                // TargetPos the soldier test expects.
                for (int w = 0; w < 3; w++) Node("W" + w, route, 50 * w, 10 - 10 * r);
            }
            // Three named neutral points on the mid line: F1 near the blue base (x=2), F8 near the
            // red base (x=98) and A1 halfway (x=50).
            foreach (var p in new[] { ("F1", 2f), ("F8", 98f), ("A1", 50f) })
                Node(p.Item1, m, p.Item2, 0).gameObject.AddComponent<AllAttribute>().thisCamp = camp.neutral;
            // Both side groups sit at the origin, so their towers' local positions are also their
            // map positions.
            Transform blue = Node("BlueBuild", m, 0, 0), red = Node("RedBuild", m, 0, 0);
            blueCrystal = Tower(blue, "F2", camp.blueCamp, Professional.Crystal, 0, 0);
            redCrystal = Tower(red, "F7", camp.redCamp, Professional.Crystal, 100, 0);
            foreach (string lane in new[] { "Menya", "Shang", "Zhong", "Xia" }) { Node(lane, blue, 0, 0); Node(lane, red, 0, 0); }
            for (int i = 0; i < 2; i++)
            {
                // i=0 puts the gate towers at y=3 and i=1 at y=-3, at x=5 for blue and x=95 for
                // red, flanking each base.
                Tower(blue.Find("Menya"), "B_Y" + i, camp.blueCamp, Professional.TheFrontTeethTower, 5, 3 - 6 * i);
                Tower(red.Find("Menya"), "R_Y" + i, camp.redCamp, Professional.TheFrontTeethTower, 95, 3 - 6 * i);
            }
            // Blue's lane towers stand at x=30 on the three route heights; only the top one is
            // kept in a field.
            blueTower = Tower(blue.Find("Shang"), "B_T1", camp.blueCamp, Professional.OnTheRoad, 30, 10);
            Tower(blue.Find("Zhong"), "B_T2", camp.blueCamp, Professional.TheMiddle, 30, 0);
            Tower(blue.Find("Xia"), "B_T3", camp.blueCamp, Professional.UnderTheRoad, 30, -10);
            // Red's lane towers mirror blue's at x=70; the top one is kept as redTower.
            redTower = Tower(red.Find("Xia"), "R_T1", camp.redCamp, Professional.OnTheRoad, 70, 10);
            Tower(red.Find("Zhong"), "R_T2", camp.redCamp, Professional.TheMiddle, 70, 0);
            Tower(red.Find("Shang"), "R_T3", camp.redCamp, Professional.UnderTheRoad, 70, -10);

            Transform creeps = Node("Creeps", map.transform, 0, 0);
            creeps.gameObject.tag = "Creeps";
            // The two jungle creeps stand at y=-30, below the bottom route, near each side's half
            // of the map.
            wolf = Unit<Creeps_Mag>(creeps, "Wolf", camp.blueCamp, Professional.Creeps, IsCreeps.IsCreepTrue, 20, -30);
            boar = Unit<Creeps_Mag>(creeps, "Boar", camp.redCamp, Professional.Creeps, IsCreeps.IsCreepTrue, 80, -30);
            // Hero parents stand outside the bases at x=-10 and x=110, and each hero is placed at
            // local (0,0), so heroes start there; the tags mark each side's group.
            Transform players = Node("PlayerHeroes", map.transform, -10, 0), enemies = Node("EnemyHeroes", map.transform, 110, 0);
            players.gameObject.tag = "Player";
            enemies.gameObject.tag = "Enemy";
            blueTop = Unit<Player_Mag>(players, "B_Top", camp.blueCamp, Professional.OnTheRoad, IsCreeps.hero, 0, 0);
            blueWild = Unit<Player_Mag>(players, "B_Wild", camp.blueCamp, Professional.AWild, IsCreeps.hero, 0, 0);
            redTop = Unit<Enemy_Mag>(enemies, "R_Top", camp.redCamp, Professional.OnTheRoad, IsCreeps.hero, 0, 0);
            redWild = Unit<Enemy_Mag>(enemies, "R_Wild", camp.redCamp, Professional.AWild, IsCreeps.hero, 0, 0);
            // Adds the other three roles for each side, named from the enum, such as
            // "B_TheMiddle", making five heroes a side.
            foreach (Professional p in new[] { Professional.TheMiddle, Professional.UnderTheRoad, Professional.Auxiliary })
            {
                Unit<Player_Mag>(players, "B_" + p, camp.blueCamp, p, IsCreeps.hero, 0, 0);
                Unit<Enemy_Mag>(enemies, "R_" + p, camp.redCamp, p, IsCreeps.hero, 0, 0);
            }

            Transform prefabs = Node("Prefabs", map.transform, 0, 0);
            // The soldier and effect templates live under this inactive parent, so they are never
            // active in the match themselves.
            prefabs.gameObject.SetActive(false);
            Transform pool = Node("SoldierManager", map.transform, 0, 0);
            GameObjectPool pools = pool.gameObject.AddComponent<GameObjectPool>();
            // The four children the soldier pool works with; the tests read PlayerSoldiers and
            // EnemySoldiers for live soldiers and the two pool children for returned ones.
            foreach (string n in new[] { "PlayerSoldiers", "EnemySoldiers", "PlayerObjectPool", "EnemyObjectPool" }) Node(n, pool, 0, 0);
            pools.transformBlue = Unit<Soldiers_Mag>(prefabs, "BlueSoldier", camp.blueCamp, Professional.OnTheRoad, IsCreeps.soldiers, 0, 0);
            pools.transformRed = Unit<Soldiers_Mag>(prefabs, "RedSoldier", camp.redCamp, Professional.OnTheRoad, IsCreeps.soldiers, 0, 0);

            // Five effect slots: indices 0 to 3 hold a Spine animation with InstanceEffectmag,
            // index 4 holds TextMeshPro with BloodPrafebAnim, and each slot has its own Using and
            // Waiting parent.
            TheSpeciaEffectMag effects = Node("Effects", map.transform, 0, 0).gameObject.AddComponent<TheSpeciaEffectMag>();
            effects.EffeckArray = new GameObject[5];
            effects.UsingParent = new Transform[5];
            effects.WaitingParent = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject fx = Node("Effect" + i, prefabs, 0, 0).gameObject;
                if (i < 4) { fx.AddComponent<SkeletonAnimation>(); fx.AddComponent<InstanceEffectmag>(); }
                else { fx.AddComponent<TextMeshPro>(); fx.AddComponent<BloodPrafebAnim>(); }
                effects.EffeckArray[i] = fx;
                effects.UsingParent[i] = Node("Using" + i, effects.transform, 0, 0);
                effects.WaitingParent[i] = Node("Waiting" + i, effects.transform, 0, 0);
            }
            map.SetActive(true);
            // One frame runs between activation and the listeners plus Init.
            Player.Run(1);

            // Each lambda captures its own e, since the foreach variable is fresh for each
            // iteration, so the recorded name matches the message that arrived.
            foreach (string e in new[] { "TowerByAttack", "HighlandEmergency" })
                Messenger.AddListener<AllAttribute>(e, a => heard.Add(e + " " + a.name));
            Messenger.AddListener<camp>("TowerDestroyed", c => heard.Add("TowerDestroyed " + c));
            Messenger.AddListener<bool>("GameOverresults", w => heard.Add("GameOverresults " + w));
            Messenger.AddListener("GameOverAi", () => heard.Add("GameOverAi"));
            Messenger.AddListener<int, string>("BoBO", (i, s) => heard.Add("BoBO " + s));
            // Init runs after the listeners are in place, so anything it or the next frame
            // broadcasts lands in heard.
            map.GetComponent<GameMapInit>().Init();
            Player.Run(1);
        }

        /// <summary>
        /// SetParent with worldPositionStays false followed by localPosition makes x and y relative
        /// to the parent; z is always 0.
        /// </summary>
        private static Transform Node(string name, Transform parent, float x, float y)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go.transform;
        }

        /// <summary>
        /// Builds a unit with a sprite, a collider, and a health bar child "xuetiao" at local (0,1)
        /// holding an inner sprite and a number text; towers get no Rigidbody2D or Seeker. T is
        /// added last, once those parts exist, and then gets its camp, role and kind.
        /// </summary>
        private static T Unit<T>(Transform parent, string name, camp c, Professional p, IsCreeps kind, float x, float y) where T : AllAttribute
        {
            GameObject go = Node(name, parent, x, y).gameObject;
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<CircleCollider2D>();
            if (kind != IsCreeps.Tower) { go.AddComponent<Rigidbody2D>(); go.AddComponent<Seeker>(); }
            Transform bar = Node("xuetiao", go.transform, 0, 1);
            bar.gameObject.AddComponent<SpriteRenderer>();
            Node("xuetiao-1", bar, 0, 0).gameObject.AddComponent<SpriteRenderer>();
            Node("BloodNum", bar, 0, 0).gameObject.AddComponent<TextMeshPro>();
            T unit = go.AddComponent<T>();
            unit.thisCamp = c;
            unit.professional_ = p;
            unit.screeps = kind;
            return unit;
        }

        /// <summary>
        /// Every tower starts with 500 blood, 50 attack and a collider radius of 1.5.
        /// </summary>
        private static Tower_Mag Tower(Transform parent, string name, camp c, Professional p, float x, float y)
        {
            Tower_Mag t = Unit<Tower_Mag>(parent, name, c, p, IsCreeps.Tower, x, y);
            t.BloodNumAlready = 500;
            t.AttackNum = 50;
            t.GetComponent<CircleCollider2D>().radius = 1.5f;
            return t;
        }

        /// <summary>
        /// The ActionPlan singleton: the AI test switches its attackScenariosValue and the base
        /// test reads IsGameOver from it.
        /// </summary>
        private static ActionPlan Plan { get { return BaseInstance<ActionPlan>.Instance; } }

        /// <summary>Pauses the match, puts a unit beside another for one frame so that they touch, and goes on.</summary>
        private static void Touch(AllAttribute unit, AllAttribute other, float dx)
        {
            // dx is the x offset from other; the tests use 0.8 beside heroes and creeps and 1.8
            // beside towers, whose colliders have radius 1.5.
            AllBuildMag.Instance.Zanting = true;
            unit.transform.position = other.transform.position + new Vector3(dx, 0, 0);
            Player.Run(1);
            AllBuildMag.Instance.Zanting = false;
        }

        private static void RunUntil(System.Func<bool> done)
        {
            // At most 2000 frames, stopping as soon as done holds; the final assert fails the test
            // if the limit ran out first.
            for (int i = 0; i < 2000 && !done(); i++) Player.Run(1);
            Assert.True(done());
        }

        private Soldiers_Mag Soldier(string side, Professional lane)
        {
            // First throws InvalidOperationException if no soldier of that lane is under the given
            // parent.
            return map.transform.Find("SoldierManager/" + side).GetComponentsInChildren<Soldiers_Mag>().First(s => s.professional_ == lane);
        }

        [Fact]
        public void SoldierWaveSpawnsThreeASide_FightsAtTheMiddle_AndGoesBackToThePool()
        {
            NewMatch();
            Player.Run(160); // 30 s of match time, then three soldiers 0.5 s apart
            Transform blue = map.transform.Find("SoldierManager/PlayerSoldiers"), red = map.transform.Find("SoldierManager/EnemySoldiers");
            Professional[] lanes = { Professional.OnTheRoad, Professional.UnderTheRoad, Professional.TheMiddle };
            // Spawn order is the same on both sides: top, bottom, then middle.
            Assert.Equal(lanes, blue.GetComponentsInChildren<Soldiers_Mag>().Select(s => s.professional_));
            Assert.Equal(lanes, red.GetComponentsInChildren<Soldiers_Mag>().Select(s => s.professional_));
            Soldiers_Mag top = Soldier("PlayerSoldiers", Professional.OnTheRoad), redTopSoldier = Soldier("EnemySoldiers", Professional.OnTheRoad);
            Assert.Equal(Status.Walk, top.currentStatusType);
            Assert.True(top.transform.position.x > 2 && top.transform.position.y > 0); // on its way up to the top route's middle

            RunUntil(() => top.currentStatusType == Status.Attack); // they meet at x=50 and hit each other once a second
            // The top route's middle waypoint.
            Assert.Equal(new Vector2(50, 10), top.TargetPos);
            Player.Run(21);
            // After 21 more frames the blue top soldier has 285 of its 300 blood.
            Assert.Equal(300 - 15, top.BloodNum.Value);
            RunUntil(() => top.BloodNum.Value <= 0 || redTopSoldier.BloodNum.Value <= 0);
            // Whichever soldier fell first is checked for death, deactivation and its side's pool.
            Soldiers_Mag dead = top.BloodNum.Value <= 0 ? top : redTopSoldier;
            Assert.Equal(Status.Death, dead.currentStatusType);
            Assert.False(dead.gameObject.activeSelf);
            Assert.Equal(dead.thisCamp == camp.blueCamp ? "PlayerObjectPool" : "EnemyObjectPool", dead.transform.parent.name);
            dead.outOfTheTowerAtTheFront = OutOfTheTowerAtTheFront.isOutTower;
            Assert.False(GameObjectPool.Instance.IsHavePawnLine(dead.thisCamp, Professional.OnTheRoad, out _)); // off its lane's list

            // Counts the live soldiers so that growth marks the next wave's arrival.
            int onTheMap = blue.childCount + red.childCount;
            RunUntil(() => blue.childCount + red.childCount > onTheMap); // the next wave's first two
            // Ending the match clears both soldier parents at once.
            Messenger.Broadcast("GameOverAi");
            Assert.Equal(0, blue.childCount + red.childCount);
            Player.Run(30);
            Assert.Equal(0, blue.childCount + red.childCount); // the wave stops with the match
            // At least the first wave's three blue soldiers are back in the blue pool.
            Assert.True(map.transform.Find("SoldierManager/PlayerObjectPool").childCount >= 3);
        }

        [Fact]
        public void HeroKill_PaysTheKiller_CountsInHeroInformation_AndTheDeadHeroRespawns()
        {
            NewMatch();
            Assert.Equal(600 * 4, blueTop.BloodNumAlready.Value); // the table's blood times the level's coefficient
            Player.Run(100);
            int money = blueTop.heroInformation.MoneyNum, wildMoney = blueWild.heroInformation.MoneyNum;
            // At 100 blood the red top laner falls within the next few hits.
            redTop.BloodNum = 100;
            // First redTop is put beside blueTop, then blueWild beside redTop, so blueWild joins
            // the fight as the assister.
            Touch(redTop, blueTop, 0.8f);
            Touch(blueWild, redTop, 0.8f);
            Assert.Equal(Status.Attack, blueTop.currentStatusType);
            Player.Run(22); // one hit a second
            Assert.Equal(Status.Death, redTop.currentStatusType);
            Assert.Equal(0, redTop.BloodNum.Value);
            Assert.Equal(1, redTop.heroInformation.DeathNum);
            Assert.Equal(1, blueTop.heroInformation.KillNum);
            Assert.Equal(new[] { "BoBO 我方首杀 拿下一血" }, heard.Where(h => h.StartsWith("BoBO"))); // told once
            // The payments are checked with >= because income keeps accruing over the same frames.
            Assert.True(blueTop.heroInformation.MoneyNum >= money + redTop.Economic);
            Assert.True(blueWild.heroInformation.MoneyNum >= wildMoney + redTop.Economic / 2); // the assist

            money = blueTop.heroInformation.MoneyNum;
            Player.Run(40);
            Assert.True(blueTop.heroInformation.MoneyNum >= money + 2 * 2); // the income goes on after a fight
            // A dead hero's collider is off until it respawns.
            Assert.False(redTop.GetComponent<Collider2D>().enabled);

            Player.Run(30 * 20); // 150 s of match time
            Assert.NotEqual(Status.Death, redTop.currentStatusType);
            Assert.Equal(600, redTop.BloodNum.Value);
            Assert.True(redTop.GetComponent<Collider2D>().enabled);
        }

        [Fact]
        public void EnoughEconomyRaisesTheLevel()
        {
            NewMatch();
            // Two short of the level-up, so one second of income crosses it.
            blueTop.TheCurrentEconomic = blueTop.NextLevelNeedEconomic - 2;
            Player.Run(21); // the income of one second
            Assert.Equal(2, blueTop.heroInformation.LevelNum);
            NpcData level = BaseInstance<AiTableConfg>.Instance.GetNpcDataOfIndex(2);
            // Attack and blood of the table's level-2 row, times 4.
            Assert.Equal(level.AttackNum * 4, blueTop.AttackNum.Value);
            Assert.Equal(level.BloodNum * 4, blueTop.BloodNumAlready.Value);
            // The economy reads 0 after the level-up, not the surplus.
            Assert.Equal(0, blueTop.TheCurrentEconomic);
        }

        [Fact]
        public void FastForwardAndBack_ADeadCreepStillWaitsItsTime()
        {
            NewMatch();
            wolf.BloodNum = 1;
            Touch(blueWild, wolf, 0.8f);
            RunUntil(() => wolf.currentStatusType == Status.Death);
            // Match time at the death, read from TimeNum so the wait is measured in match seconds
            // rather than frames.
            float died = AllBuildMag.Instance.TimeNum;
            map.GetComponent<GameMapInit>().ToSpeedUp(); // the speed button, pressed twice
            map.GetComponent<GameMapInit>().ToSpeedUp();
            RunUntil(() => wolf.currentStatusType != Status.Death);
            Assert.InRange(AllBuildMag.Instance.TimeNum - died, 150, 151); // 150 s of match time, as without the speed-up
        }

        [Fact]
        public void TowerCallsItsSide_ItsFallIsTold_AndTheBaseFallEndsTheMatch()
        {
            NewMatch();
            // Gives the HUD five hero descriptions from the save before the Fight form opens.
            DataMag.Instance.SetheroDesArgs = Saver.heroData.Take(5).Select(Saver.getHeroDesData).ToList();
            UIManager.GetInstance().ShowUIForms("Fight", "uilayer_1"); // the HUD starts the match on the map
            AllBuildMag.Instance.Zanting = false; // the match goes on without a tactic (a card would change the damage)
            Player.Run(100);
            // Blue top is put beside the red crystal while all of red's towers still stand.
            Touch(blueTop, redCrystal, 1.8f);
            Player.Run(22);
            Assert.Equal(500, redCrystal.BloodNum.Value); // the base stands while a lane of its towers stands
            Assert.DoesNotContain(heard, h => h.Contains("F7"));

            // At 200 blood the tower drops to 80 after 22 frames.
            redTower.BloodNum = 200;
            Touch(blueTop, redTower, 1.8f);
            Player.Run(22);
            Assert.Equal(80, redTower.BloodNum.Value); // one hit a second
            Assert.Equal(new[] { "TowerByAttack R_T1" }, heard.Where(h => h.Contains("R_T1")));
            Assert.Equal(redTower, redTop.DisplacementOfTheTarget); // the red top laner comes to defend
            Assert.Contains(blueTop, redTop.allAttributes); // and takes the tower's attackers for its own
            Player.Run(20);
            Assert.Equal(Status.Death, redTower.currentStatusType);
            // The tower's fall is the latest message heard.
            Assert.Equal("TowerDestroyed redCamp", heard.Last());
            Assert.Contains(blueTop, redTop.allAttributes); // the defender keeps its target when the tower falls
            // The HUD's tower counter for the other side reads "14" after the fall.
            Assert.Equal("14", Play.Get<UnityEngine.UI.Text>("Canvas/uilayer_1/Fight/TopPanel/Theirs/Tower/Text").text);
            Assert.False(redTower.GetComponent<Collider2D>().enabled);

            // With red's top tower gone, the crystal is set to 200 blood and attacked.
            redCrystal.BloodNum = 200;
            Touch(blueTop, redCrystal, 1.8f);
            Player.Run(22);
            Assert.Contains("HighlandEmergency F7", heard);
            Assert.Equal(redCrystal, redTop.DisplacementOfTheTarget); // every red hero comes back to the base
            Player.Run(20);
            // The crystal's fall, the win result and the AI stop arrive in this order as the last
            // three messages.
            Assert.Equal(new[] { "TowerDestroyed redCamp", "GameOverresults True", "GameOverAi" }, heard.Skip(heard.Count - 3));
            Assert.True(Plan.IsGameOver);
            Assert.False(AllBuildMag.Instance.IsGameing);
            Assert.True(Play.Shown("Canvas/uilayer_1/Fight/Win")); // as Skip ends it: the win and its reward
            // The win's reward shows in the save's coin count.
            Assert.Equal(1100, Saver.getMat(materKind.coin).count);
        }

        [Fact]
        public void EachAiPlanChoosesItsTarget()
        {
            NewMatch();
            // Setting Idle makes the hero pick a target, read back from DisplacementOfTheTarget.
            blueWild.SetStatus(Status.Idle);
            Assert.Equal(wolf, blueWild.DisplacementOfTheTarget); // the jungler clears its own jungle first
            // The wolf is dead, and the red jungler has 1 attack and is out of tower cover, so it
            // becomes the next pick.
            wolf.BloodNum = 0;
            redWild.AttackNum = 1;
            redWild.whetherUnderTowerProtection = WhetherUnderTowerProtection.IsNot;
            blueWild.SetStatus(Status.Idle);
            Assert.Equal(redWild, blueWild.DisplacementOfTheTarget); // then hunts the weakest hero out of tower cover

            // 160 frames bring the first wave, so the lane soldiers used below exist.
            Player.Run(160);
            Plan.attackScenariosValue = AttackScenarios.balance;
            blueTop.SetStatus(Status.Idle);
            Assert.Equal(blueTower, blueTop.DisplacementOfTheTarget); // nothing to fight: hold the own front tower

            Soldiers_Mag enemy = Soldier("EnemySoldiers", Professional.OnTheRoad), own = Soldier("PlayerSoldiers", Professional.OnTheRoad);
            // The red top soldier is marked out of tower cover before the conservative plan picks
            // it.
            enemy.outOfTheTowerAtTheFront = OutOfTheTowerAtTheFront.isOutTower;
            Plan.attackScenariosValue = AttackScenarios.conservative;
            blueTop.SetStatus(Status.Idle);
            Assert.Equal(enemy, blueTop.DisplacementOfTheTarget);

            // The red top tower is marked as having a hero under it before the radical plan picks
            // it.
            redTower.IsByAttacking = IsHaveHeroUnderTheTower.IsHave;
            Plan.attackScenariosValue = AttackScenarios.radical;
            blueTop.SetStatus(Status.Idle);
            Assert.Equal(redTower, blueTop.DisplacementOfTheTarget);

            // The own top soldier is marked out of tower cover before the PushTheTower plan picks
            // it.
            own.outOfTheTowerAtTheFront = OutOfTheTowerAtTheFront.isOutTower;
            Plan.attackScenariosValue = AttackScenarios.PushTheTower;
            blueTop.SetStatus(Status.Idle);
            Assert.Equal(own, blueTop.DisplacementOfTheTarget);
        }
    }
}
