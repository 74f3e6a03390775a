// The rules, branches and error paths the game's features rest on, related cases grouped.
using System;
using System.Collections.Generic;
using Soomla.Store;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class RuleTests : IDisposable
    {
        readonly RankServer.Server server = new RankServer.Server(0);
        public RuleTests() { Program.Setting("proxy", "http://127.0.0.1:" + server.Port); }
        /// <summary>
        /// Dispose also sets StoreInventory.Market back to refusing every item, undoing the
        /// approving market that StoreAddsGemsOnlyWhenPaid installs. That static is shared by all
        /// test classes, which run one at a time because of the assembly attribute.
        /// </summary>
        public void Dispose() { server.Dispose(); StoreInventory.Market = item => false; }

        [Fact]
        public void StickTooLongFalls()
        {
            var p = Ready().Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            // Aiming at 1.6 puts the stick's tip 0.6 of a block past the far edge, so the player
            // overshoots, falls and the first run scores 0M.
            p.Stick(1.6f).Do("wait 5");
            Assert.True(Active("UI/GameOverUI"));
            Assert.Equal("0M", Label("UI/GameOverUI/Score_1/PresentScore"));
        }

        [Fact]
        public void NicknameRefusedOnTheSpot()
        {
            const string nick = "UI/RankingUI/NickNameWindow/";
            var p = Ready().Do("click UI/RedyUI/Buttons/NickNameButton RankingWindowOn", "wait 0.5");
            // The bad names cover a single character, punctuation, an underscore and a space. Each
            // shows Error_Bad, and no PostBehaviour object exists, so the name is refused before
            // any request is made.
            foreach (string bad in new[] { "a", "ab!", "a_b", "a b" })
            {
                p.Do("type " + nick + "Input " + bad, "click " + nick + "OKButton OK");
                Assert.True(Active(nick + "Error_Bad"), bad);
                Assert.Null(Find("PostBehaviour"));
            }
            // Hangul letters followed by a digit pass, so the name rule accepts letters outside
            // the Latin alphabet.
            p.Do("type " + nick + "Input 한글9", "click " + nick + "OKButton OK", "wait 0.5");
            Assert.False(Active(nick + "Error_Bad"));
            Assert.Equal("한글9", Saved("NickName"));
        }

        [Fact]
        public void ServerUnderMaintenanceTurnsRankingOff()
        {
            // Checking makes the server answer that it is under maintenance. After a nickname
            // attempt, NetCheckManager's _isNetCheck flag is false and no name is saved.
            server.Checking = true;
            var p = Ready().Do("click UI/RedyUI/Buttons/NickNameButton RankingWindowOn", "wait 0.5");
            p.Do("type UI/RankingUI/NickNameWindow/Input Alice", "click UI/RankingUI/NickNameWindow/OKButton OK", "wait 0.5");
            Assert.False(Get<NetCheckManager>()._isNetCheck);
            Assert.Null(Saved("NickName"));
        }

        [Fact]
        public void OverspendingIsRefused()
        {
            // With 0 coins, 5 gems and stage 2 unlocked, choosing stage 2 cannot be paid for, so
            // the coins stay at 0, the stage index stays 0 and the shop opens instead.
            var p = Ready("Tutorial", "True", "Coin", "0", "Gem", "5", "Stage_Select_2", "True");
            p.Do("click UI/RedyUI/Buttons/StageButton SelectWindowOn", "wait 0.5", "click UI/StageSelectUI/StageWindow/Scroll/Stage_2 OnClick",
                 "click UI/StageSelectUI/SelectPopup/OKButton SelectPopupOK", "wait 0.5");
            Assert.Equal("0", Saved("Coin"));
            Assert.Equal(0, GM.StageIndex);
            Assert.True(Active("UI/SellUI/Shop"));
            // Buying 1000 gold with 5 gems is refused: both balances are unchanged and the popup
            // stays open.
            p.Do("click UI/SellUI/Shop/Gold_1000 OnClick", "click UI/SellUI/Popup/OKButton PopupOK");
            Assert.Equal("5", Saved("Gem"));
            Assert.Equal("0", Saved("Coin"));
            Assert.True(Active("UI/SellUI/Popup"));
        }

        [Fact]
        public void StoreAddsGemsOnlyWhenPaid()
        {
            var p = Ready("Tutorial", "True", "Gem", "0").Do("click UI/RedyUI/Buttons/ShopButton SellWindowOn UI/RedyUI", "wait 0.5");
            // The first OK goes to the default market, which refuses, so no gems are added. Once
            // the market approves "fh_iap_gem_b", the gems go to 300 and the popup closes.
            p.Do("click UI/SellUI/Shop/Gem_300 OnClick", "click UI/SellUI/Popup/OKButton PopupOK");
            Assert.Equal("0", Saved("Gem"));
            StoreInventory.Market = item => item.ID == "fh_iap_gem_b";
            p.Do("click UI/SellUI/Popup/OKButton PopupOK");
            Assert.Equal("300", Saved("Gem"));
            Assert.False(Active("UI/SellUI/Popup"));
            // A payment response arriving afterwards adds nothing more, so a purchase is credited
            // only once.
            Get<OneStoreIapManager>().PaymentResponse("{\"result\":{\"count\":1}}");
            Assert.Equal("300", Saved("Gem"));
        }

        [Fact]
        public void DailyQuestsKeptWithinTheDay()
        {
            // QuestTime holds today's date in short format, so the day's counters are kept and a
            // play moves Day_Play from 2 to 3 instead of starting again.
            var p = Ready("Tutorial", "True", "QuestTime", DateTime.Now.ToString("d"), "Day_Play", "2");
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            Assert.Equal("3", Saved("Day_Play"));
        }

        [Fact]
        public void ReviewAskedOnceAfterLongRuns()
        {
            // With 1500 of the day's distance already run, one short run is enough for the review
            // prompt to appear.
            var p = Ready("Tutorial", "True", "Day_Distance", "1500", "QuestTime", DateTime.Now.ToString("d"));
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay").Stick(-0.5f).Do("wait 5");
            Assert.True(Active("UI/GameOverUI/Review"));
            // While the review prompt is open, clicking retry makes the command throw
            // ArgumentException, which Do lets escape before Checked runs.
            Assert.Throws<ArgumentException>(() => p.Do("click UI/GameOverUI/Score_1/RetryButton pushRetry"));
            p.Do("click UI/GameOverUI/Review/OKButton ReviewGo", "wait 0.5");
            // Accepting the prompt opens a URL, which the host records as an "[app] OpenURL" log
            // line.
            Assert.Contains(Host.Log, l => l.StartsWith("[app] OpenURL"));
            Assert.False(Active("UI/GameOverUI/Review"));
            // After a retry and another fall the prompt does not return, so it is asked only once.
            p.Do("click UI/GameOverUI/Score_1/RetryButton pushRetry", "wait 1").Stick(-0.5f).Do("wait 5");
            Assert.False(Active("UI/GameOverUI/Review"));
        }

        [Fact]
        public void PausedGameHoldsItsTimer()
        {
            var p = Ready().Do("click UI/RedyUI/Buttons/PlayButton pushPlay", "wait 1", "click UI/PlayUI/StopButton pushStop", "wait 0.5");
            // The water's height is read after the pause; twenty seconds later it is the same and
            // no game over has happened.
            float water = Find("Sea/Water").transform.localPosition.y;
            p.Do("wait 20");
            Assert.Equal(water, Find("Sea/Water").transform.localPosition.y);
            Assert.False(Active("UI/GameOverUI"));
        }
    }
}
