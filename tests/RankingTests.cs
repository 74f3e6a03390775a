// Nickname, ranking lists and season rewards against the ranking server stand-in on this machine, reached through the proxy setting.
using System;
using System.Collections.Generic;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class RankingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new RankingTests for every test and calls Dispose after it, so each test
        /// starts with its own server and its own registrations, scores and reward list, and the
        /// constructor points the game's proxy setting at that server's Port before any Player
        /// boots.
        /// </summary>
        readonly RankServer.Server server = new RankServer.Server(0);
        /// <summary>
        /// Window paths are built on this prefix; Nick.TrimEnd('/') names the nickname window
        /// itself, which the tests check to see whether it is open.
        /// </summary>
        const string Nick = "UI/RankingUI/NickNameWindow/";

        public RankingTests() { Program.Setting("proxy", "http://127.0.0.1:" + server.Port); }
        public void Dispose() { server.Dispose(); }

        /// <summary>
        /// Starts a returning player, opens the nickname window from the ready screen and submits a
        /// name, waiting half a second after each step so the server's answer can arrive. Any saved
        /// pairs passed in replace the default tutorial flag entirely, so a caller who passes pairs
        /// must include "Tutorial", "True" itself.
        /// </summary>
        static Player Named(string name, params string[] saved)
        {
            var p = Ready(saved.Length == 0 ? new[] { "Tutorial", "True" } : saved).Do("click UI/RedyUI/Buttons/NickNameButton RankingWindowOn", "wait 0.5");
            return p.Do("type " + Nick + "Input " + name, "click UI/RankingUI/NickNameWindow/OKButton OK", "wait 0.5");
        }

        [Fact]
        public void RankingNickname()
        {
            // Registers this name on the server before the player asks for it, so the second
            // attempt below collides with it.
            server.Handle("MakeID", new Dictionary<string, string> { { "userid", "Bob" }, { "playcharacter", "0" } });
            // A name containing a space is refused with Error_Bad, and nothing is saved under
            // NickName.
            var p = Named("a b");
            Assert.True(Active(Nick + "Error_Bad"));
            Assert.Null(Saved("NickName"));
            // The retry reuses the still-open window; the server's refusal shows Error_Taken with
            // its English text, because the Player sets the language to English.
            p.Do("type " + Nick + "Input Bob", "click UI/RankingUI/NickNameWindow/OKButton OK", "wait 0.5");
            Assert.True(Active(Nick + "Error_Taken"));
            Assert.Equal("This name is taken.", Label(Nick + "Error_Taken"));
            p.Do("type " + Nick + "Input Alice", "click UI/RankingUI/NickNameWindow/OKButton OK", "wait 0.5");
            // Only an accepted name is saved, after which the ready screen shows RankingButton in
            // place of NickNameButton and the window closes.
            Assert.Equal("Alice", Saved("NickName"));
            Assert.True(Active("UI/RedyUI/Buttons/RankingButton"));
            Assert.False(Active("UI/RedyUI/Buttons/NickNameButton"));
            Assert.False(Active(Nick.TrimEnd('/')));
        }

        [Fact]
        public void RankingLists()
        {
            // Seeds a second player with score 5000, combo 1 and character 3; the list below shows
            // character 3 as the RankSprite_Skull sprite.
            server.Handle("MakeID", new Dictionary<string, string> { { "userid", "Bob" }, { "playcharacter", "3" } });
            server.Handle("ScoreComboUpdate", new Dictionary<string, string> { { "userid", "Bob" }, { "playcharacter", "3" }, { "score", "5000" }, { "combo", "1" } });
            var p = Named("Alice").Do("click UI/RedyUI/Buttons/PlayButton pushPlay");
            // Stick(0.5f) lands on the centre of the next block; Stick(-0.5f) stops half a block
            // short of its near edge, so the player falls and the run ends.
            p.Stick(0.5f).Do("wait 4").Stick(-0.5f).Do("wait 5");
            // PresentScore carries an "M" suffix and SeasonScore does not, so the suffix is
            // stripped before the two are compared.
            string score = Label("UI/GameOverUI/Score_1/PresentScore").Replace("M", "");
            Assert.Equal(score, Label("UI/GameOverUI/Score_1/SeasonScore"));
            p.Do("click UI/GameOverUI/Score_1/HomeButton pushHome", "wait 1", "click UI/RedyUI/Buttons/RankingButton RankingWindowOn", "wait 0.5");
            const string view = "UI/RankingUI/RankingWindow/View/";
            // The score list puts the seeded 5000 first and the player's short run second, and it
            // has no third bar because only two players have scores.
            Assert.Equal("Bob", Label(view + "Bar_1/ID"));
            Assert.Equal("5000M", Label(view + "Bar_1/Score"));
            Assert.Equal("RankSprite_Skull", Find(view + "Bar_1/Character").GetComponent<UISprite>().spriteName);
            Assert.Equal("Alice", Label(view + "Bar_2/ID"));
            Assert.Equal(score + "M", Label(view + "Bar_2/Score"));
            Assert.Equal("Alice", Label("UI/RankingUI/RankingWindow/MyBar/ID"));
            Assert.False(Active(view + "Bar_3"));
            p.Do("click UI/RankingUI/RankingWindow/ComboButton SetCombo");
            // On the combo list the player is first and the seeded player's combo of 1 is no
            // longer on top.
            Assert.Equal("Alice", Label(view + "Bar_1/ID"));
            Assert.Equal("1", Label(view + "Bar_1/Score"));
            p.Do("click UI/RankingUI/RankingWindow/ExitButton RankingWindowOff", "wait 0.5");
            Assert.True(Active("UI/RedyUI"));
            // The second run ends on its first stick; ranking opened from the game-over window
            // returns there on exit, not to the ready screen.
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay").Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/RankingButton GameOver_RankingWindowOn", "wait 0.5");
            Assert.Equal("Bob", Label(view + "Bar_1/ID"));
            p.Do("click UI/RankingUI/RankingWindow/ExitButton RankingWindowOff", "wait 0.5");
            Assert.True(Active("UI/GameOverUI/Score_1"));
            Assert.False(Active("UI/RankingUI/RankingWindow"));
        }

        [Fact]
        public void SeasonRewards()
        {
            // Gems start at 0 so that the reward can be checked as an exact total.
            var p = Named("Alice", "Tutorial", "True", "Gem", "0");
            p.Do("click UI/RedyUI/Buttons/RankingButton RankingWindowOn", "wait 0.5", "click UI/RankingUI/RankingWindow/SeasonButton SeasonDetailPopupOn", "wait 0.5");
            Assert.True(Active("UI/RankingUI/SeasonDetail"));
            // Opening the season popup fetches the reward list and stores its version and its bar
            // count under these keys, whose spelling is as stored.
            Assert.Equal("1", Saved("RewardList_Vesion"));
            Assert.Equal("5", Saved("RewardListBar_Count"));
            Assert.Equal("J X 100", Label("UI/RankingUI/SeasonDetail/Grid/RewardBar(Clone)/Gem"));
            p.Do("click UI/RankingUI/SeasonDetail/ExitButton SeasonDetailPopupOff", "wait 0.5");
            Assert.False(Active("UI/RankingUI/SeasonDetail"));
            // Reopening with nothing changed on the server still gives five children, so a reopen
            // does not add the bars again.
            p.Do("wait 0.5", "click UI/RankingUI/RankingWindow/SeasonButton SeasonDetailPopupOn", "wait 0.5");
            Assert.Equal(5, Find("UI/RankingUI/SeasonDetail/Grid").transform.childCount);
            p.Do("key escape", "wait 0.5");
            Assert.False(Active("UI/RankingUI/SeasonDetail"));
            // With a new version and only three rewards, the next open fetches the list again,
            // stores version 2 and rebuilds the grid with three bars.
            server.Version = "2";
            server.Rewards = server.Rewards.Take(3).ToList();
            p.Do("wait 0.5", "click UI/RankingUI/RankingWindow/SeasonButton SeasonDetailPopupOn", "wait 0.5");
            Assert.Equal("2", Saved("RewardList_Vesion"));
            Assert.Equal(3, Find("UI/RankingUI/SeasonDetail/Grid").transform.childCount);
            p.Do("key escape", "wait 0.5");

            // Posting a score for the player makes a reward available; the coin count is read
            // first so that the exact 10000 increase can be checked.
            server.Handle("ScoreComboUpdate", new Dictionary<string, string> { { "userid", "Alice" }, { "playcharacter", "0" }, { "score", "10" }, { "combo", "1" } });
            int coins = int.Parse(Saved("Coin"));
            p.Do("click UI/RankingUI/RankingWindow/RewardButton GetReward", "wait 0.5");
            Assert.True(Active("UI/RankingUI/GetReward"));
            Assert.Equal("J X 100\nG X 10000", Label("UI/RankingUI/GetReward/Reward"));
            p.Do("click UI/RankingUI/GetReward/Button RewardWindowOff", "wait 0.5");
            Assert.Equal("100", Saved("Gem"));
            Assert.Equal(coins + 10000, int.Parse(Saved("Coin")));
            // A second claim opens no window and the gems stay at 100, so the reward is paid only
            // once.
            p.Do("click UI/RankingUI/RankingWindow/RewardButton GetReward", "wait 0.5");
            Assert.False(Active("UI/RankingUI/GetReward"));
            Assert.Equal("100", Saved("Gem"));
        }

        [Fact]
        public void NoNetworkNoRanking()
        {
            var p = Ready();
            // The network is switched off only after boot, so the game has started online; after
            // that the nickname button neither opens the window nor leaves the ready screen.
            Program.Setting("network", "off");
            p.Do("click UI/RedyUI/Buttons/NickNameButton RankingWindowOn");
            Assert.False(Active(Nick.TrimEnd('/')));
            Assert.True(Active("UI/RedyUI"));
        }
    }
}
