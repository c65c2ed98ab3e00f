/*
 * Tests the roster screens and scouting by clicking through them on a fresh save and comparing the
 * screens with the Saver data and the cached CSV tables. Helpers read card names, map scout rows
 * to search records, and make a search end early: EndNow writes a new end time into the search
 * record, then reopens the list so the countdown restarts from it, and WaitUntil polls in real
 * time until the row shows its end state. Several tests plant data through Saver's setters or edit
 * a cached table row in place before the screen is opened, so the screen reads the planted values.
 * Heroes are identified by oneIndex, searches by their one-based index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The roster (list, sheet, captain, promote, release) and scouting.</summary>
    public class RosterTests : GameTest
    {
        /// <summary>
        /// Prefixes of each panel's hierarchy path, ending with a slash so child names can be
        /// appended; Tip is the full path of the tip text.
        /// </summary>
        private const string Menu = "Canvas/uilayer_1/ChaoShenMain/DownPanel/";
        private const string Hero = "Canvas/uilayer_1/mainScene_UIHero/";
        private const string Des = "Canvas/uilayer_1/UIHeroDes/";
        private const string Rise = "Canvas/uilayer_1/UIRisePanel/";
        private const string Fire = "Canvas/uilayer_1/UIFirePanel/";
        private const string Astro = "Canvas/uilayer_1/mainScene_UIAstrology/";
        private const string Tip = "Canvas/uilayer_1/TipsPanel/Text1";

        private static string Text(string path) { return Play.Get<Text>(path).text; }

        /// <summary>
        /// Scout rows are zero-based children of the list; the search record of row r has index r +
        /// 1.
        /// </summary>
        private static string Row(int i) { return Astro + "Scroll/Content/" + i + "/"; }

        /// <summary>
        /// Indexes the cached table of T by row id and throws if the id is absent.
        /// </summary>
        private static T Table<T>(int id) { return Game.Instance.CsvDataCached.GetCsvFileDatas<T>()[id]; }

        /// <summary>The names on the cards shown, in order.</summary>
        private static string[] Cards()
        {
            // Hidden cards are skipped, so after a position filter only the matching names are
            // returned, in list order.
            Transform content = Play.Find(Hero + "Scroll/Content").transform;
            return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i))
                .Where(c => c.gameObject.activeSelf).Select(c => c.Find("Name").GetComponent<Text>().text).ToArray();
        }

        /// <summary>The clock of the searches runs in real seconds.</summary>
        private static void WaitUntil(Func<bool> done)
        {
            // Polls for at most 4000 ms of real time, running a "wait 1" command and sleeping 20
            // ms per round, then asserts the condition once more so a timeout fails the test.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 4000) { Play.Do("wait 1"); Thread.Sleep(20); }
            Assert.True(done());
        }

        /// <summary>
        /// First throws when no search with that index exists, as before its slot is unlocked.
        /// </summary>
        private static searchArg Search(int index) { return Saver.searchData.First(s => s.index == index); }

        /// <summary>Moves the end of a search to now and opens the list again, which hands the clock the new time.</summary>
        private static void EndNow(int row)
        {
            // Row r's record is index r + 1.
            Search(row + 1).endTime = Tools.GetNowTime();
            // Leaving and reopening the scout list makes the row read the new end time.
            Play.Do("click " + Astro + "Back");
            Play.Do("click " + Menu + "Scout");
            WaitUntil(() => Play.Shown(Row(row) + "End"));
        }

        /// <summary>Starts a search in a free slot and lets its time pass.</summary>
        private static void EndSearch(int row)
        {
            // Free opens the function choice and Start launches the search with nothing chosen.
            Play.Do("click " + Row(row) + "Free/Btn");
            Play.Do("click " + Row(row) + "Select/Start");
            EndNow(row);
        }

        [Fact]
        public void RosterListsTheClubAndFiltersByPosition()
        {
            Play.NewSave();
            Play.Do("click " + Menu + "Player");
            // Unfiltered, the cards list the club in Saver's order.
            Assert.Equal(Saver.heroData.Select(h => h.heroName), Cards());
            Assert.Equal("上单", Text(Hero + "Tabs/Pos1/Text"));

            // A position tab filters the cards; clicking another tab turns the first off, and
            // clicking the active tab again removes the filter, showing all six.
            Play.Do("click " + Hero + "Tabs/Pos1");
            Assert.Equal(new[] { "阿泽", "风行" }, Cards());
            Play.Do("click " + Hero + "Tabs/Pos2");
            Assert.Equal(new[] { "白夜" }, Cards());
            Assert.False(Play.Get<Toggle>(Hero + "Tabs/Pos1").isOn);
            Play.Do("click " + Hero + "Tabs/Pos2");
            Assert.Equal(6, Cards().Length);

            Play.Do("click " + Hero + "Back");
            Assert.False(Play.Shown(Hero));
        }

        [Fact]
        public void SheetShowsTheHeroAndAppointsTheCaptain()
        {
            Play.NewSave();
            heroArg first = Saver.heroData[0];
            Play.Do("click " + Menu + "Player");
            Play.Do("click " + Hero + "Scroll/Content/0");
            Assert.Equal("阿泽", Text(Des + "Name"));
            // The sheet shows the score from getHeroDesData, not the raw field of the hero.
            Assert.Equal(Saver.getHeroDesData(first).heroScore, Text(Des + "Score"));
            Assert.Equal("上单", Text(Des + "Road"));
            Assert.Equal("激进", Text(Des + "Style"));
            // Each attribute's grade text is the name of the growInfo row that growDic holds for
            // that attribute.
            Assert.Equal(Table<growInfo>(first.growDic[1]).growName, Text(Des + "Attr/A1/Grade"));
            Assert.Equal("head_2", Play.Get<Image>(Des + "Fetter/H2/Pic").sprite.name);
            Assert.Equal("任命为队长", Text(Des + "Order/Text"));

            // Appointing stores the hero's oneIndex as orderHero, and the card of that hero alone
            // shows the captain mark.
            Play.Do("click " + Des + "Order");
            Assert.Equal(first.oneIndex, Saver.orderHero);
            Assert.Equal("任命了阿泽为队长", Text(Tip));
            Assert.Equal("队长", Text(Des + "Order/Text"));
            Play.Do("click " + Des + "Close");
            Assert.False(Play.Shown(Des));
            Assert.True(Play.Shown(Hero + "Scroll/Content/0/Order"));
            Assert.False(Play.Shown(Hero + "Scroll/Content/1/Order"));

            // The captain is read back from the save after a restart.
            Play.Restart();
            Assert.Equal(first.oneIndex, Saver.orderHero);

            // a fetter missing from the fetters table is left out, and the descriptions follow the fetters shown
            Table<heroInfo>(1).fetters = "3_1";
            Play.Do("click " + Menu + "Player");
            Play.Do("click " + Hero + "Scroll/Content/0");
            Assert.Equal(Table<fettersInfo>(1).des, Text(Des + "Fetter/Des"));
        }

        [Fact]
        public void PromoteNeedsATwinAtTheSameGrade_ThenMergesAndRaisesTheGrades()
        {
            Play.NewSave();
            heroArg first = Saver.heroData[0];
            Play.Do("click " + Menu + "Player");
            Play.Do("click " + Hero + "Scroll/Content/0");
            Play.Do("click " + Des + "Rise");
            Assert.Equal("没有同阶同名选手，无法升阶", Text(Rise + "Des"));
            Assert.False(Play.Shown(Rise + "Sure"));
            Play.Do("click " + Rise + "Close");
            Play.Do("click " + Des + "Close");

            // A twin is a new hero from the same table row with the same grades and score, signed
            // onto the club to make seven.
            heroArg twin = Saver.initHero(Table<heroInfo>(1));
            twin.growDic = new Dictionary<int, int>(first.growDic);
            twin.heroScore = first.heroScore;
            Saver.signHero(twin);
            // The expected current and next descriptions are taken before the rise changes the
            // hero.
            riseArg rise = Saver.boolRiseHero(first);
            Play.Do("click " + Hero + "Scroll/Content/0");
            Play.Do("click " + Des + "Rise");
            Assert.Equal(rise.currRise.des, Text(Rise + "Curr"));
            Assert.Equal(rise.nextRise.des, Text(Rise + "Next"));
            Play.Do("click " + Rise + "Sure");
            // The merge finishes after 1.5 seconds, when the rise panel is gone.
            Play.Do("wait 1.5s");

            Assert.False(Play.Shown(Rise));
            // The twin is consumed: seven heroes become six, and only the first keeps its
            // oneIndex.
            Assert.Equal(6, Saver.heroData.Count);
            Assert.DoesNotContain(Saver.heroData, h => h.oneIndex == twin.oneIndex);
            Assert.Equal(rise.nextRise.des, Saver.getHeroDesData(first).heroScore);
            // the grades are growInfo rows whose scores make up the new score
            Assert.Equal(first.heroScore, first.growDic.Values.Sum(g => Table<growInfo>(g).score));
            Assert.Equal(rise.nextRise.des, Text(Des + "Score"));
            Assert.Equal(6, Cards().Length);
        }

        [Fact]
        public void ReleaseRefundsThreeQuartersOfTheSignCost_CancelKeepsTheHero()
        {
            Play.NewSave();
            heroArg last = Saver.heroData[5];
            // The refund is three quarters of the first sign cost, truncated by the cast: a cost
            // of 333 gives 249.75, shown as 249.
            int refund = (int)(Saver.getHeroDesData(last).reduce[0].count * 0.75f);
            Play.Do("click " + Menu + "Player");
            Play.Do("click " + Hero + "Scroll/Content/5");
            Play.Do("click " + Des + "Fire");
            Assert.Equal(refund.ToString(), Text(Fire + "Res/Count"));
            // Cancel closes the confirmation and keeps all six heroes.
            Play.Do("click " + Fire + "Cancel");
            Assert.False(Play.Shown(Fire));
            Assert.Equal(6, Saver.heroData.Count);

            Play.Do("click " + Des + "Fire");
            Play.Do("click " + Fire + "Sure");
            Assert.DoesNotContain(last, Saver.heroData);
            // The refund is added to the 1000 starting coins, in the save and in the top bar.
            Assert.Equal(1000 + refund, Saver.getMat(materKind.coin).count);
            Assert.Equal((1000 + refund).ToString(), Text("Canvas/uilayer_1/GlobalTopPanel/Money/Text"));
            Assert.Equal("解约了风行获得了金币*" + refund, Text(Tip));
            Assert.False(Play.Shown(Des));
            Assert.Equal(5, Cards().Length);
        }

        [Fact]
        public void ScoutListShowsEachSlot_UnlockingPaysWhatTheMaterialsCover()
        {
            Play.NewSave();
            Play.Do("click " + Menu + "Scout");
            // Rows 0 and 1 start free; rows 2 and 3 are locked.
            Assert.True(Play.Shown(Row(0) + "Free"));
            Assert.True(Play.Shown(Row(1) + "Free"));
            Assert.Equal("花费500解锁侦察位", Text(Row(2) + "Unlock/Text"));
            // Only the next locked slot can be unlocked: row 2's button has no material, row 3's
            // has the grey one.
            Assert.Null(Play.Get<Image>(Row(2) + "Unlock/Btn").material);
            Assert.Same(Game.Instance.grepMat, Play.Get<Image>(Row(3) + "Unlock/Btn").material);

            // Clicking the greyed row 3 changes nothing: row 3 stays locked and C2 stays at 5100.
            Play.Do("click " + Row(3) + "Unlock/Btn");
            Assert.True(Play.Shown(Row(3) + "Unlock"));
            Assert.Equal(5100, Saver.getMat(materKind.C2).count);
            // Unlocking row 2 costs 500 C2, 5100 becoming 4600, and creates search index 3 in the
            // free state; index 4 does not exist yet.
            Play.Do("click " + Row(2) + "Unlock/Btn");
            Assert.True(Play.Shown(Row(2) + "Free"));
            Assert.Equal(4600, Saver.getMat(materKind.C2).count);
            Assert.Equal((int)astrologyState.free, Search(3).state);
            Assert.DoesNotContain(Saver.searchData, s => s.index == 4);

            Play.Do("click " + Astro + "Back");
            Assert.False(Play.Shown(Astro));
        }

        [Fact]
        public void ChoosingPicksOneFunctionPerBar_AlsoInAReopenedForm_RerollDropsThem_StartSavesThem()
        {
            Play.NewSave();
            Play.Do("click " + Menu + "Scout");
            Play.Do("click " + Row(0) + "Free/Btn");
            Play.Do("click " + Astro + "Back");
            // The rolled functions are kept in the search record, so the reopened form shows the
            // same roll.
            Play.Do("click " + Menu + "Scout"); // the choice goes on in the reopened form
            // Bar1's Fk shows rolled[k-1], Bar2's F1 and F2 show rolled[4] and rolled[5].
            int[] rolled = Search(1).unSureFuncId;
            Func<int, string> name = i => Table<astrologyFuncInfo>(rolled[i]).funcName;
            Assert.Equal(name(5), Text(Row(0) + "Select/Bar2/F2/Text"));

            // Bar1 keeps one pick: F3 replaces F2, so Func1 shows rolled[2], and Bar2's F1 sets
            // Func2 to rolled[4].
            Play.Do("click " + Row(0) + "Select/Bar1/F2");
            Play.Do("click " + Row(0) + "Select/Bar1/F3");
            Play.Do("click " + Row(0) + "Select/Bar2/F1");
            Assert.False(Play.Get<Toggle>(Row(0) + "Select/Bar1/F2").isOn);
            Assert.Equal(name(2), Text(Row(0) + "Func1/Text"));
            Assert.Equal(name(4), Text(Row(0) + "Func2/Text"));
            // A second click on the picked function clears it and hides Func2.
            Play.Do("click " + Row(0) + "Select/Bar2/F1");
            Assert.False(Play.Shown(Row(0) + "Func2"));

            // Rerolling clears the picks; the new roll is read again from the record.
            Play.Do("click " + Row(0) + "Select/Reroll");
            Assert.False(Play.Shown(Row(0) + "Func1"));
            rolled = Search(1).unSureFuncId;
            Play.Do("click " + Row(0) + "Select/Bar1/F1");
            Play.Do("click " + Row(0) + "Select/Start");
            Assert.True(Play.Shown(Row(0) + "Search"));
            Assert.Equal(name(0), Text(Row(0) + "Func1/Text"));
            // Start stores the picks as funcId, with 0 for the bar left empty, and sets an end
            // time 9 to 10 seconds ahead.
            Assert.Equal(new[] { rolled[0], 0 }, Search(1).funcId);
            Assert.Equal((int)astrologyState.search, Search(1).state);
            Assert.InRange(Search(1).endTime - Tools.GetNowTime(), 9, 10);

            // Ends the search at once instead of waiting out its clock.
            EndNow(0);
        }

        [Fact]
        public void SearchCountsDownToItsEnd_AlsoAcrossARestart()
        {
            Play.NewSave();
            Play.Do("click " + Menu + "Scout");
            Play.Do("click " + Row(0) + "Free/Btn");
            Play.Do("click " + Row(0) + "Select/Start");
            // The countdown starts at 10 seconds, shown as hours, minutes and seconds.
            Assert.Equal("00:00:10", Text(Row(0) + "Search/Time"));
            EndNow(0);
            Assert.Equal((int)astrologyState.searchEnd, Search(1).state);

            Play.Do("click " + Row(1) + "Free/Btn");
            Play.Do("click " + Row(1) + "Select/Start");
            // The second search is running when the game restarts.
            Play.Restart();
            // The list is read, changed and written back through the setter so the change is
            // saved; its end is moved 60 seconds into the past.
            List<searchArg> data = Saver.searchData;
            data.First(s => s.index == 2).endTime = Tools.GetNowTime() - 60;
            Saver.searchData = data;
            Play.Do("click " + Menu + "Scout");
            // The search that ended before the restart shows its end at once; the other reaches it
            // after the list's clock runs.
            Assert.True(Play.Shown(Row(0) + "End"));
            WaitUntil(() => Play.Shown(Row(1) + "End"));
            Assert.Equal((int)astrologyState.searchEnd, Search(2).state);
        }

        [Fact]
        public void RevealShowsTheHero_SignPaysAndAdds_RejectFreesTheSlot()
        {
            Play.NewSave();
            Play.Do("click " + Menu + "Scout");
            // A search in row 0 is run to its end before it is revealed.
            EndSearch(0);
            Play.Do("click " + Row(0) + "End/Btn");
            heroArg found = Search(1).hero;
            // Half a second in, the body image is shown without its line; a second later the line
            // is one of the recruit lines table's entries.
            Play.Do("wait 0.5s");
            Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(found.bodyPic), Play.Get<Image>(Astro + "Body").sprite.name);
            Assert.False(Play.Shown(Astro + "Body/Line"));
            Play.Do("wait 1s");
            Assert.Contains(Text(Astro + "Body/Line/Text"), Game.Instance.CsvDataCached.GetCsvFileDatas<recruitLineInfo>().Values.Select(l => l.line));

            // Clicking the mask closes the reveal and opens the found hero's sheet, with a sign
            // cost and no release button.
            Play.Do("click " + Astro + "Mask");
            Assert.False(Play.Shown(Astro + "Body"));
            Assert.Equal(found.heroName, Text(Des + "Name"));
            // initHero also accepts a table id, here 6.
            heroArg byId = Saver.initHero(6); // a hero found by its id
            Assert.Equal(6, byId.id);
            Assert.Equal("风行", byId.heroName);
            int cost = Saver.getHeroDesData(found).reduce[0].count;
            Assert.Equal(cost.ToString(), Text(Des + "Sign/Cost"));
            Assert.False(Play.Shown(Des + "Fire"));

            List<materialArg> mats = Saver.materialData;
            // Material id 1 holds the coins; one coin short of the cost leaves the sheet open and
            // the club at six.
            mats.First(m => m.id == 1).count = cost - 1;
            Saver.materialData = mats;
            Play.Do("click " + Des + "Sign");
            Assert.True(Play.Shown(Des));
            Assert.Equal(6, Saver.heroData.Count);

            // Exactly the cost signs the hero, leaves 0 coins and frees row 0.
            mats.First(m => m.id == 1).count = cost;
            Saver.materialData = mats;
            Play.Do("click " + Des + "Sign");
            Assert.False(Play.Shown(Des));
            Assert.Contains(found, Saver.heroData);
            Assert.Equal(0, Saver.getMat(materKind.coin).count);
            Assert.True(Play.Shown(Row(0) + "Free"));

            // Row 1's search is run to its end and its hero rejected.
            EndSearch(1);
            Play.Do("click " + Row(1) + "End/Btn");
            Play.Do("wait 1.5s");
            Play.Do("click " + Astro + "Mask");
            Play.Do("click " + Des + "Reject");
            Assert.False(Play.Shown(Des));
            // Rejecting adds nothing, so the club stays at seven after the signing.
            Assert.Equal(7, Saver.heroData.Count);
            Assert.True(Play.Shown(Row(1) + "Free"));
            // The rejected hero is cleared from the search record, index 2 for row 1.
            Assert.Null(Search(2).hero);
        }
    }
}
