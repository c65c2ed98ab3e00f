/*
 * Drives the cup flow through the player's own clicks and drags on a fresh save, then checks the
 * texts, visibility and saved keys that result. OpenBracket and StartMatch chain the clicks from
 * the main menu, so a test that leaves the bracket open must close it before calling StartMatch
 * again. Save exposes the UserFileData instance, so a test can plant a level or group before the
 * bracket reads it and then check what a click wrote back. Because the match screen is reached,
 * the constructor sets mapMissing, so GameTest tolerates exceptions from the absent battle map.
 */
using System.Linq;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The cup: the bracket, the lineup, the match screen, the result and the reward.</summary>
    public class CupTests : GameTest
    {
        /// <summary>
        /// Hierarchy paths of the panels under uilayer_1; child paths are appended to these
        /// prefixes, so each ends with a slash.
        /// </summary>
        private const string Bracket = "Canvas/uilayer_1/PromotePanel_/";
        private const string Lineup = "Canvas/uilayer_1/GoOutToFight/";
        /// <summary>
        /// Candidate hero cells are named by two digits, "00" for the first, so Cell + "05" is the
        /// sixth candidate.
        /// </summary>
        private const string Cell = Lineup + "Candidate/Viewport/Content/";
        private const string Fight = "Canvas/uilayer_1/Fight/";

        /// <summary>
        /// Every test here reaches the match screen at least indirectly, so all of them excuse the
        /// missing-map exceptions at Dispose.
        /// </summary>
        public CupTests() { mapMissing = true; }

        /// <summary>
        /// Throws if the path has no object or no Text component, which makes a missing panel fail
        /// the test at the lookup.
        /// </summary>
        private static string Text(string path) { return Play.Get<Text>(path).text; }
        private static string Tip() { return Text("Canvas/uilayer_1/TipsPanel/Text1"); }
        /// <summary>
        /// Read afresh on each access, so values set before OpenBracket are the ones the bracket
        /// reads.
        /// </summary>
        private static UserFileData Save { get { return UserFileData.GetInstance(); } }

        private static void OpenBracket()
        {
            Play.Do("click Canvas/uilayer_1/ChaoShenMain/DownPanel/Start");
        }

        /// <summary>From the menu: the bracket, a one-key lineup, the match.</summary>
        private static void StartMatch()
        {
            OpenBracket();
            Play.Do("click " + Bracket + "DownButton/Button2");
            Play.Do("click " + Lineup + "Button/ChangeButton");
            Play.Do("click " + Lineup + "Button/StartButton");
        }

        /// <summary>
        /// Parses the top bar as an integer, so a formatted amount such as "1.5k" would not parse
        /// here.
        /// </summary>
        private static int Coins() { return int.Parse(Text("Canvas/uilayer_1/GlobalTopPanel/Money/Text")); }

        [Fact]
        public void BracketShowsTheCupWithTheClubAndFifteenTeams_CloseReturnsToTheMenu()
        {
            // A new save starts the cup at its first round, with 1000 coins as the later reward
            // checks assume.
            Play.NewSave();
            OpenBracket();
            Assert.Equal("新秀杯第一轮", Text(Bracket + "MainTask/Text1"));
            Assert.Equal("开始比赛", Text(Bracket + "DownButton/Button2/Text"));
            Assert.Equal("超神俱乐部", Text(Bracket + "Path/Content/Round0/Team0/Text1"));
            // Seven opponents in the club's first-round column (Team1..Team7) plus eight in the
            // Round8 column make 15 names; Team0 of Round0 is the club and is left out.
            string[] teams = Enumerable.Range(1, 7).Select(j => Text(Bracket + "Path/Content/Round0/Team" + j + "/Text1"))
                .Concat(Enumerable.Range(0, 8).Select(j => Text(Bracket + "Path/Content/Round8/Team" + j + "/Text1"))).ToArray();
            // Distinct count 15 means no opponent name is repeated across the two columns.
            Assert.Equal(15, teams.Distinct().Count());
            Assert.All(teams, t => Assert.EndsWith("战队", t));
            // The club's first opponent in the bracket is the team the match data will face.
            Assert.Equal(Text(Bracket + "Path/Content/Round0/Team1/Text1"), DataMag.Instance.EnemyTeamname);

            Play.Do("click " + Bracket + "DownButton/Button1");
            Assert.False(Play.Shown("Canvas/uilayer_1/PromotePanel_"));
            Assert.True(Play.Shown("Canvas/uilayer_1/ChaoShenMain"));
        }

        [Fact]
        public void BracketOffersARetryAfterALoss_AndTheNextCupAfterAWonFinal()
        {
            Play.NewSave();
            // Planting level 6 with group 1 puts the save past a lost round, so the button offers
            // a retry.
            Save.SetIntForKey("GameLevelNum", 6);
            Save.SetIntForKey("NextGroup_", 1);
            OpenBracket();
            Assert.Equal("再次挑战", Text(Bracket + "DownButton/Button2/Text"));
            // The retry click writes GameLevelNum back from 6 to 4 and sets ISVictor_, and the
            // bracket then shows the cup of the next group.
            Play.Do("click " + Bracket + "DownButton/Button2");
            Assert.Equal(4, Save.GetIntForKey("GameLevelNum"));
            Assert.True(Save.GetBoolForKey("ISVictor_"));
            Assert.Equal("开始游戏", Text(Bracket + "DownButton/Button2/Text"));
            Assert.Equal("城市杯第一轮", Text(Bracket + "MainTask/Text1"));

            // Level 8 in the same group is a won final: the button offers the next cup instead.
            Save.SetIntForKey("GameLevelNum", 8);
            OpenBracket();
            Assert.Equal("下个比赛", Text(Bracket + "DownButton/Button2/Text"));
            // The slot after Round3 shows the same team as Round3's Team0, the winner carried
            // forward.
            Assert.Equal(Text(Bracket + "Path/Content/Round3/Team0/Text1"), Text(Bracket + "Path/Content/Round4/Team0/Text1"));
            Play.Do("click " + Bracket + "DownButton/Button2");
            // Moving on raises NextGroup_ from 1 to 2; a second click then opens the lineup.
            Assert.Equal(2, Save.GetIntForKey("NextGroup_"));
            Assert.Equal("开始游戏", Text(Bracket + "DownButton/Button2/Text"));
            Play.Do("click " + Bracket + "DownButton/Button2");
            Assert.True(Play.Shown("Canvas/uilayer_1/GoOutToFight"));
        }

        [Fact]
        public void LineupTakesDraggedHeroes_RefusesRepeatsAndTakenPositions_FillsInOneKey()
        {
            Play.NewSave();
            OpenBracket();
            Play.Do("click " + Bracket + "DownButton/Button2");
            // The first opponent's attack total shown on the lineup.
            Assert.Equal("600", Text(Lineup + "Enemy/AttackNum"));
            Assert.Equal(DataMag.Instance.EnemyTeamname, Text(Lineup + "Enemy/EnemyTeamname"));
            Play.Do("click " + Lineup + "Button/StartButton");
            // Starting with an empty lineup is refused with a tip and the screen stays.
            Assert.Equal("阵容未完成", Tip());

            // Dropping the first candidate on slot 1 fills it; with one hero placed, the team
            // attack equals that candidate's own number.
            Play.Do("drag " + Cell + "00 " + Lineup + "Us/Hero1/Img4");
            Assert.Equal("上", Text(Lineup + "Us/Hero1/corner/Text"));
            Assert.Equal(Text(Cell + "00/Text1"), Text(Lineup + "Us/AttackNum"));
            Play.Do("drag " + Cell + "00 " + Lineup + "Us/Hero2/Img4");
            // The same candidate dropped on another slot is refused with a tip.
            Assert.Equal("与已上阵选手重复", Tip());
            Play.Do("drag " + Cell + "01 " + Lineup + "Us/Hero2/Img4");
            // Heroes 00 and 01 together activate one fetter, listed as a single cloned entry.
            Assert.Equal(1, Play.Find(Lineup + "Camp/ScrollRect/Content").transform.childCount);
            Assert.Equal("阿泽与白夜同场时属性提升", Text(Lineup + "Camp/ScrollRect/Content/HeroFetter2(Clone)/Text"));
            // Candidate 05 shares a position with a placed hero: refused, and slot 2 keeps its
            // previous corner text.
            Play.Do("drag " + Cell + "05 " + Lineup + "Us/Hero2/Img4");
            Assert.Equal("与已上阵选手位置重复", Tip());
            Assert.Equal("中", Text(Lineup + "Us/Hero2/corner/Text"));

            // The one-key button fills all five slots in position order, taking candidates 00 to
            // 04, so the attack is their sum.
            Play.Do("click " + Lineup + "Button/ChangeButton");
            Assert.Equal(new[] { "上", "中", "野", "下", "辅" }, Enumerable.Range(1, 5).Select(i => Text(Lineup + "Us/Hero" + i + "/corner/Text")));
            int total = Enumerable.Range(0, 5).Sum(i => int.Parse(Text(Cell + "0" + i + "/Text1")));
            Assert.Equal(total.ToString(), Text(Lineup + "Us/AttackNum"));
            // With the full lineup two fetters are active.
            Assert.Equal(2, Play.Find(Lineup + "Camp/ScrollRect/Content").transform.childCount);

            Play.Do("click " + Lineup + "Button/BackButton");
            Assert.False(Play.Shown("Canvas/uilayer_1/GoOutToFight"));
            Assert.True(Play.Shown("Canvas/uilayer_1/PromotePanel_"));

            // Releasing the sixth hero of six leaves five candidates when the lineup is reopened.
            Saver.fireHero(Saver.heroData[5], new reduceArg[0]); // a released hero leaves the candidates
            Play.Do("click " + Bracket + "DownButton/Button2");
            Assert.Equal(5, Play.Find(Cell).transform.childCount);
        }
    
        [Fact]
        public void MatchScreenOpensItsHud_TacticPickAndTabsAndSpeed_AHeldTacticExplainsItself()
        {
            Play.NewSave();
            // StartMatch uses the one-key lineup, so the match begins with five heroes.
            StartMatch();
            Assert.True(Play.Shown("Canvas/uilayer_1/Fight"));
            Assert.False(Play.Shown("Canvas/uilayer_1/GoOutToFight"));
            Assert.False(Play.Shown("Canvas/uilayer_1/ChaoShenMain"));
            // Opening HUD values: both towers, the opponent's economy shown abbreviated, and the
            // clock at zero.
            Assert.Equal(new[] { "15", "15", "1.5k", "00:00" }, new[] { "Yours/Tower", "Theirs/Tower", "Theirs/Coin", "Times" }.Select(p => Text(Fight + "TopPanel/" + p + "/Text")));
            Assert.Equal("兄弟们,开冲!", Text(Fight + "MiddlePanel/Live/Talking/Text"));
            Assert.Equal("LCBM", Play.Find("SoundManager").GetComponent<AudioSource>().clip.name);
            Assert.Equal("经济达到2000开启下次战术调整", Text(Fight + "rougelikeBg/NextTittle"));
            // The first offered tactic's icon and title are kept to compare with the tactics tab
            // and its explanation later.
            string skill = Play.Get<Image>(Fight + "rougelikeBg/ItemOne/Icon").sprite.name, name = Text(Fight + "rougelikeBg/ItemOne/Tittle");
            Assert.Equal("LV 1", Text(Fight + "rougelikeBg/ItemOne/Level"));

            // Picking a tactic closes the choice and shows the win rate on the button bar.
            Play.Do("click " + Fight + "rougelikeBg/ItemOne");
            Assert.False(Play.Shown(Fight + "rougelikeBg"));
            Assert.Equal("当前胜率53%", Text(Fight + "Button/Tittle"));
            // Button3 swaps the live feed for the tactics tab, where only the one picked tactic
            // appears, at count 1.
            Play.Do("click " + Fight + "Button/Button3");
            Assert.False(Play.Shown(Fight + "MiddlePanel/Live"));
            Assert.True(Play.Shown(Fight + "MiddlePanel/Tactics/Content/Skill1"));
            Assert.False(Play.Shown(Fight + "MiddlePanel/Tactics/Content/Skill2"));
            Assert.Equal(skill, Play.Get<Image>(Fight + "MiddlePanel/Tactics/Content/Skill1/Icon").sprite.name);
            Assert.Equal("1", Text(Fight + "MiddlePanel/Tactics/Content/Skill1/Text"));
            Play.Do("press " + Fight + "MiddlePanel/Tactics/Content/Skill1"); // held, the tactic explains itself
            Assert.Equal(name, Text(Fight + "MiddlePanel/Tactics/Content/SkillsExplanation/Tittle"));
            Assert.Equal("LV1", Text(Fight + "MiddlePanel/Tactics/Content/SkillsExplanation/Level"));
            Play.Do("release " + Fight + "MiddlePanel/Tactics/Content/Skill1");
            // Releasing the press hides the explanation again.
            Assert.False(Play.Shown(Fight + "MiddlePanel/Tactics/Content/SkillsExplanation"));
            Play.Do("click " + Fight + "Button/Button2");
            Assert.True(Play.Shown(Fight + "MiddlePanel/Information"));
            Assert.Equal("选中标签", Play.Get<Image>(Fight + "Button/Button2").sprite.name);

            // Button4 toggles speed, its label alternating on each click.
            Play.Do("click " + Fight + "Button/Button4");
            Assert.Equal("恢复", Text(Fight + "Button/Button4/Text"));
            Play.Do("click " + Fight + "Button/Button4");
            Assert.Equal("加速", Text(Fight + "Button/Button4/Text"));
            Play.Do("click " + Fight + "Button/Button1");
            // Button1 returns to the live feed; after 3.1 seconds of play the commentary has moved
            // past the opening line.
            Play.Do("wait 3.1s");
            Assert.StartsWith("队友", Text(Fight + "MiddlePanel/Live/Talking/Text"));
        }

        [Fact]
        public void SkipWinsTheFirstLevelsWithTheirReward_TwoMatchesInARow()
        {
            Play.NewSave();
            StartMatch();
            // Button5 skips the match; in the early levels a skip is a win.
            Play.Do("click " + Fight + "Button/Button5");
            Assert.True(Play.Shown(Fight + "Win"));
            Assert.Equal("winAn", Play.Get<Animator>(Fight + "Win/WinAnim").state);
            // Level 1's reward is 100: 1000 starting coins become 1100, and GameLevelNum goes from
            // 0 to 1.
            Assert.Equal("100", Text(Fight + "Win/CoinNum"));
            Assert.Equal(1100, Coins());
            Assert.Equal(1, Save.GetIntForKey("GameLevelNum"));

            // Closing the win screen returns to the menu with a tip, and the bracket has advanced
            // to its second round with the club in Round1.
            Play.Do("click " + Fight + "Win");
            Assert.False(Play.Shown("Canvas/uilayer_1/Fight"));
            Assert.True(Play.Shown("Canvas/uilayer_1/ChaoShenMain"));
            Assert.Equal("恭喜晋级", Tip());
            Assert.Equal("新秀杯第二轮", Text(Bracket + "MainTask/Text1"));
            Assert.Equal("超神俱乐部", Text(Bracket + "Path/Content/Round1/Team0/Text1"));

            // The bracket is already open here, so the clicks start from it rather than from
            // StartMatch.
            Play.Do("click " + Bracket + "DownButton/Button2");
            Play.Do("click " + Lineup + "Button/ChangeButton");
            Play.Do("click " + Lineup + "Button/StartButton");
            // Each match opens with a tactic choice shown again.
            Assert.True(Play.Shown(Fight + "rougelikeBg"));
            Play.Do("click " + Fight + "Button/Button5");
            Assert.Equal("150", Text(Fight + "Win/CoinNum"));
            // Level 2's reward is 150: 1100 becomes 1250, and the level becomes 2.
            Assert.Equal(1250, Coins());
            Assert.Equal(2, Save.GetIntForKey("GameLevelNum"));
        }

        [Fact]
        public void FromLevelFiveThePowerDecides_ALossGivesNothingAndOffersTheCupAgain()
        {
            Play.NewSave();
            // Level 5 of group 1 with ISVictor_ set is where the power comparison decides a
            // skipped match.
            Save.SetIntForKey("GameLevelNum", 5);
            Save.SetIntForKey("NextGroup_", 1);
            Save.SetBoolForKey("ISVictor_", true);
            // Setting every attribute of every hero to 20 gives a lineup attack of 500, which
            // loses at this level.
            foreach (heroArg h in Saver.heroData) foreach (int k in h.attributeDic.Keys.ToList()) h.attributeDic[k] = 20;
            StartMatch();
            Assert.Equal("500", Text(Lineup + "Us/AttackNum"));
            Play.Do("click " + Fight + "Button/Button5");
            Assert.True(Play.Shown(Fight + "Lose"));
            Assert.False(Play.Shown(Fight + "Win"));
            // A loss pays nothing and leaves the level at 5.
            Assert.Equal(1000, Coins());
            Assert.Equal(5, Save.GetIntForKey("GameLevelNum"));

            Play.Do("click " + Fight + "Lose");
            Assert.Equal("挑战失败 再接再厉", Tip());
            Assert.Equal("再次挑战", Text(Bracket + "DownButton/Button2/Text"));
            // The retry click sets the level back from 5 to 4, as it does from 6.
            Play.Do("click " + Bracket + "DownButton/Button2");
            Assert.Equal(4, Save.GetIntForKey("GameLevelNum"));

            // Attributes of 40 with the level planted back at 5 make the same skip a win.
            foreach (heroArg h in Saver.heroData) foreach (int k in h.attributeDic.Keys.ToList()) h.attributeDic[k] = 40;
            Save.SetIntForKey("GameLevelNum", 5);
            // StartMatch begins with the menu's Start button, so the open bracket is closed first.
            Play.Do("click " + Bracket + "DownButton/Button1");
            StartMatch();
            Play.Do("click " + Fight + "Button/Button5");
            Assert.True(Play.Shown(Fight + "Win"));
            // The win raises the level from 5 to 6.
            Assert.Equal(6, Save.GetIntForKey("GameLevelNum"));
        }
    }
}
