// One short test each: downloads, network time, backgrounds and effects, friends, the NGUI examples.
using System.Linq;
using CalsaRa;
using Start;
using UnityEngine;
using Xunit;
using static Tests.Player;

namespace Tests
{
    public class WorldTests
    {
        [Fact]
        public void AssetDownload()
        {
            // Nothing answers at the requested address here. The callback must still arrive within
            // 12 real seconds, with a null bundle and a URL that differs from the one requested.
            var p = Ready();
            var progress = new System.Collections.Generic.List<float>();
            string answer = null;
            AssetBundle bundle = null;
            Http.ISingle.Download(new CalsaRa.AssetDownload.NeedData
            {
                mURL = "http://127.0.0.1:1/stage.bundle", mVersion = 1,
                mProgress = f => progress.Add(f), mRequest = (b, url, version) => { bundle = b; answer = url; },
            });
            Assert.True(p.UntilReal(() => answer != null, 12));
            Assert.Null(bundle);
            Assert.NotEqual("http://127.0.0.1:1/stage.bundle", answer);
            p.Do("wait 0.1");
            // One short step later the DownloadBehaviour object is gone, so the download removes
            // itself once it has finished.
            Assert.False(Active("DownloadBehaviour"));
        }

        [Fact]
        public void NetworkTime()
        {
            // the time server's page comes from a server on this machine, which the proxy setting leads the request to
            const string page = "Fri, 18 Dec 2026 12:00:00 GMT";
            // Port 0 makes the listener take any free loopback port, which is read back from
            // LocalEndpoint for the proxy setting.
            var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            server.Start();
            string asked = null;
            // Serves exactly one request: it keeps the request line, reads header lines up to the
            // blank one, then replies with the page and a matching Content-Length, and closes the
            // connection.
            System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = server.AcceptTcpClient())
                {
                    var reader = new System.IO.StreamReader(client.GetStream());
                    asked = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n" + page);
                    client.GetStream().Write(answer, 0, answer.Length);
                }
            });
            // The proxy is set before the Player boots, because boot starts the time lookup.
            Program.Setting("proxy", "http://127.0.0.1:" + ((System.Net.IPEndPoint)server.LocalEndpoint).Port);
            var p = new Player();
            // The page's text is expected to appear as a "[log]" line; Checked ignores TimeTest
            // exceptions, so a failed lookup would show up only as this timeout.
            Assert.True(p.UntilReal(() => Host.Log.Contains("[log] " + page), 12));
            // A request sent through a proxy carries the full URL in its request line, so the host
            // it was meant for can be checked.
            Assert.StartsWith("GET http://time.windows.com/", asked);
            server.Stop();
        }

        [Fact]
        public void BackgroundAndEffects()
        {
            // Clicking the title starts an effect that, 0.3 seconds later, has its scale above 1.
            var p = Ready("Tutorial", "True", "Gem", "10").Do("click UI/RedyUI/Title run", "wait 0.3");
            Assert.True(Find("UI/RedyUI/Title").transform.localScale.x > 1);
            p.Do("wait 2");
            // Checks the camera size against 5, to 2 decimal places.
            Assert.Equal(5f, Camera.main.orthographicSize, 2);
            Assert.Equal(new Vector3(-212, -22, 0), Find("UI/RedyUI/Hat").transform.localPosition);
            Assert.NotEqual(new Rect(0, 0, 1, 1), Find("Viewport Camera").GetComponent<Camera>().rect);
            Assert.True(Find("Sea/WaterPoint_0").GetComponent<Animator>().Parameters.Keys.Any(k => k.StartsWith("Type")));
            Assert.True(Find("Stage_1(Clone)/BackGround/BG1_P").GetComponent<Animator>().GetBool("Flicker_Trigger"));
            float cloud = Find("Stage_1(Clone)/Cloud").transform.localPosition.x;
            var bg = Find("Stage_1(Clone)/BackGround/BG2_P").transform;
            float x = bg.position.x;
            // One centre landing and 1.3 seconds of play are enough for the background to scroll
            // left, the owl's eye to turn and the cloud to drift left.
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay").Stick(0.5f).Do("wait 1.3");
            Assert.True(bg.position.x < x);
            Assert.NotEqual(0f, Find("Stage_1(Clone)/BackGround/BG1_P/Owl/Eye").transform.eulerAngles.z, 1);
            Assert.True(Find("Stage_1(Clone)/Cloud").transform.localPosition.x < cloud);
            // the first fall only wakes the water; after a revive the next fall splashes it
            p.Do("wait 3").Stick(-0.5f).Do("wait 5", "click UI/GameOverUI/Score_1/AgainButton AgainWindowOn", "wait 0.5", "click UI/GameOverUI/Again/GemButton PushGemAgain", "wait 1");
            // Right after the gem revive, every point of the water's line is still at height 0.
            Assert.False(Get<Water>().GetComponent<LineRenderer>().positions.Values.Any(v => v.y != 0));
            p.Stick(-0.5f).Do("wait 3");
            Assert.True(Get<Water>().GetComponent<LineRenderer>().positions.Values.Any(v => v.y != 0));
            // After the switch to stage 3, the count of BG4_Star objects changes within a second,
            // so stars keep appearing or disappearing.
            GM.StageChange(3);
            p.Do("wait 1");
            var star = Object.FindObjectsOfType<BG4_Star>().Length;
            p.Do("wait 1");
            Assert.NotEqual(star, Object.FindObjectsOfType<BG4_Star>().Length);
            GM.StageChange(1);
            p.Do("wait 3");
            Assert.Equal("2", Get<Horse>().GetComponent<SkeletonAnimation>().AnimationName);
        }

        [Fact]
        public void BackgroundSpeedTesterAndSelectAnimation()
        {
            var p = Ready();
            // The tester starts hidden, so it is switched on by hand; BG1 reads 0.1, and each
            // BG1_Add raises it by 0.1.
            Object.FindObjectsOfType<GUIManager>()[0].transform.Find("BGSpeedTester").gameObject.SetActive(true);
            p.Do("wait 0.1");
            Assert.Equal("0.1", Label("UI/BGSpeedTester/BG1"));
            p.Do("click UI/BGSpeedTester BG1_Add");
            Assert.Equal("0.2", Label("UI/BGSpeedTester/BG1"));
            p.Do("click UI/RedyUI/Buttons/SelectButton pushSelect", "wait 1");
            Assert.StartsWith("Jack_run_", Find("UI/SelectUI/CharacterPanel/Jack").GetComponent<UISprite>().spriteName);
            // The closing tap is checked only by Checked, for script exceptions.
            p.Do("wait 0.5", "tap");
        }

        /// <summary>The friends' scores come in the server's order, best first; the window has five bars.</summary>
        [Theory]
        [InlineData("10", "9000,30", "10,30,9000")]
        [InlineData("50", "9000,30", "30,50,9000")]
        [InlineData("10", "9000,800,700,600,30", "10,30,600,700,800,9000")]
        public void Friends(string best, string friends, string ranked)
        {
            // In the second case Me is given 10 but the list holds 50, so the player's entry takes
            // its score from the saved BestScore and not from SetRank.
            var p = Ready("Tutorial", "True", "BestScore", best);
            string[] scores = friends.Split(',');
            for (int i = 0; i < scores.Length; i++) Rank.GetInstance().SetRank("f" + i, "Friend " + i, scores[i]);
            Rank.GetInstance().SetRank(null, "Me", "10");
            FacebookFriendPhotoCall.GetInstance().GetPhoto(null, "http://127.0.0.1:1/me.png");
            for (int i = 0; i < scores.Length; i++) FacebookFriendPhotoCall.GetInstance().GetPhoto("f" + i, "http://127.0.0.1:1/f" + i + ".png");
            // Each photo request starts a network call, so real time is waited until the list
            // holds every friend plus the player.
            Assert.True(p.UntilReal(() => GM.FriendList.Count == scores.Length + 1, 12));
            Assert.Equal(ranked, string.Join(",", GM.FriendList.Select(f => f.Score)));
            Assert.Equal("Me", GM.FriendList.Single(f => f.id == null).Name);
            Find("UI").transform.Find("FriendRank").gameObject.SetActive(true);
            p.Do("wait 0.1");
            // The window shows the list from best down and only five bars; for the third case that
            // is 9000, 800, 700, 600, 30, and the 10 is dropped.
            var shown = ranked.Split(',').Reverse().Take(5).ToList();
            Assert.Equal(shown, Enumerable.Range(0, shown.Count).Select(i => Label("UI/FriendRank/Rank/Face_" + i + "/Score")));
            p.Do("click UI/RedyUI/Buttons/PlayButton pushPlay", "wait 0.5");
            // During play a friend's face appears either on the play UI or as a sign on the next
            // block.
            Assert.True(Active("UI/PlayUI/Face_Small(Clone)") || GM.NextBlock.transform.Find("Friend_Sign(Clone)") != null);
        }

        [Fact]
        public void InventoryExamples()
        {
            var p = Ready();
            var equipment = Find("Inventory/Equipment").GetComponent<InvEquipment>();
            Assert.Equal("Sword", Label("Inventory/WeaponSlot/Label"));
            Assert.Equal("Shield", equipment.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
            Assert.Null(Find("Inventory/Equipment").GetComponent<EquipItems>());
            // With seed 1 fixed, twenty random clicks are enough to fill the boots slot.
            for (int i = 0; i < 20; i++) p.Do("click Inventory/RandomButton OnClick");
            Assert.Equal("Boots", Label("Inventory/BootsSlot/Label"));
            // a click takes the slot's item in hand; the next slot clicked swaps it with its own
            p.Do("click Inventory/WeaponSlot OnClick", "click Inventory/ShieldSlot OnClick");
            Assert.Equal("", Label("Inventory/WeaponSlot/Label"));
            Assert.Equal("Sword", Label("Inventory/ShieldSlot/Label"));
        }
    }
}
