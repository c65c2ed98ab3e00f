/*
 * Tests the match's Behavior Designer tasks one at a time on a tiny map whose units register their
 * ObjectInformation in the blue and red dictionaries given to AllBuildDataMag. Map makes a new
 * save and the towers; Unit and Hero attach a BehaviorTree carrying the shared variables the tasks
 * read; Var reads a variable back by object path. Tasks are either driven directly through
 * OnAwake, OnStart and OnUpdate, or added to a tree that is enabled and run for some frames. Field
 * builds the soldier parents, pools and clock that SoldiersMag works with.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GameFrameWork;
using UnityEngine;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The match's Behavior Designer tasks and the map data they ask AllBuildDataMag for.</summary>
    public class BehaviorTests : GameTest
    {
        /// <summary>
        /// Keyed by unit name; Unit adds each new unit to its camp's dictionary, replacing one of
        /// the same name.
        /// </summary>
        private readonly Dictionary<string, ObjectInformation> blue = new Dictionary<string, ObjectInformation>();
        private readonly Dictionary<string, ObjectInformation> red = new Dictionary<string, ObjectInformation>();

        /// <summary>A new save, then a map: each side's crystal and its top lane (high, inner, front tower) and one mid tower.</summary>
        private void Map()
        {
            Play.NewSave();
            // Both dictionaries are given to AllBuildDataMag before any unit is added to them.
            new GameObject("AllBuildDataMag").AddComponent<AllBuildDataMag>().DIctioary(blue, red);
            // Crystals stand at x=0 and x=100 with 500 blood; every other tower has 300.
            Unit("B_Crystal", Camp.Blue, IsCreeps.Tower, Professional.Crystal, 0, 500);
            Unit("R_Crystal", Camp.Red, IsCreeps.Tower, Professional.Crystal, 100, 500);
            // i=1 to 3 puts B_On_1, B_On_2 and B_On_3 at x=10, 20 and 30, and R_On_1 to R_On_3 at
            // x=90, 80 and 70, so the number-3 tower of each side is the one nearest the middle.
            for (int i = 1; i < 4; i++)
            {
                Unit("B_On_" + i, Camp.Blue, IsCreeps.Tower, Professional.OnTheRoad, 10 * i, 300);
                Unit("R_On_" + i, Camp.Red, IsCreeps.Tower, Professional.OnTheRoad, 100 - 10 * i, 300);
            }
            // One middle tower a side, at x=15 and x=85.
            Unit("B_Mid_1", Camp.Blue, IsCreeps.Tower, Professional.TheMiddle, 15, 300);
            Unit("R_Mid_1", Camp.Red, IsCreeps.Tower, Professional.TheMiddle, 85, 300);
        }

        /// <summary>A unit of the map with its tree's variables and a child that is its look.</summary>
        private BehaviorTree Unit(string name, Camp camp, IsCreeps kind, Professional road, float x, float blood)
        {
            // Units all stand on y=0; only x is set.
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, 0);
            // A first child, which the tower death test expects to be deactivated.
            new GameObject("look").transform.SetParent(go.transform);
            (camp == Camp.Blue ? blue : red)[name] = go.AddComponent<ObjectInformation>();
            // Each variable is set on the tree so tasks bound to it and Var see the same values.
            BehaviorTree b = go.AddComponent<BehaviorTree>();
            b.SetVariable("ThisCamp", new SharedCamp { Value = camp });
            b.SetVariable("ThisCreeps", new SharedIsCreeps { Value = kind });
            b.SetVariable("ThisProfessional", new SharedProfessional { Value = road });
            // Towers keep blood as SharedInt and every other unit as SharedFloat, so Var must be
            // asked for the matching type; the SharedVariable cast lets the conditional join the
            // two types.
            b.SetVariable("BloodNum", kind == IsCreeps.Tower ? new SharedInt { Value = (int)blood } : (SharedVariable)new SharedFloat { Value = blood });
            b.SetVariable("OutOfTheTowerAtTheFront", new SharedBool());
            // Starts with an empty list that tests add attackers to.
            b.SetVariable("CollidedGameObject", new SharedTransformList { Value = new List<Transform>() });
            return b;
        }

        private BehaviorTree Hero(string name, Camp camp, Professional road, float blood, int economic)
        {
            // Heroes stand at x=50, start at level 1 and have a coefficient of 2; the soldier
            // death test expects level 2 to give 2 * 30 attack and 2 * 600 blood.
            BehaviorTree b = Unit(name, camp, IsCreeps.hero, road, 50, blood);
            b.SetVariable("Economic", new SharedInt { Value = economic });
            b.SetVariable("ThisLevel", new SharedInt { Value = 1 });
            b.SetVariable("TheCoefficientOf", new SharedFloat { Value = 2f });
            b.SetVariable("AttackNum", new SharedFloat());
            return b;
        }

        private static BehaviorTree Tree(string name) { return Play.Find(name).GetComponent<BehaviorTree>(); }
        /// <summary>
        /// The cast throws InvalidCastException if the variable is of another shared type.
        /// </summary>
        private static T Var<T>(string name, string variable) where T : SharedVariable { return (T)Tree(name).GetVariable(variable); }
        private static SharedCamp Side(Camp c) { return new SharedCamp { Value = c }; }
        private static SharedProfessional Road(Professional p) { return new SharedProfessional { Value = p }; }

        /// <summary>The soldiers' field: their parents and pools, with the game clock.</summary>
        private static SoldiersMag Field()
        {
            // The four children SoldiersMag works with, under one parent.
            GameObject go = new GameObject("Soldiers");
            foreach (string n in new[] { "PlayerSoldiers", "EnemySoldiers", "PlayerObjectPool", "EnemyObjectPool" })
                new GameObject(n).transform.SetParent(go.transform);
            // GameTimeMag is added before SoldiersMag, and one frame runs so both have started
            // before the test uses them.
            go.AddComponent<GameTimeMag>();
            SoldiersMag mag = go.AddComponent<SoldiersMag>();
            Player.Run(1);
            return mag;
        }

        [Fact]
        public void SoldierMarchesOnTheEnemyLaneTowersFrontFirst_FailsPastTheThird_AHeroIsNotLed()
        {
            Map();
            // A blue top soldier at x=5.
            BehaviorTree soldier = Unit("B_1_0", Camp.Blue, IsCreeps.soldiers, Professional.OnTheRoad, 5, 300);
            soldier.SetVariable("ThisTarget", new SharedTransform());
            // The task's fields are the tree's own shared variables, so the target it writes can
            // be read back through Var.
            var arrive = new ArriveTarget { sharedCamp = (SharedCamp)soldier.GetVariable("ThisCamp"), sharedProfessional = (SharedProfessional)soldier.GetVariable("ThisProfessional"), sharedIsCreeps = (SharedIsCreeps)soldier.GetVariable("ThisCreeps"), ThisTarget = (SharedTransform)soldier.GetVariable("ThisTarget") };
            soldier.tasks.Add(arrive);
            // Enabling the tree starts the task, which sets red's number-3 top tower as the first
            // target.
            soldier.EnableBehavior();
            Assert.Equal("R_On_3", Var<SharedTransform>("B_1_0", "ThisTarget").Value.name);
            // Each successful update moves the target one tower towards the red base, and past
            // R_On_1 the update fails.
            Assert.Equal(TaskStatus.Success, arrive.OnUpdate());
            Assert.Equal("R_On_2", arrive.ThisTarget.Value.name);
            Assert.Equal(TaskStatus.Success, arrive.OnUpdate());
            Assert.Equal("R_On_1", arrive.ThisTarget.Value.name);
            Assert.Equal(TaskStatus.Failure, arrive.OnUpdate());

            Transform home = Play.Find("B_On_3").transform;
            // home converts to a SharedTransform, giving the hero task a target to begin with.
            var hero = new ArriveTarget { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedIsCreeps = new SharedIsCreeps { Value = IsCreeps.hero }, ThisTarget = home };
            hero.OnAwake();
            Assert.Equal(TaskStatus.Success, hero.OnUpdate());
            // For a hero the target stays the one it was given.
            Assert.Same(home, hero.ThisTarget.Value);
        }

        [Fact]
        public void FrontTowerHoldsAtHalfBlood_ItsFallIsToldToTheHudAndTheNextTowerLeads()
        {
            Map();
            var front = new FrontAndCenter { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransform = new SharedTransform() };
            // Blue's top front is its number-3 tower, the one nearest the middle.
            Assert.Equal(TaskStatus.Success, front.OnUpdate());
            Assert.Equal("B_On_3", front.sharedTransform.Value.name);

            var holds = new BloodNumMoreFive { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransform = new SharedTransform() };
            // 50 blood still holds and 49 fails.
            Var<SharedInt>("B_On_3", "BloodNum").Value = 50;
            Assert.Equal(TaskStatus.Success, holds.OnUpdate());
            Assert.Equal("B_On_3", holds.sharedTransform.Value.name);
            Var<SharedInt>("B_On_3", "BloodNum").Value = 49;
            Assert.Equal(TaskStatus.Failure, holds.OnUpdate());

            var fell = new List<camp>();
            Messenger.AddListener<camp>("TowerDestroyed", c => fell.Add(c));
            BehaviorTree tower = Tree("B_On_3");
            // A collider is added so TowerDeth has one to switch off.
            tower.gameObject.AddComponent<CircleCollider2D>();
            tower.tasks.Add(new TowerDeth());
            Var<SharedInt>("B_On_3", "BloodNum").Value = 0;
            tower.EnableBehavior();
            // Three frames let the tree run the death task with the tower's blood at 0.
            Player.Run(3);
            Assert.Equal(new[] { camp.blueCamp }, fell);
            Assert.False(tower.transform.GetChild(0).gameObject.activeSelf);
            Assert.False(tower.GetComponent<CircleCollider2D>().enabled);
            // With B_On_3 down, the next tower in the lane leads.
            front.OnUpdate();
            Assert.Equal("B_On_2", front.sharedTransform.Value.name);
        }

        [Fact]
        public void HeroesTargetTheWeakestLivingEnemy_TheirLaneOpponent_CreepsDragonAndAnAttackedHighTower_LowBloodTurnsBack()
        {
            Map();
            // R_On_3 is at 0 and R_Mid_1 at 120, so the weakest living red tower is R_Mid_1, below
            // the other towers' 300 and the crystal's 500.
            Var<SharedInt>("R_On_3", "BloodNum").Value = 0;
            Var<SharedInt>("R_Mid_1", "BloodNum").Value = 120;
            var tower = new GetMinBloodOther { sharedCamp = Side(Camp.Blue), sharedTransform = new SharedTransform() };
            tower.OnUpdate();
            Assert.Equal("R_Mid_1", tower.sharedTransform.Value.name);

            // Red heroes with 400, 200 and 0 blood.
            Hero("R_Top", Camp.Red, Professional.OnTheRoad, 400, 0);
            Hero("R_Mid", Camp.Red, Professional.TheMiddle, 200, 0);
            Hero("R_Jungle", Camp.Red, Professional.AWild, 0, 0);
            var weakest = new GetMinBloodenemy { sharedCamp = Side(Camp.Blue), sharedTransform = new SharedTransform() };
            // It fails while no living red hero is out of tower cover.
            Assert.Equal(TaskStatus.Failure, weakest.OnUpdate());
            Var<SharedBool>("R_Mid", "OutOfTheTowerAtTheFront").Value = true;
            // Held before the update, to show the task writes into the SharedTransform it was
            // given.
            SharedTransform bound = weakest.sharedTransform;
            Assert.Equal(TaskStatus.Success, weakest.OnUpdate());
            Assert.Equal("R_Mid", bound.Value.name);

            var opponent = new GetOtherTeamHeroInTower { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransform = new SharedTransform() };
            // The lane opponent is R_Top; the update fails while R_Top is in tower cover, though
            // the target is already set.
            opponent.OnStart();
            Assert.Equal(TaskStatus.Failure, opponent.OnUpdate());
            Assert.Equal("R_Top", opponent.sharedTransform.Value.name);
            Var<SharedBool>("R_Top", "OutOfTheTowerAtTheFront").Value = true;
            Assert.Equal(TaskStatus.Success, opponent.OnUpdate());

            // B_Wolf has 0 blood and B_Bird 80, so the blue jungle's living creep is B_Bird.
            Unit("B_Wolf", Camp.Blue, IsCreeps.IsCreepTrue, Professional.Creeps, 30, 0);
            Unit("B_Bird", Camp.Blue, IsCreeps.IsCreepTrue, Professional.Creeps, 35, 80);
            Unit("R_Bird", Camp.Red, IsCreeps.IsCreepTrue, Professional.Creeps, 65, 80);
            var creep = new GetAwideTarger { sharedCamp = Side(Camp.Blue), sharedTransform = new SharedTransform() };
            creep.OnUpdate();
            Assert.Equal("B_Bird", creep.sharedTransform.Value.name);

            // The dragon starts at 0 blood and is found only once it has some.
            Unit("Dragon", Camp.Red, IsCreeps.dragon, Professional.dragon, 50, 0);
            var dragon = new GetDragon { sharedTransform = new SharedTransform() };
            dragon.OnUpdate();
            Assert.Null(dragon.sharedTransform.Value);
            Var<SharedFloat>("Dragon", "BloodNum").Value = 1500;
            dragon.OnUpdate();
            Assert.Equal("Dragon", dragon.sharedTransform.Value.name);

            var high = new IsByAttackHightTower { TheCamp = Side(Camp.Blue), TheProfessional = Road(Professional.OnTheRoad), sharedTransform = new SharedTransform() };
            SharedTransform attacker = high.sharedTransform;
            // It fails with no attackers, and still fails when R_Top is only at B_On_3; it
            // succeeds once R_Top is also at B_On_1, the tower nearest the crystal.
            Assert.Equal(TaskStatus.Failure, high.OnUpdate());
            Var<SharedTransformList>("B_On_3", "CollidedGameObject").Value.Add(Play.Find("R_Top").transform);
            Assert.Equal(TaskStatus.Failure, high.OnUpdate());
            Var<SharedTransformList>("B_On_1", "CollidedGameObject").Value.Add(Play.Find("R_Top").transform);
            Assert.Equal(TaskStatus.Success, high.OnUpdate());
            Assert.Equal("R_Top", attacker.Value.name);

            // 30 of 100 blood is exactly the 0.3 warning ratio.
            var low = new HPLow { BaseBloodNum = new SharedFloat { Value = 100 }, BloodNum = new SharedFloat { Value = 30 }, warningBlood = 0.3f };
            Assert.Equal(TaskStatus.Success, low.OnUpdate()); // a unit at its warning blood turns back
            low.BloodNum.Value = 31;
            Assert.Equal(TaskStatus.Failure, low.OnUpdate());
        }

        [Fact]
        public void SoldierDeathPaysTheEnemyHeroesLevelsThemUpAndLeavesTheLaneListsToTheLiving()
        {
            Map();
            SoldiersMag field = Field();
            Transform bluePool = field.GetparentOfPool;
            Transform blueParent = Play.Find("Soldiers/PlayerSoldiers").transform;
            // B_1_0 and B_1_1 are out of tower cover, B_1_2 is not, and R_2_0 is on the red side.
            foreach (var s in new[] { ("B_1_0", Camp.Blue, true), ("B_1_1", Camp.Blue, true), ("B_1_2", Camp.Blue, false), ("R_2_0", Camp.Red, true) })
            {
                BehaviorTree b = Unit(s.Item1, s.Item2, IsCreeps.soldiers, Professional.OnTheRoad, 40, 300);
                ((SharedBool)b.GetVariable("OutOfTheTowerAtTheFront")).Value = s.Item3;
                b.transform.SetParent(s.Item2 == Camp.Blue ? blueParent : Play.Find("Soldiers/EnemySoldiers").transform);
            }
            // Fills red's middle lane list, read back below as R_Mid_LineOut.
            field.HaseCanAttackSoldier(Camp.Red, Professional.TheMiddle);

            Hero("B_Top", Camp.Blue, Professional.OnTheRoad, 500, 0);
            // R_Top starts with 700 economy, the others with 0.
            Hero("R_Top", Camp.Red, Professional.OnTheRoad, 500, 700);
            Hero("R_Mid", Camp.Red, Professional.TheMiddle, 500, 0);
            var told = new List<string>();
            Messenger.AddListener<BehaviorTree>("ChangeSouce_Red_OnTheRoad", b => told.Add(b.name));
            Messenger.AddListener<BehaviorTree>("ChangeSouce_Red_TheMiddle", b => told.Add(b.name));
            string[] money = null;
            Messenger.AddListener<string, string>("MoneryShow", (b, r) => money = new[] { b, r });

            BehaviorTree dying = Play.Find("Soldiers/PlayerSoldiers/B_1_0").GetComponent<BehaviorTree>();
            var death = new SoldierDeath { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransformList = new SharedTransformList { Value = new[] { "B_Top", "R_Top", "R_Mid" }.Select(n => Play.Find(n).transform).ToList() } };
            dying.tasks.Add(death);
            dying.EnableBehavior();
            Player.Run(1);

            Assert.Same(bluePool, dying.transform.parent);
            // R_Top goes from 700 to 1000 and reaches level 2, R_Mid gets 100 and stays level 1,
            // and the blue hero gets nothing.
            Assert.Equal(1000, Var<SharedInt>("R_Top", "Economic").Value);
            Assert.Equal(2, Var<SharedInt>("R_Top", "ThisLevel").Value);
            Assert.Equal(2 * 30f, Var<SharedFloat>("R_Top", "AttackNum").Value);
            Assert.Equal(2 * 600f, Var<SharedFloat>("R_Top", "BloodNum").Value);
            Assert.Equal(100, Var<SharedInt>("R_Mid", "Economic").Value);
            Assert.Equal(1, Var<SharedInt>("R_Mid", "ThisLevel").Value);
            Assert.Equal(0, Var<SharedInt>("B_Top", "Economic").Value);
            Assert.Equal(new[] { "R_Top", "R_Mid" }, told);
            // 1100 equals the red heroes' 1000 and 100; blue's is 0.
            Assert.Equal(new[] { "0", "1100" }, money);

            // With B_1_0 dead and B_1_2 in tower cover, only B_1_1 is left on blue's top list.
            Assert.Equal(new[] { "B_1_1" }, ((SharedTransformList)GlobalVariables.Instance.GetVariable("B_On_LineOut")).Value.Select(t => t.name));
            Assert.Equal(new[] { "R_2_0" }, ((SharedTransformList)GlobalVariables.Instance.GetVariable("R_Mid_LineOut")).Value.Select(t => t.name));
            var line = new GetFrontLineThisRoad { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransform = new SharedTransform() };
            Assert.Equal(TaskStatus.Success, line.OnUpdate());
            Assert.Equal("B_1_1", line.sharedTransform.Value.name);
            line.sharedProfessional.Value = Professional.Auxiliary; // a support or a jungler has no lane of its own
            Assert.Equal(TaskStatus.Failure, line.OnUpdate());
            Assert.Equal(TaskStatus.Failure, new GetFrontLineThisRoad { sharedCamp = Side(Camp.Red), sharedProfessional = Road(Professional.AWild), sharedTransform = new SharedTransform() }.OnUpdate());
            var ahead = new DetermineTheFront { professionalsharedTransform = Play.Find("B_Top").transform, sharedTransform = new SharedTransform() };
            // Running it twice gives the same front soldier and leaves the hero reference
            // unchanged.
            for (int i = 0; i < 2; i++)
            {
                ahead.OnStart();
                Assert.Equal(TaskStatus.Success, ahead.OnUpdate());
                Assert.Equal("B_1_1", ahead.sharedTransform.Value.name);
                Assert.Equal("B_Top", ahead.professionalsharedTransform.Value.name);
            }
            var jungle = new DetermineTheFront { professionalsharedTransform = Hero("B_Jungle", Camp.Blue, Professional.AWild, 500, 0).transform, sharedTransform = new SharedTransform() };
            jungle.OnStart();
            // A jungler's front check fails.
            Assert.Equal(TaskStatus.Failure, jungle.OnUpdate());

            // Fills red's top and bottom lists too, before red's front line is asked for.
            field.HaseCanAttackSoldier(Camp.Red, Professional.OnTheRoad);
            field.HaseCanAttackSoldier(Camp.Red, Professional.UnderTheRoad);
            var ours = new GetYourFrontLine { sharedCamp = Side(Camp.Red), sharedTransform = new SharedTransform() };
            Assert.Equal(TaskStatus.Success, ours.OnUpdate());
            Assert.Equal("R_2_0", ours.sharedTransform.Value.name);

            // an economy that pays every level's cost reaches the highest level
            Var<SharedInt>("R_Mid", "Economic").Value = 25000;
            BehaviorTree next = Play.Find("Soldiers/PlayerSoldiers/B_1_1").GetComponent<BehaviorTree>();
            next.tasks.Add(new SoldierDeath { sharedCamp = Side(Camp.Blue), sharedProfessional = Road(Professional.OnTheRoad), sharedTransformList = new SharedTransformList { Value = new List<Transform> { Play.Find("R_Mid").transform } } });
            next.EnableBehavior();
            Player.Run(1);
            // 25000 plus 300 for the soldier, enough for level 20.
            Assert.Equal(25300, Var<SharedInt>("R_Mid", "Economic").Value);
            Assert.Equal(20, Var<SharedInt>("R_Mid", "ThisLevel").Value);
        }

        [Fact]
        public void AHeroTreesNewScoreReachesItsKdaRow()
        {
            Play.NewSave();
            GameObject row = new GameObject("Row");
            new GameObject("ScoreText1").AddComponent<UnityEngine.UI.Text>().transform.SetParent(row.transform);
            new GameObject("LevelText1").AddComponent<UnityEngine.UI.Text>().transform.SetParent(row.transform);
            // The row belongs to red's middle hero.
            row.AddComponent<PlayerItemMag>().Init(new HeroInformation { campThis = camp.redCamp, professional = Professional.TheMiddle });
            BehaviorTree hero = new GameObject("R_Mid").AddComponent<BehaviorTree>();
            foreach (var v in new[] { ("KillNum", 3), ("DeathNum", 1), ("AssistsTheNum", 2), ("ThisLevel", 4) })
                hero.SetVariable(v.Item1, new SharedInt { Value = v.Item2 });

            // A broadcast for blue's middle hero leaves the row at 0/0/0.
            Messenger.Broadcast<BehaviorTree>("ChangeSouce_Blue_TheMiddle", hero);
            Assert.Equal("0/0/0", row.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
            Messenger.Broadcast<BehaviorTree>("ChangeSouce_Red_TheMiddle", hero);
            // Red's middle broadcast fills in kills/deaths/assists and the level.
            Assert.Equal("3/1/2", row.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
            Assert.Equal("Lv:4", row.GetComponentsInChildren<UnityEngine.UI.Text>()[1].text);
        }

        [Fact]
        public void WaveTakesThreeSoldiersASideFromThePoolsAfterTheFirstPause_AndTheyGoBackWhenTheFieldCloses()
        {
            Map();
            // F1 and F8 are placed at x=3 and x=97, where the soldiers below appear.
            blue["F1"] = Unit("F1", Camp.Blue, IsCreeps.Tower, Professional.AnEmptyPlace, 3, 0).GetComponent<ObjectInformation>();
            blue["F8"] = Unit("F8", Camp.Red, IsCreeps.Tower, Professional.AnEmptyPlace, 97, 0).GetComponent<ObjectInformation>();
            SoldiersMag field = Field();
            // Three pooled soldiers for each pool, carrying the variables the wave fills in.
            for (int i = 0; i < 3; i++)
            {
                foreach (Transform pool in new[] { field.GetparentOfPool, field.GetEnemyparentOfPool })
                {
                    BehaviorTree b = Unit("pooled", Camp.Blue, IsCreeps.soldiers, Professional.AnEmptyPlace, 0, 0);
                    foreach (string n in new[] { "ThePrice", "AttackInterval", "MoveSpeed", "AttackNum" }) b.SetVariable(n, new SharedFloat());
                    b.SetVariable("collidedGameObject", new SharedTransformList());
                    b.transform.SetParent(pool);
                }
            }
            // Starts the game clock.
            BaseMonoInstance<GameTimeMag>.Instance.SetGameStart = true;
            // No soldier has come out by 21.5 s.
            Play.Do("wait 21.5s");
            Assert.Equal(0, Play.Find("Soldiers/PlayerSoldiers").transform.childCount);
            // By 22.5 s three come out a side, named by side, lane and index.
            Play.Do("wait 1s");
            Transform blues = Play.Find("Soldiers/PlayerSoldiers").transform, reds = Play.Find("Soldiers/EnemySoldiers").transform;
            Assert.Equal(new[] { "B_1_0", "B_2_0", "B_3_0" }, Enumerable.Range(0, blues.childCount).Select(i => blues.GetChild(i).name));
            Assert.Equal(new[] { "R_1_0", "R_2_0", "R_3_0" }, Enumerable.Range(0, reds.childCount).Select(i => reds.GetChild(i).name));
            Assert.Equal(Camp.Red, Var<SharedCamp>("Soldiers/EnemySoldiers/R_2_0", "ThisCamp").Value);
            Assert.Equal(Professional.TheMiddle, Var<SharedProfessional>("Soldiers/EnemySoldiers/R_2_0", "ThisProfessional").Value);
            Assert.Equal(300f, Var<SharedFloat>("Soldiers/EnemySoldiers/R_2_0", "BloodNum").Value);
            // Red soldiers appear at x=97 and blue ones at x=3.
            Assert.Equal(97f, reds.GetChild(1).position.x);
            Assert.Equal(3f, blues.GetChild(0).position.x);

            // Deactivating the field sends every soldier back, three to each pool.
            field.gameObject.SetActive(false);
            Assert.Equal(0, blues.childCount + reds.childCount);
            Assert.Equal(3, field.GetparentOfPool.childCount);
            Assert.Equal(3, field.GetEnemyparentOfPool.childCount);
        }
    }
}
