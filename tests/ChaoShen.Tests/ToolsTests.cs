/*
 * Tests the helper components one at a time, outside the menu flows: the time manager, a repeating
 * timer, the log file writer, position tweens, a click mask, a fetter item, the reachability check
 * and an Android call. Most tests advance time with Player.Run or Engine.Frame rather than waiting
 * in real time. The clock test is the exception: it runs frames until a condition holds. Tests
 * that change static or global settings (the log callback, network reachability) put them back in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The clock, the timers, the log file, the tweens and the UI helpers.</summary>
    public class ToolsTests : GameTest
    {
        private static void FramesUntil(Func<bool> done)
        {
            // Runs at most 500 frames with a 10 ms sleep after each, roughly five seconds. A clock
            // that never settles therefore ends in failing asserts instead of a hang.
            for (int i = 0; i < 500 && !done(); i++) { Engine.Frame(); Thread.Sleep(10); }
        }

        [Fact]
        public void ClockTakesTheServersTime_OrTheLocalClockWithNoAnswer()
        {
            Play.NewSave();
            List<string> log = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            try
            {
                // Each pass builds a new TimeMgr. With server true, a TimeServer answers at
                // TimeMgr.TimeUrl. With false, nothing answers, so the clock must still match
                // local time and must log a line starting with the failure text.
                foreach (bool server in new[] { true, false })
                {
                    log.Clear();
                    TimeMgr clock = new GameObject("TimeMgr").AddComponent<TimeMgr>();
                    Assert.Same(clock, TimeMgr.GetInstance);
                    // A using statement accepts a null expression and simply skips Dispose, so the
                    // no-server pass can share this block.
                    using (server ? new TimeServer(TimeMgr.TimeUrl) : null)
                    {
                        Engine.Focus(true);
                        FramesUntil(() => clock.Getyear() == DateTime.Now.Year);
                    }
                    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    // The clock's UTC seconds may lag the test's own reading by up to two seconds
                    // or lead it by one.
                    Assert.InRange(clock.UtcTimeGet, now - 2, now + 1);
                    Assert.Equal(DateTime.Now.Day, clock.GetDay());
                    Assert.Equal(!server, log.Any(l => l.StartsWith("获取网络时间失败")));
                    // This pass's clock is removed before the next pass creates a new one and
                    // checks GetInstance against it.
                    UnityEngine.Object.DestroyImmediate(clock.gameObject);
                }
            }
            finally { Application.logMessageReceived -= onLog; }
        }

        [Fact]
        public void TimerFiresItsCountThenStops()
        {
            Play.NewSave();
            List<object> calls = new List<object>();
            // The timer has an interval of 100, a count of 3 and "tick" as its argument. After
            // Run(5) it must have fired twice. After Run(10) it must have fired exactly three
            // times, so the count caps the calls even though time keeps running.
            TimerBehaviour.SetTimer(new GameObject("Timer"), 100, args => calls.Add(args), "tick", 3);
            Player.Run(5);
            Assert.Equal(2, calls.Count);
            Player.Run(10);
            Assert.Equal(new object[] { "tick", "tick", "tick" }, calls);
        }

        [Fact]
        public void LogLinesGoToTheSaveFolder_WarningsDoNot()
        {
            Play.NewSave();
            ApplicationLog logger = ApplicationLog.Instacne;
            Debug.Log("开始比赛");
            Debug.LogWarning("没有网络");
            UnityEngine.Object.DestroyImmediate(logger.gameObject);
            string text = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Log", "LogFile.txt"));
            // Log lines must appear in Log/LogFile.txt under persistentDataPath with the prefix
            // "Log:" and two spaces. The warning must not appear in the file at all.
            Assert.Contains("Log:  开始比赛", text);
            Assert.DoesNotContain("没有网络", text);
        }

        [Fact]
        public void TweensFollowTheirCurveToTheEnd()
        {
            Play.NewSave();
            GameObject ball = new GameObject("Ball");
            bool finished = false;
            // The tween moves from 0 to 10 on x over one second on the EasyIn curve. After
            // Run(10), x must be 2.5 to two decimals. After Run(11), the tween must sit exactly at
            // the end, have run its callback and no longer count as playing.
            TweenPosition.Begin(ball, Vector3.zero, new Vector3(10, 0, 0), 1f, TweenType.EasyIn.ToString(), TweenLoopType.Once, () => finished = true);
            Player.Run(10);
            Assert.Equal(2.5f, ball.transform.localPosition.x, 2);
            Player.Run(11);
            Assert.Equal(new Vector3(10, 0, 0), ball.transform.localPosition);
            Assert.True(finished);
            Assert.False(BaseTween.IsPlaying(ball));

            CharacterController hero = new GameObject("Hero").AddComponent<CharacterController>();
            // A CharacterController is moved with its own tween and must land exactly on (3, 0,
            // 4).
            CharaterTweenMove.Begin(hero, new Vector3(3, 0, 4), 0.5f);
            Player.Run(20);
            Assert.Equal(new Vector3(3, 0, 4), hero.transform.position);

            GameObject card = new GameObject("Card"), hand = new GameObject("Hand");
            hand.transform.position = new Vector3(5, 0, 0);
            card.transform.SetParent(hand.transform, false);
            // This overload starts the card at local zero and must end with it at world (5, 4, 0).
            // The target (0, 4, 0) is therefore taken relative to the parent placed at (5, 0, 0).
            TweenPosition.Begin(card, new Vector3(0, 4, 0), 1f, null, true);
            Assert.Equal(Vector3.zero, card.transform.localPosition);
            Player.Run(21);
            Assert.Equal(new Vector3(5, 4, 0), card.transform.position);
        }

        [Fact]
        public void MaskPassesClicksOnlyToTheNamedObject()
        {
            Play.NewSave();
            GameObject mask = Play.Find("Canvas/uilayer_1/GlobalTopPanel");
            mask.AddComponent<NoDrawingRayCast>();
            clickOver over = mask.AddComponent<clickOver>();
            over.isDrag = 2;
            Play.Do("click Canvas/uilayer_1/GlobalTopPanel");
            over.isDrag = -1;
            // canClickName is static and decides whether a click on the mask goes through. With
            // "Guide", canClick stays false and no tip appears. With "Shop", canClick becomes true
            // and the click reaches the Shop button, which shows its tip.
            clickOver.canClickName = "Guide";
            Play.Do("click Canvas/uilayer_1/GlobalTopPanel");
            Assert.False(clickOver.canClick);
            Assert.False(Play.Shown("Canvas/uilayer_1/TipsPanel"));

            clickOver.canClickName = "Shop";
            Play.Do("click Canvas/uilayer_1/GlobalTopPanel");
            Assert.True(clickOver.canClick);
            Assert.Equal("功能开发中!敬请期待!", Play.Get<Text>("Canvas/uilayer_1/TipsPanel/Text1").text);
        }

        [Fact]
        public void FetterItemShowsTheHerosPicture()
        {
            Play.NewSave();
            GameObject item = new GameObject("FetterItem");
            Image img = new GameObject("Img4").AddComponent<Image>();
            img.transform.SetParent(item.transform);
            // The child Image is named Img4. Initialising from the third heroInfo row must set
            // that image's sprite to ui_2.
            item.AddComponent<FetterItem>().Init(Singleton<Game>.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>()[2]);
            Assert.Equal("ui_2", img.sprite.name);
        }

        [Fact]
        public void NetworkCheckTellsWhenTheNetworkGoesAndComesBack()
        {
            Play.NewSave();
            List<string> seen = new List<string>();
            EventController<GameEventEnum>.instance.AddEvent<waitArg>(GameEventEnum.openUINetWork, a => seen.Add("open " + a.linkStr + " " + a.str));
            EventController<GameEventEnum>.instance.AddEvent<waitArg>(GameEventEnum.closeUINetWork, a => seen.Add("close " + a.linkStr + " " + a.str));
            EventController<GameEventEnum>.instance.AddEvent(GameEventEnum.closeUINetWork, () => seen.Add("closed"));
            wifiCheck check = Singleton<Game>.Instance.wifiCheck;
            try
            {
                // Two updates while unreachable must raise only one open event. The first update
                // after the network returns raises the close event, which both close handlers
                // receive: the typed one first with an empty str, then the parameterless one. The
                // finally block restores reachability even if an update throws.
                Application.internetReachability = NetworkReachability.NotReachable;
                check.Update();
                check.Update();
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                check.Update();
            }
            finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
            Assert.Equal(new[] { "open waitNetWork find", "close waitNetWork ", "closed" }, seen);
        }

        [Fact]
        public void AndroidCallByNameAloneFindsTheActivity()
        {
            Play.NewSave();
            // Called by method name alone, CallAndroid must return null in this test run.
            Assert.Null(androidTools.CallAndroid<string>("getPackageName"));
        }
    }
}
