// One short test a job of JOBS.md, through the start's scenes as a player types them.
using System.Linq;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class JobTests
    {
        [Fact]
        public void Launch()
        {
            var p = new Player("Tutorial", "True");
            p.Do("wait 2.1");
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
            Assert.Equal("GameOver_Water", Find("UI/GameOverUI/Score_1/Name/GameOver_Sprite").GetComponent<UISprite>().spriteName);
        }
    }
}
