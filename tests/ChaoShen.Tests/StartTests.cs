/*
 * Each test starts a game from a fresh save with Play.NewSave, then drives it through Play.Do
 * commands that name a scene path. It checks what the main menu and top bar show and what Saver
 * holds. Play.Restart then starts the game again on the same save, so values captured before it
 * can be compared after it.
 */
using System.Linq;
using GameFrameWork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>The start, the main menu and the top bar.</summary>
    public class StartTests : GameTest
    {
        /// <summary>
        /// Both prefixes end in a slash so a child path can be appended directly, as in Menu +
        /// "DownPanel/Start".
        /// </summary>
        private const string Menu = "Canvas/uilayer_1/ChaoShenMain/";
        private const string Top = "Canvas/uilayer_1/GlobalTopPanel/";

        [Fact]
        public void FirstStartSeedsTheSaveAndOpensTheMenu_SecondStartKeepsIt()
        {
            Play.NewSave();
            Assert.True(Play.Shown("Canvas/uilayer_1/ChaoShenMain"));
            Assert.True(Play.Shown("Canvas/uilayer_1/GlobalTopPanel"));
            Assert.False(Play.Shown("Canvas/uilayer_1/loadScene_UILoading"));
            // The seeded save holds six heroes with ids 1 to 6 in that order. StartNeedsFiveHeroes
            // trims this list to four.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Saver.heroData.Select(h => h.id));
            Assert.Equal(1000, Saver.getMat(materKind.coin).count);
            // C2 is seeded at 5000 plus 100, and TrainingTests reads the same total back as the
            // text "5100".
            Assert.Equal(5000 + 100, Saver.getMat(materKind.C2).count);
            Assert.Equal(2, Saver.searchData.Count);
            // The oneIndex values are captured before the restart, so the assert after it requires
            // the second start to produce exactly the same sequence.
            long[] roster = Saver.heroData.Select(h => h.oneIndex).ToArray();

            Play.Restart();
            Assert.Equal(roster, Saver.heroData.Select(h => h.oneIndex));
            Assert.Equal(1000, Saver.getMat(materKind.coin).count);
        }

        [Fact]
        public void MenuTipsUnfinishedFeaturesAndPlaysMusic()
        {
            Play.NewSave();
            Assert.True(Play.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
            FactoryManager.assetFactory = new AssetFactory(); // as a new process has it (the statics are cleared between starts)
            // Two sounds are started on ids 0 and 1. Stopping id 0 must silence only the first
            // source and leave the second one playing.
            AudioSource first = SoundManager.Instance.PlayAudioOnce(0), second = SoundManager.Instance.PlayAudioOnce(1);
            SoundManager.Instance.StopAudio(0);
            Assert.False(first.isPlaying);
            Assert.True(second.isPlaying);
            Play.Do("click " + Menu + "MiddlePanel/Shop");
            Assert.Equal("功能开发中!敬请期待!", Play.Get<Text>("Canvas/uilayer_1/TipsPanel/Text1").text);
            // The tip must hide itself once 2.5 seconds have been waited, with no click needed.
            Play.Do("wait 2.5s");
            Assert.False(Play.Shown("Canvas/uilayer_1/TipsPanel"));
        }

        [Fact]
        public void StartNeedsFiveHeroes()
        {
            Play.NewSave();
            // With only four heroes left, clicking Start must be refused with a tip rather than
            // starting a match.
            Saver.heroData = Saver.heroData.Take(4).ToList();
            Play.Do("click " + Menu + "DownPanel/Start");
            Assert.Equal("选手不足,无法开始", Play.Get<Text>("Canvas/uilayer_1/TipsPanel/Text1").text);
        }

        [Fact]
        public void TopBarKeepsTheNameAndFollowsTheCoins()
        {
            Play.NewSave();
            Play.Do("type " + Top + "Level/InputField 战神");
            // A count of -50 for mat id 1 must leave the top bar at 1050, which is 50 more than
            // the 1000 seeded coins. The top bar has to update without reopening anything.
            Saver.reduce(new[] { new reduceArg { kind = "mat", id = 1, count = -50 } }, true);
            Assert.Equal("1050", Play.Get<Text>(Top + "Money/Text").text);
            // The name typed into the top bar's input field must still be there after a full
            // restart.
            Play.Restart();
            Assert.Equal("战神", Play.Get<InputField>(Top + "Level/InputField").text);
        }
    }
}
