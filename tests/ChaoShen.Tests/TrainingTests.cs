/*
 * Plays through the training panel by clicks from a fresh save seeded with 1000 coins and 5100 C2.
 * Opening a slot shows a hero picker, and picking a hero shows the cost. Clicking the slot again
 * pays the cost and starts the countdown, and once the end time has passed the same button
 * finishes training. Results are read back from Saver.heroData, the material counts and the panel
 * texts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ChaoShen.Tests
{
    /// <summary>Training: five slots, one per attribute; pick a hero, pay, wait, then finish for a raise.</summary>
    public class TrainingTests : GameTest
    {
        private const string Panel = "Canvas/uilayer_1/TrainingPanel/";
        /// <summary>
        /// Slot ItemBg_n trains attribute id n + 1, so ItemBg_1 gives attributeTestId 2 and
        /// ItemBg_3 gives 4.
        /// </summary>
        private const string Slot = Panel + "TrainingBg/ItemBg_1/";
        private const string Picker = Panel + "UpgradePanel/HeroBg/Content/";

        /// <summary>
        /// Shorthand that reads the text of the Text component at a scene path.
        /// </summary>
        private static string Text(string path) { return Play.Get<Text>(path).text; }

        /// <summary>Opens the panel and starts the first hero (阿泽) on the second attribute.</summary>
        private static heroArg StartFirstHero()
        {
            Play.Do("click Canvas/uilayer_1/ChaoShenMain/DownPanel/Train");
            Play.Do("click " + Slot + "Click");
            // Picker entries are named by a two-digit index, with 00 for the first hero in
            // Saver.heroData.
            Play.Do("click " + Picker + "00/Icon");
            Play.Do("click " + Slot + "Click");
            // The same hero object is returned, so tests can change its fields directly, such as
            // its end time.
            return Saver.heroData[0];
        }

        [Fact]
        public void EmptySlotsOfferTraining_PickingAHeroShowsItsCost_StartPaysAndCountsDown_OrIsRefusedUnpaid()
        {
            Play.NewSave();
            Play.Do("click Canvas/uilayer_1/ChaoShenMain/DownPanel/Train");
            for (int i = 0; i < 5; i++) Assert.Equal("开始训练", Text(Panel + "TrainingBg/ItemBg_" + i + "/Click/Text"));
            Assert.Equal("5100", Text(Panel + "Bg/MaterialText"));

            Play.Do("click " + Slot + "Click");
            Assert.True(Play.Shown(Panel + "UpgradePanel"));
            Assert.Equal(6, Play.Find(Picker).transform.childCount);
            Play.Do("click " + Picker + "00/Icon");
            Assert.Equal("head_1", Play.Get<Image>(Slot + "Icon").sprite.name);
            // 10 upgrades left of 100: row 90 of the table
            Assert.Equal("950", Text(Panel + "UpgradePanel/CoinText"));
            Assert.Equal("95", Text(Panel + "UpgradePanel/MaterialBgText"));

            Play.Do("click " + Slot + "Click");
            heroArg hero = Saver.heroData[0];
            Assert.Equal(1, hero.testState);
            Assert.Equal(2, hero.attributeTestId);
            // Starting pays the shown cost: 1000 - 950 = 50 coins and 5100 - 95 = 5005 C2. The
            // panel's material text must follow at once.
            Assert.Equal(50, Saver.getMat(materKind.coin).count);
            Assert.Equal(5005, Saver.getMat(materKind.C2).count);
            Assert.Equal("5005", Text(Panel + "Bg/MaterialText"));
            Assert.Equal("训练中", Text(Slot + "Click/Text"));

            Play.Do("wait 1.1s");
            Assert.False(Play.Shown(Panel + "UpgradePanel"));
            // After 1.1 seconds the picker must be closed, the countdown must read 00:04 or 00:05,
            // and the fill must still lie between 0.7 and 1.
            Assert.Matches("^00:0[45]$", Text(Slot + "TimeText"));
            Assert.InRange(Play.Get<Image>(Slot + "SliderValue").fillAmount, 0.7f, 1f);

            Play.Do("click " + Panel + "TrainingBg/ItemBg_2/Click"); // 50 coins left: a second training is refused
            Play.Do("click " + Picker + "01/Icon");
            Play.Do("click " + Panel + "TrainingBg/ItemBg_2/Click");
            // The refused start must leave the second hero idle and take no coins.
            Assert.Equal(0, Saver.heroData[1].testState);
            Assert.Equal(50, Saver.getMat(materKind.coin).count);
            Assert.Equal("开始训练", Text(Panel + "TrainingBg/ItemBg_2/Click/Text"));

            Play.Do("click " + Panel + "Bg/ReturnBtn"); // a released hero leaves the list
            // Releasing the sixth hero with no refund leaves five heroes, so the reopened picker
            // must list five entries.
            Saver.fireHero(Saver.heroData[5], new reduceArg[0]);
            Play.Do("click Canvas/uilayer_1/ChaoShenMain/DownPanel/Train");
            Play.Do("click " + Panel + "TrainingBg/ItemBg_2/Click");
            Assert.Equal(5, Play.Find(Picker).transform.childCount);
        }

        [Fact]
        public void AHeroInTrainingIsDarkAndCannotBePickedAgain()
        {
            Play.NewSave();
            StartFirstHero();
            Play.Do("click " + Panel + "TrainingBg/ItemBg_3/Click");
            // In the picker, a hero already in training is tinted black and the others stay white.
            Assert.Equal(Color.black, Play.Get<Image>(Picker + "00").color);
            Assert.Equal(Color.white, Play.Get<Image>(Picker + "01").color);

            Play.Do("click " + Picker + "00/Icon");
            Assert.Equal("该选手训练中", Text("Canvas/uilayer_1/TipsPanel/Text1"));
            // The refused pick leaves the slot showing its add icon. Clicking start afterwards
            // must not put any hero on attribute 4.
            Assert.Equal("AddBtn", Play.Get<Image>(Panel + "TrainingBg/ItemBg_3/Icon").sprite.name);
            Play.Do("click " + Panel + "TrainingBg/ItemBg_3/Click");
            Assert.Equal(0, Saver.heroData.Count(h => h.attributeTestId == 4));
        }

        [Fact]
        public void WhenTheTimeIsUpFinishingRaisesTheAttributeAndTheNextTryCostsMore()
        {
            Play.NewSave();
            heroArg hero = StartFirstHero();
            float before = Saver.getHeroValueDesData(hero).baseValue[2];
            // Setting the end time one second in the past makes the slot ready without waiting out
            // the countdown.
            hero.attributeEndTime = Tools.GetNowTime() - 1;
            Play.Do("wait 1.1s");
            Assert.Equal("完成训练", Text(Slot + "Click/Text"));
            Assert.Equal("btnTrue", Play.Get<Image>(Slot + "Click").sprite.name);

            Play.Do("click " + Slot + "Click");
            // growDic[2] is the raise for attribute 2. It must appear in the tip and be added to
            // baseValue[2].
            int grow = hero.growDic[2];
            Assert.Equal("阿泽的操作能力提升了" + grow + "点", Text("Canvas/uilayer_1/TipsPanel/Text1"));
            Assert.Equal(before + grow, Saver.getHeroValueDesData(hero).baseValue[2]);
            Assert.Equal(0, hero.testState);
            Assert.Equal("开始训练", Text(Slot + "Click/Text"));

            Play.Do("click " + Slot + "Click");
            Play.Do("click " + Picker + "00/Icon");
            // With one raise done, the cost comes from the next row of the table: 960 coins
            // instead of 950.
            Assert.Equal("960", Text(Panel + "UpgradePanel/CoinText"));
        }
    }
}
