// A run as the player plays it, one short test each, through the start's scenes as a player types them.
using System.Linq;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class PlayTests
    {
        static Animator PCAnim { get { return GM.PC.GetComponent<Animator>(); } }

        [Fact]
        public void Launch()
        {
            // the logo clip outlasts TestCheck's 2 s, so a date check that reloads the Logo is not outrun
            var p = new Player("Tutorial", "True");
            p.Do("wait 2.1");
            Assert.Equal("Logo", Host.SceneName);
            p.Do("wait 0.2");
            Assert.Equal("Intro", Host.SceneName);
            p.Do("wait 1.5", "tap", "wait 1");
            Assert.Equal("Game", Host.SceneName);
            Assert.True(Active("UI/RedyUI"));
        }

        [Fact]
        public void PlayARun()
        {
            var p = Ready().Do("click UI pushPlay");
            p.Stick(0.5f).Do("wait 4");
            Assert.Matches("^[1-9][0-9]*M$", Label("UI/PlayUI/ScoreLabel"));
            p.Stick(-0.5f).Do("wait 5");
            Assert.True(Active("UI/GameOverUI"));
            Assert.Equal("GameOver_Water", Cause);
        }

        [Fact]
        public void PerfectComboLucky()
        {
            var p = Ready().Do("click UI pushPlay");
            int coins = Coins;
            p.Stick(0.5f).Do("wait 1.2");
            Assert.Equal("1", Get<ComboManager>()._ComboLabel.text);
            Assert.InRange(Coins - coins, 1, 3);
            Assert.True(GM.PC.Gage > 0);
            Assert.Equal("1", Saved("Day_Perfect"));
            p.Do("wait 3");
            coins = Coins;
            float near = GM.NextBlock.GetComponent<BoxCollider2D>().size.x;
            p.Stick(1 - 0.015f / near).Do("wait 1.1");
            Assert.True(Get<LuckyManager>()._LuckyAni.gameObject.activeSelf);
            Assert.True(Coins - coins >= 10);
        }

        [Fact]
        public void StopAndJumpWhileWalking()
        {
            var p = Ready().Do("click UI pushPlay");
            p.Stick(0.5f).Do("wait 1.1", "tap");
            Assert.True(GM.PC.GetComponent<CJump>().trigger);
            p.Do("wait 0.5", "press", "wait 0.5");
            Assert.True(GM.PC.StopState);
            Assert.False(GM.PC.CharacterMove.trigger);
            p.Do("release");
            Assert.False(GM.PC.StopState);
            Assert.True(GM.PC.CharacterMove.trigger);
        }

        [Fact]
        public void TimeLimit()
        {
            var p = Ready().Do("click UI pushPlay", "wait 6");
            float water = Find("Sea/Water").transform.localPosition.y;
            Assert.True(water > 0.5f);
            p.Do("wait 7");
            Assert.True(Active("UI/GameOverUI"));
            Assert.Equal("Water", GM.PC.DeathData);
        }

        [Fact]
        public void PickupsAndHazards()
        {
            var p = Ready().Do("click UI pushPlay");
            p.Stick(0.5f).Do("wait 1.1");
            int coins = Coins, gems = Gems;
            var coin = (GameObject)Object.Instantiate(GM.Coin_Gold);
            coin.transform.position = GM.PC.transform.position + Vector3.right * 0.8f + Vector3.up * 0.5f;
            var gem = (GameObject)Object.Instantiate(GM.Stage_one_Blocks[2].transform.Find("Gem").gameObject);
            gem.transform.position = GM.PC.transform.position + Vector3.right * 1.2f + Vector3.up * 0.5f;
            p.Do("wait 1");
            Assert.Equal(coins + 3, Coins);
            Assert.Equal(gems + 1, Gems);
            // a hero who stops at once lets the enemy the game sets flying as his walk begins pass: its flight ends at him, and he walks on to the next stick
            p.Stick(0.5f);
            GM._Enemy_Fly_Check = true;
            p.Until(() => GM.PC.CharacterMove.trigger, 3);
            p.Do("press");
            var bee = Get<enemy_fly>();
            p.Do("wait 1", "release", "wait 2").Stick(0.5f).Do("wait 1.2");
            Assert.True(bee == null);
            Assert.Equal(GameManager.GameState.CharacterState, GM.PresentState);
            // a fish leaps and falls back: a hero who stops before it while it is up and walks on once it has fallen passes it
            var q = Ready().Do("click UI pushPlay", "wait 0.5");
            var fish = q.InGap(GM.stage1_Fishs[0]);
            q.Stick(0.5f).Until(() => GM.PC.CharacterMove.trigger, 3);
            q.Do("press");
            Assert.True(q.Until(() => fish.transform.localPosition.y > 3, 4) && q.Until(() => fish.transform.localPosition.y < 0, 4));
            q.Do("release", "wait 2").Stick(0.5f).Do("wait 1.2");
            Assert.Equal(GameManager.GameState.CharacterState, GM.PresentState);
            // a hero who does not stop dies of what meets him: an arrow set flying as his walk begins, a fish up in its leap, a snowball (stage 4), a fireball (stage 5)
            Assert.Equal("GameOver_Arrow", Death(q => { }, true));
            Assert.Equal("GameOver_Fish", Death(q => q.InGap(GM.stage1_Fishs[0])));
            Assert.Equal("GameOver_Snow", Death(q => GM.StageChange(3), true));
            Assert.Equal("GameOver_Fire", Death(q => { GM.StageChange(4); q.Do("seed 3"); }, true)); // under seed 3 stage 5 sends the fire monster, not the meteor
        }

        /// <summary>A new run meets the hazard, then lays a good stick (an enemy set to fly as it lands, when asked); the cause of death.</summary>
        static string Death(System.Action<Player> hazard, bool flyingEnemy = false)
        {
            var p = Ready().Do("click UI pushPlay", "wait 0.5");
            hazard(p);
            p.Stick(0.5f);
            GM._Enemy_Fly_Check = flyingEnemy;
            p.Do("wait 4");
            Assert.True(Active("UI/GameOverUI"));
            return Cause;
        }

        [Fact]
        public void Stages()
        {
            var p = Ready().Do("click UI pushPlay");
            GM.Score = 300;
            p.Stick(0.5f).Do("wait 4");
            Assert.Equal(1, GM.StageIndex);
            Assert.Equal("Stage_2(Clone)", GM.presentBG.name);
            Assert.True(Find("Sea/Water").GetComponent<Animator>().GetBool("Stage2_Trigger"));
            Assert.Equal("BGM_Stage_2", GM.GetComponent<AudioSource>().clip.name);
            Assert.Equal(11f, Get<TimeOverManager>()._MaxTime);
            p.Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/RetryButton pushRetry", "wait 1");
            Assert.Equal("True", Saved("Stage_Select_2"));
        }

        [Theory]
        [InlineData(0, "jack")] [InlineData(1, "flora")] [InlineData(2, "hook")] [InlineData(3, "skull")]
        [InlineData(4, "baba")] [InlineData(5, "thieve")] [InlineData(6, "dwaf")] [InlineData(7, "santa")]
        [InlineData(8, "tina")] [InlineData(9, "chunhyang")] [InlineData(10, "robot")]
        public void CharacterSkills(int hero, string skin)
        {
            var p = Ready("Tutorial", "True", "Character", hero.ToString(), Scenes.Heroes[hero], "True", Scenes.Heroes[hero] + "_Level", "2");
            Assert.Equal(2, GM.PC.Level);
            bool goesOn = hero == 2 || hero == 3 || hero == 5 || hero == 6 || hero == 8 || hero == 9;
            if (hero == 1 || hero == 6 || hero == 8)
            {
                // these heroes use a full gauge as they come on: chosen anew from the select screen; Tina disarms the fish,
                // Tolphine stops the water cannon of stage 4
                p.Do("click UI pushSelect", "wait 1", "click UI/SelectUI/CharacterPanel/" + Scenes.Heroes[hero] + "/Character_Data pushStart", "wait 0.6");
                GM.PC.Gage = 1;
                if (hero == 6) { GM.StageChange(3); p.InGap(GM.stage4_WaterCannon, 1f); }
                else if (hero == 8) p.InGap(GM.stage1_Fishs[0]);
            }
            else
            {
                p.Do("click UI pushPlay", "wait 0.5");
                GM.PC.Gage = 1;
                if (hero == 4 || hero == 7) p.Stick(-0.5f).Do("wait 2");
                else if (hero == 3 || hero == 5)
                {
                    // Skull and Heath answer the hit of the enemy the game sets flying as the walk begins with their skill
                    p.Stick(0.5f);
                    GM._Enemy_Fly_Check = true;
                    p.Until(() => GM.PC.CharacterMove.trigger, 3);
                    p.Do("wait 0.7");
                }
                else p.Stick(0.5f);
            }
            Assert.True(p.Until(() => Object.FindObjectsOfType<Skill_E>().Any(e => e.GetComponent<SkeletonAnimation>().initialSkinName == skin), 5));
            Assert.False(Active("UI/GameOverUI"));
            if (goesOn)
            {
                // the run goes on: the next stick lands; the hero walks past the fish or cannon the skill disarmed, or to the gold box
                // (Hook) or luck bag (ChunYang) that dropped on the next block, and picks it up
                int coins = Coins;
                if (hero == 3 || hero == 5) // the walk the hit broke ends on the next block
                    Assert.True(p.Until(() => GM.PresentState == GameManager.GameState.StickState, 5) && System.Math.Abs(GM.PresentBlock.transform.position.x - GM.PC.transform.position.x) < 0.1f);
                Assert.True(p.Stick(0.3f).Until(() => GM.PresentState == GameManager.GameState.CharacterState, 3));
                p.Do("wait 2");
                if (hero == 6 || hero == 8) Assert.False(Active("UI/GameOverUI"));
                if (hero == 2 || hero == 9) Assert.True(Coins - coins >= 10);
            }
        }

        [Fact]
        public void GameOverRetryHome()
        {
            var p = Ready().Do("click UI pushPlay");
            p.Stick(0.5f).Do("wait 4").Stick(-0.5f).Do("wait 5");
            string score = Label("UI/GameOverUI/Score_1/PresentScore").Replace("M", "");
            Assert.Equal(score, Saved("BestScore"));
            Assert.Equal(score, Label("UI/GameOverUI/Score_1/BestScore"));
            Assert.Equal("1", Saved("BestCombo"));
            Assert.Contains(Host.Log, l => l.Contains("InMobi.showInterstitial") || l.Contains("InterstitialAd.Show"));
            p.Do("click UI/GameOverUI/Score_1/RetryButton pushRetry", "wait 1");
            Assert.Equal(score, Saved("Day_Distance"));
            Assert.True(Active("UI/PlayUI"));
            Assert.Equal("0M", Label("UI/PlayUI/ScoreLabel"));
            p.Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/HomeButton pushHome", "wait 1");
            Assert.True(Active("UI/RedyUI"));
        }

        [Fact]
        public void Revive()
        {
            var p = Ready("Tutorial", "True", "Gem", "15").Do("click UI pushPlay");
            p.Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/AgainButton AgainWindowOn", "wait 0.5");
            p.Do("click UI/GameOverUI/Again/GemButton PushGemAgain", "wait 0.5");
            Assert.Equal(5, Gems);
            Assert.True(Active("UI/PlayUI"));
            Assert.Equal(GameManager.GameState.StickState, GM.PresentState);
            p.Stick(-0.5f).Do("wait 5");
            Assert.Throws<System.ArgumentException>(() => p.Do("click UI/GameOverUI/Score_1/AgainButton AgainWindowOn"));
            p.Do("click UI/GameOverUI/Score_1/RetryButton pushRetry", "wait 1");
            p.Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/AgainButton AgainWindowOn", "wait 0.5");
            p.Do("click UI/GameOverUI/Again/GemButton PushGemAgain", "wait 0.5");
            Assert.True(Active("UI/SellUI/Shop"));
        }

        [Fact]
        public void Pause()
        {
            // the back key pauses through the stop button's handler and resumes through the pause window's
            var p = Ready().Do("click UI pushPlay", "wait 0.5", "key escape", "wait 0.5");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(GameManager.GameState.RedyState, GM.PresentState);
            p.Do("key escape", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("UI/PlayUI/StopWindow"));
            Assert.Equal(GameManager.GameState.StickState, GM.PresentState);
            p.Stick(0.5f).Do("wait 4");
            Assert.Matches("^[1-9][0-9]*M$", Label("UI/PlayUI/ScoreLabel"));
            p.Do("key escape", "wait 0.5");
            Assert.Equal(0f, Time.timeScale);
            p.Do("click UI/PlayUI/StopWindow/HomeButton pushOptionHome", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Active("UI/RedyUI"));
        }

        [Fact]
        public void FairyBuffs()
        {
            var p = Ready("Tutorial", "True", "Gem", "0").Do("click UI pushPlay");
            GM.Score = 40;
            p.Stick(0.5f).Do("wait 4");
            Assert.True(Active("GameWorld/Fairy"));
            p.Do("click GameWorld/Fairy OnMouseDown", "wait 0.5");
            Assert.True(Active("UI/FairyWindow"));
            Assert.Equal(0f, Time.timeScale);
            p.Do("click UI/FairyWindow/ADButton ShowAD", "wait 2");
            Assert.Equal(1f, Time.timeScale);
            var fm = Get<FairyManager>();
            Assert.True(fm._Buffs.Any(b => b.isActive()) || Gems == 10);
        }

        [Fact]
        public void Tutorial()
        {
            var p = new Player().Do("wait 8.5", "click UI pushPlay", "wait 1");
            Assert.Equal(0.4f, Time.timeScale, 3);
            Assert.True(Active("UI/Tutorial"));
            Assert.Equal("True", Saved("Tutorial"));
            Assert.True(p.Until(() => Time.timeScale == 1f && Active("UI/PlayUI") && !Active("UI/Tutorial"), 30));
            Assert.False(Active("UI/Tutorial"));
            Assert.True(Active("UI/PlayUI"));
            Ready().Do("click UI/RedyUI/Buttons/TutorialButton TutorialButton", "wait 0.5");
            Assert.True(Active("UI/Tutorial"));
            Assert.False(Active("UI/RedyUI"));
        }
    }
}
