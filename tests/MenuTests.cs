// One short test each: the menus, the shop, quests, options, presents, back key, push, ads.
using System.Globalization;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Prefix shared by every Flora panel path below; it ends in a slash so a child name can be
        /// appended directly.
        /// </summary>
        const string Flora = "UI/SelectUI/CharacterPanel/Flora/Character_Data/";

        [Fact]
        public void CharacterSelect()
        {
            // Ready takes saved key and value pairs. With Character set to 7, the ready screen
            // shows the Santa stand sprite before any selection is made.
            var p = Ready("Tutorial", "True", "Character", "7");
            Assert.Equal("Santa_stand_1", Find("UI/RedyUI/Character").GetComponent<UISprite>().spriteName);
            p.Do("click UI/RedyUI/Buttons/SelectButton pushSelect", "wait 1", "click UI/SelectUI/SelectBackButton pushSelectBack", "wait 1");
            Assert.False(Active("UI/SelectUI"));
            Assert.True(Active("UI/RedyUI"));
            p.Do("click UI/RedyUI/Buttons/SelectButton pushSelect", "wait 1");
            Assert.True(Active("UI/SelectUI"));
            // Coins are read before buying so each cost is checked as a difference. Flora costs
            // 3000, and the level-up brings the total to 3500, so that step costs 500.
            int coins = Coins;
            p.Do("click " + Flora + "SellButton/SellButton_Gold pushSellGoldButton");
            Assert.Equal("True", Saved("Flora"));
            Assert.Equal(coins - 3000, Coins);
            Assert.True(Active(Flora + "SkillPanel"));
            p.Do("click " + Flora + "SkillPanel/UpButton pushUpButton");
            Assert.Equal("1", Saved("Flora_Level"));
            Assert.Equal(coins - 3500, Coins);
            // With no gems set, the gem purchase of Hook does not unlock it. Hook stays unsaved
            // and the shop opens instead, and the shop has to be closed before Flora can be
            // started.
            p.Do("click UI/SelectUI/CharacterPanel/Hook/Character_Data/SellButton/SellButton_Gem pushSellGemButton", "wait 0.5");
            Assert.Null(Saved("Hook"));
            Assert.True(Active("UI/SellUI/Shop"));
            p.Do("click UI/SellUI/Shop/ExitButton SellWindowOff", "wait 0.5");
            // Starting from Flora's panel saves Character as 1 and spawns the Flora clone as the
            // player character, replacing the 7 set at the start.
            p.Do("click " + Flora + "StartButton pushStart", "wait 1.5");
            Assert.Equal("1", Saved("Character"));
            Assert.Equal("Flora(Clone)", GM.PC.name);
            Assert.True(Active("UI/PlayUI"));
        }

        [Fact]
        public void Shop()
        {
            // The test expects the ready screen hidden while the shop is shown. The store log line
            // shows that opening the shop starts the store service.
            var p = Ready("Tutorial", "True", "Gem", "20").Do("click UI/RedyUI/Buttons/ShopButton SellWindowOn UI/RedyUI", "wait 0.5");
            Assert.True(Active("UI/SellUI/Shop"));
            Assert.False(Active("UI/RedyUI"));
            Assert.Contains("[store] IAB service started", Host.Log);
            int coins = Coins;
            // Gold_1000 only fills the popup, and nothing is paid until OK. While that popup is
            // open, the test expects a second shop click to throw ArgumentException.
            p.Do("click UI/SellUI/Shop/Gold_1000 OnClick");
            Assert.Equal("Gx1000", Label("UI/SellUI/Popup/Title"));
            Assert.Equal("Buy 1000 gold for 10 gems?", Label("UI/SellUI/Popup/Main"));
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/SellUI/Shop/Gem_100 OnClick"));
            p.Do("click UI/SellUI/Popup/OKButton PopupOK");
            // Worked: 20 gems minus 10 leaves 10, and coins rise by exactly 1000.
            Assert.Equal(coins + 1000, Coins);
            Assert.Equal(10, Gems);
            // A gem pack goes through the store: the log records the buy request for its product
            // id, but gems stay at 10, so this step does not credit the pack.
            p.Do("click UI/SellUI/Shop/Gem_100 OnClick", "click UI/SellUI/Popup/OKButton PopupOK");
            Assert.Contains("[store] BuyItem fh_iap_gem_a", Host.Log);
            Assert.Equal(10, Gems);
            p.Do("click UI/SellUI/Popup/CancelButton PopupOff", "click UI/SellUI/Shop/GemTab pushGem", "wait 0.5");
            // Selling from the Gem_Sell window brings gems from 10 to 20; the third path names the
            // label the handler is given.
            p.Do("click UI/SellUI/Gem_Sell PushGemSellButton UI/SellUI/Gem_Sell/Sale_0/GemLabel");
            Assert.Equal(20, Gems);
            p.Do("click UI/SellUI/Gem_Sell/ExitButton pushGemExit", "wait 0.5", "click UI/SellUI/Shop/ExitButton SellWindowOff", "wait 0.5");
            Assert.True(Active("UI/RedyUI"));
            Assert.False(Active("UI/SellUI/Shop"));
        }

        [Fact]
        public void Quests()
        {
            // QuestTime set to an old date makes the ready screen treat the day as new, so the
            // counters and reward flags given here come back reset.
            var p = Ready("Tutorial", "True", "QuestTime", "1999-01-01", "Day_Play", "4", "Day_Distance", "500", "Day_DistanceReward", "False",
                "Day_Distance_2", "1000", "Day_Distance_2Reward", "True");
            Assert.Equal("0", Saved("Day_Play"));
            Assert.Equal("0", Saved("Day_Distance"));
            Assert.Equal("0", Saved("Day_Distance_2")); // a new day starts the next quest again too
            Assert.Equal("False", Saved("Day_Distance_2Reward"));
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            Assert.Equal("1", Saved("Day_Play"));
            // Day_Distance is written straight to the data manager, so the short run that follows
            // reaches the first distance quest without a long play.
            Syverio_DataManager.Shard.Save_Data("Day_Distance", "500");
            p.Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/HomeButton pushHome", "wait 1");
            Assert.True(Find("UI/RedyUI/Buttons/QuestButton/SpineEffect").activeSelf);
            p.Do("click UI/RedyUI/Buttons/QuestButton OnQuestWindow", "wait 0.5");
            int coins = Coins;
            // The first distance quest pays 300, marks its reward taken and swaps its row for the
            // second distance quest.
            p.Do("click UI/QuestWindow/Present/Quest_1/Day_Distance/Button GetReward");
            Assert.Equal(coins + 300, Coins);
            Assert.Equal("True", Saved("Day_DistanceReward"));
            Assert.True(Active("UI/QuestWindow/Present/Quest_1/Day_Distance_2"));
            Assert.False(Active("UI/QuestWindow/Present/Quest_1/Day_Distance"));
            // the next quest shown is the one the runs fill, and it pays once
            p.Do("click UI/QuestWindow/Present/ExitButton OffQuestWindow", "wait 0.5", "click UI/RedyUI/Buttons/PlayButton pushPlay");
            // 999 plus the run's distance must pass 1000, while Day_Distance stays at 500: once
            // the first quest is paid, runs only add to the second.
            Syverio_DataManager.Shard.Save_Data("Day_Distance_2", "999");
            p.Stick(0.5f).Do("wait 4").Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/HomeButton pushHome", "wait 1");
            Assert.Equal("500", Saved("Day_Distance"));
            Assert.True(int.Parse(Saved("Day_Distance_2")) > 1000);
            p.Do("click UI/RedyUI/Buttons/QuestButton OnQuestWindow", "wait 0.5");
            coins = Coins;
            p.Do("click UI/QuestWindow/Present/Quest_1/Day_Distance_2/Button GetReward");
            // The second quest pays 600, and a second claim of the same reward is expected to
            // throw.
            Assert.Equal(coins + 600, Coins);
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/QuestWindow/Present/Quest_1/Day_Distance_2/Button GetReward"));
            p.Do("click UI/QuestWindow/Present/MasterButton MasterOn");
            Assert.True(Active("UI/QuestWindow/Present/Quest_2"));
            p.Do("click UI/QuestWindow/Present/ExitButton OffQuestWindow", "wait 0.5");
            Assert.True(Active("UI/RedyUI"));
            Assert.False(Active("UI/QuestWindow"));
        }

        /// <summary>The German case starts past 1000M, where the device's locale would group the score's digits.</summary>
        [Theory]
        [InlineData(2, 1000, "en-US")]
        [InlineData(4, 6000, "de-DE")]
        public void StageSelect(int stage, int gold, string culture)
        {
            // The culture is swapped for the whole test and put back in finally, so a failed
            // assert cannot leave de-DE set for later tests.
            var was = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                const string scroll = "UI/StageSelectUI/StageWindow/Scroll/Stage_";
                // Stage_Select_ plus the stage number unlocks that stage. The next stage, not
                // unlocked here, shows the lock sprite, and clicking it opens no popup.
                var p = Ready("Tutorial", "True", "Coin", "10000", "Stage_Select_" + stage, "True").Do("click UI/RedyUI/Buttons/StageButton SelectWindowOn", "wait 0.5");
                Assert.Equal("Select_" + stage, Find(scroll + stage + "/Sprite").GetComponent<UISprite>().spriteName);
                Assert.Equal("Select_Lock", Find(scroll + (stage + 1) + "/Sprite").GetComponent<UISprite>().spriteName);
                p.Do("click " + scroll + (stage + 1) + " OnClick");
                Assert.False(Active("UI/StageSelectUI/SelectPopup"));
                p.Do("click " + scroll + stage + " OnClick");
                // Worked: for stage 4 the popup asks 6000 gold, leaving 10000 minus 6000, that is
                // 4000 coins after OK.
                Assert.Equal("Pay " + gold + " gold to start at stage " + stage + "?", Label("UI/StageSelectUI/SelectPopup/Text"));
                p.Do("click UI/StageSelectUI/SelectPopup/OKButton SelectPopupOK", "wait 1");
                Assert.Equal(10000 - gold, Coins);
                // StageIndex counts from zero, so stage 4 gives index 3, and the score starts at
                // NextStageScore[2].
                Assert.Equal(stage - 1, GM.StageIndex);
                Assert.Equal(GM.NextStageScore[stage - 2], GM.Score);
                Assert.True(Active("UI/PlayUI"));
                p.Stick(0.5f).Stick(-0.5f).Do("wait 5");
                // The label must be the saved best score with only M appended, so digit grouping
                // under de-DE would fail here.
                Assert.Equal(Saved("BestScore") + "M", Label("UI/GameOverUI/Score_1/PresentScore"));
                Assert.True(int.Parse(Saved("BestScore")) > GM.NextStageScore[stage - 2]);
            }
            finally { CultureInfo.CurrentCulture = was; }
        }

        [Fact]
        public void OptionsAndSound()
        {
            // The BGM toggle must show the off sprite, save Sound_BGM as False and mute the game
            // manager's AudioSource.
            var p = Ready().Do("click UI/RedyUI/Buttons/OptionButton pushOption", "wait 0.5");
            Assert.True(Active("UI/OptionUI/Option"));
            p.Do("click UI/OptionUI/Option/BGMButton PushBGMButton");
            Assert.Equal("sound_off", Find("UI/OptionUI/Option/BGMButton/BGM").GetComponent<UISprite>().spriteName);
            Assert.Equal("False", Saved("Sound_BGM"));
            Assert.True(GM.GetComponent<AudioSource>().mute);
            p.Do("click UI/OptionUI/Option/EffectButton PushEffectButton", "click UI/OptionUI/Option/ReviewButton LinkOpen");
            Assert.Equal("False", Saved("Sound_Effect"));
            Assert.Contains(Host.Log, l => l.StartsWith("[app] OpenURL https://play.google.com"));
            p.Do("click UI/OptionUI/Option/ExitButton pushOptionExit", "wait 0.5");
            Assert.True(Active("UI/RedyUI"));
            // The pause window reads the same BGM setting, so it opens with the off sprite;
            // toggling it there unmutes.
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay", "click UI/PlayUI/StopButton pushStop", "wait 0.5");
            Assert.Equal("sound_off", Find("UI/PlayUI/StopWindow/BGM").GetComponent<UISprite>().spriteName);
            p.Do("click UI/PlayUI/StopWindow/BGM PushBGM");
            Assert.Equal("sound_on", Find("UI/PlayUI/StopWindow/BGM").GetComponent<UISprite>().spriteName);
            Assert.False(GM.GetComponent<AudioSource>().mute);
        }

        [Fact]
        public void Language()
        {
            // The test expects a click on English to throw ArgumentException, while Korean is
            // taken and saved under Language.
            var p = Ready().Do("click UI/RedyUI/Buttons/OptionButton pushOption", "wait 0.5", "click UI/OptionUI/Option/LanguageButton On", "wait 0.5");
            Assert.True(Active("UI/OptionUI/LanguageWindow"));
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/OptionUI/LanguageWindow/English PushLanguageButton UI/OptionUI/LanguageWindow/English"));
            p.Do("click UI/OptionUI/LanguageWindow/Korean PushLanguageButton UI/OptionUI/LanguageWindow/Korean", "wait 1");
            Assert.Equal("Korean", PlayerPrefs.GetString("Language"));
            p.Do("click UI/RedyUI/Buttons/OptionButton pushOption", "wait 0.5");
            Assert.Equal("설정", Label("UI/OptionUI/Option/Title"));
            Assert.Equal("logo_ko", Find("UI/OptionUI/Option/Logo").GetComponent<UISprite>().spriteName);
            // Program.Boot starts the game again, and the 8.5 s wait matches the one the Tutorial
            // test uses after a fresh launch. The hero name is still shown in Korean after the
            // restart.
            Program.Boot();
            p.Do("wait 8.5", "click UI/RedyUI/Buttons/PlayButton pushPlay");
            Assert.Equal("잭", Label("UI/PlayUI/InGameGage/Name"));
        }

        [Fact]
        public void Presents()
        {
            var p = Ready();
            // Presents are set before the run and shown once the player goes home: 100 gold and 5
            // gems.
            Get<PresentManager>().SetPresent_Gold("100");
            Get<PresentManager>().SetPresent_Gem("5");
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay").Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/HomeButton pushHome", "wait 1");
            Assert.True(Active("UI/PresentUI"));
            Assert.Equal("100", Label("UI/PresentUI/Present/Gold"));
            Assert.Equal("5", Label("UI/PresentUI/Present/Gem"));
            int coins = Coins;
            p.Do("click UI/PresentUI/Present/OKButton OffPresent", "wait 0.5");
            Assert.Equal(coins + 100, Coins);
            Assert.Equal(5, Gems);
            // After OK pays both out, the saved Present value reads 0+0.
            Assert.Equal("0+0", Saved("Present"));
            Assert.True(Active("UI/RedyUI"));
        }

        [Fact]
        public void BackKeyAndExit()
        {
            // Escape closes the option window first; only a second escape on the ready screen
            // opens the exit window.
            var p = Ready().Do("click UI/RedyUI/Buttons/OptionButton pushOption", "wait 0.5", "key escape", "wait 0.5");
            Assert.False(Active("UI/OptionUI/Option"));
            Assert.True(Active("UI/RedyUI"));
            p.Do("key escape", "wait 0.2");
            Assert.True(Active("UI/ExitWindow"));
            // The presses are spaced by waits. A further escape closes the exit window without
            // quitting; only ExitOK quits and logs the end of the analytics session.
            p.Do("wait 0.6", "key escape");
            Assert.False(Active("UI/ExitWindow"));
            p.Do("wait 0.5", "key escape", "wait 0.6", "click UI/ExitWindow/OKButton ExitOK");
            Assert.True(Application.HasQuit);
            Assert.Contains("[analytics] StopSession", Host.Log);

            // With Language set to Korean, one escape from the ready screen prepares and shows the
            // exit interstitial and quits.
            p = Ready("Tutorial", "True", "Language", "Korean").Do("key escape");
            Assert.Contains("[ads] Tnk.prepareInterstitialAd on_exit", Host.Log);
            Assert.Contains("[ads] Tnk.showInterstitialAd on_exit", Host.Log);
            Assert.True(Application.HasQuit);
        }

        [Fact]
        public void PushRewards()
        {
            var p = Ready();
            int coins = Coins;
            // Push steps credit coins and gems directly, and hero 3 unlocks the entry saved as
            // Skull.
            p.Do("push Coin 50", "push Gem 7", "push Hero 3");
            Assert.Equal(coins + 50, Coins);
            Assert.Equal(7, Gems);
            Assert.Equal("True", Saved("Skull"));
        }

        [Fact]
        public void AdsAndAnalytics()
        {
            var p = Ready().Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            Assert.Contains("[ads] InMobi.createBanner ban1", Host.Log);
            // Either of two interstitial load lines passes, so the test holds whichever ad path
            // the run takes.
            Assert.Contains(Host.Log, l => l == "[ads] InMobi.loadInterstitial interstitial1" || l.StartsWith("[ads] InterstitialAd.LoadAd"));
            Assert.Contains("[analytics] GameStart/TapToStart/", Host.Log);
            Assert.Contains("[analytics] test1111/test2222/test3333/5", Host.Log);
            bool rewarded = false;
            // The reward callback must run before ShowVideoAds returns, since rewarded is checked
            // right after the call.
            IxtaVan.Syverio_AdsManager.GetInstance().ShowVideoAds(() => rewarded = true, () => { });
            Assert.True(rewarded);
            Assert.Contains("[ads] UnityAds.Show rewardedVideo", Host.Log);
        }

        [Fact]
        public void Achievements()
        {
            var p = Ready().Do("click UI/RedyUI/Buttons/GooglePlayButton ShowAchivement");
            Assert.Contains(Host.Log, l => l.StartsWith("[social] Authenticate"));
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            // The score is set after the run starts, so the achievement report carries 100 as its
            // progress.
            GM.Score = 100;
            p.Stick(0.5f).Do("wait 4").Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/RetryButton pushRetry", "wait 1");
            Assert.Contains(Host.Log, l => l.StartsWith("[social] ReportProgress ACHIEVEMENT_ID_PLACEHOLDER_1 100"));
        }

        [Fact]
        public void ServerRewardButton()
        {
            var p = Ready().Do("click UI/RedyUI/Buttons/PlayButton pushPlay").Stick(-0.5f).Do("wait 5");
            Assert.False(Active("UI/GameOverUI/ServerReward/Reward"));
            // Before EnableButton the reward label is hidden and claiming is expected to throw.
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/GameOverUI/ServerReward/Button GetReward"));
            // EnableButton takes an id, a gold amount and a gem amount. The label shows 500 and 3
            // on two lines, the claim pays both and saves the id as UniqueUD, and a second claim
            // throws.
            p.Do("click UI/GameOverUI/ServerReward EnableButton event-1 500 3");
            Assert.Equal("G X 500\nJ X 3", Label("UI/GameOverUI/ServerReward/Reward"));
            int coins = Coins;
            p.Do("click UI/GameOverUI/ServerReward/Button GetReward");
            Assert.Equal(coins + 500, Coins);
            Assert.Equal(3, Gems);
            Assert.Equal("event-1", Saved("UniqueUD"));
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/GameOverUI/ServerReward/Button GetReward"));
        }
    }
}
