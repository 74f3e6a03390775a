// The tests' player: launches the start's scenes on a fresh saved-data file and types its commands.
using System;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Player
    {
        public Player(params string[] saved)
        {
            string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
            Program.Setting("prefs", prefs);
            Program.Setting("seed", "1");
            Program.Setting("network", "on");
            Program.Setting("language", "English");
            for (int i = 0; i + 1 < saved.Length; i += 2) PlayerPrefs.SetString(saved[i], saved[i + 1]);
            Program.Boot();
        }

        /// <summary>A returning player: tutorial done, on the ready screen.</summary>
        public static Player Ready(params string[] saved)
        {
            var p = new Player(saved.Length == 0 ? new[] { "Tutorial", "True" } : saved);
            p.Do("wait 8.5");
            Assert.Equal("Game", Host.SceneName);
            return p;
        }

        public Player Do(params string[] lines)
        {
            foreach (string l in lines) Program.Do(l);
            return Checked();
        }

        /// <summary>Fails on any exception a script threw, but the network time's lookup, which has no network here.</summary>
        public Player Checked()
        {
            var thrown = Host.Log.Where(l => l.StartsWith("[exception]") && !l.Contains("TimeTest")).ToList();
            Assert.True(thrown.Count == 0, string.Join("\n", thrown));
            return this;
        }

        public static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
        public static GameObject Find(string path) { return GameObject.Find(path); }
        public static bool Active(string path) { return GameObject.Find(path) != null; }
        public static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
        public static string Saved(string key) { return Syverio_DataManager.Shard.Load_Data(key); }
        public static int Coins { get { return int.Parse(Saved("Coin")); } }
        public static int Gems { get { return int.Parse(Saved("Gem")); } }

        /// <summary>The blocks stand still and the game waits for a stick.</summary>
        static bool Standing
        {
            get { return GM.PresentState == GameManager.GameState.StickState && !GM.NextBlock.GetComponent<CMoveBy>().trigger && !GM.PresentBlock.GetComponent<CMoveBy>().trigger; }
        }

        /// <summary>Holds until the stick reaches the next block at (0 = near edge, 0.5 = centre, 1 = far edge), as a player watching it.</summary>
        public Player Stick(float at)
        {
            GameManager gm = GameManager.GetInstance();
            for (int i = 0; i < 100 && !(Standing && gm.inputTrigger); i++) Do("wait 0.1");
            var block = gm.NextBlock.GetComponent<BoxCollider2D>();
            float edge = gm.PresentBlock.transform.position.x + gm.PresentBlock.GetComponent<SpriteRenderer>().sprite.texture.width / 200f;
            float length = gm.NextBlock.transform.position.x - block.size.x / 2 + block.size.x * at - edge;
            Do("press");
            for (int i = 0; i < 3000 && (gm.PresentStick == null || gm.PresentStick.GetComponent<BoxCollider2D>().size.y < length); i++) Host.Step(1f / 300);
            return Do("release");
        }

        /// <summary>Once the blocks stand, puts a hazard in the middle of the gap, as GameManager.MakeEnemy places a fish (at the block's foot) or a cannon (y 1).</summary>
        public GameObject InGap(GameObject prefab, float y = -0.8f)
        {
            Until(() => Standing, 10);
            var hazard = (GameObject)UnityEngine.Object.Instantiate(prefab);
            hazard.transform.parent = GM.PresentBlock.transform;
            hazard.transform.localPosition = new Vector2((GM.NextBlock.transform.position.x - GM.PresentBlock.transform.position.x) / 2, y);
            return hazard;
        }

        /// <summary>What the game-over window names as the cause of death.</summary>
        public static string Cause { get { return Find("UI/GameOverUI/Score_1/Name/GameOver_Sprite").GetComponent<UISprite>().spriteName; } }

        /// <summary>Runs frames until the condition holds, for at most the given seconds; true when it held.</summary>
        public bool Until(System.Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += Program.Frame)
            {
                if (condition()) return true;
                Host.Step(Program.Frame);
            }
            Checked();
            return condition();
        }

        /// <summary>As Until, but waits for real seconds: for what the network answers.</summary>
        public bool UntilReal(System.Func<bool> condition, float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Host.Step(Program.Frame);
                System.Threading.Thread.Sleep(5);
            }
            Checked();
            return condition();
        }

        public static GameManager GM { get { return GameManager.GetInstance(); } }
    }
}
