// The start's scenes: Logo, Intro and Game, built from the game's own classes with the inspector values the
// code leaves to the scene, and the clip and Spine events the animations would fire. Art is blank, of a size.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static Start.Build;

namespace Start
{
    public static class Scenes
    {
        /// <summary>
        /// Index i ties a hero's object name to the class at HeroClasses[i], to its prices in
        /// HeroGold and HeroGem, and to its prefab and stick in GameManager. Names and classes
        /// differ: "Flora" carries Wizard, "Skull" Boaz and "Baba" Aladin.
        /// </summary>
        public static readonly string[] Heroes = { "Jack", "Flora", "Hook", "Skull", "Baba", "Heath", "Tolphine", "Santa", "Tina", "ChunYang", "Robo" };
        static readonly Type[] HeroClasses = { typeof(Jack), typeof(Wizard), typeof(Hook), typeof(Boaz), typeof(Aladin), typeof(Heath), typeof(Tolphine), typeof(Santa), typeof(Tina), typeof(ChunYang), typeof(Robo) };
        /// <summary>
        /// These are the prices printed on each hero's buy buttons, and the first hero costs
        /// nothing. Example: Tina, index 8, shows "21000G".
        /// </summary>
        static readonly int[] HeroGold = { 0, 3000, 5000, 7000, 9000, 12000, 15000, 18000, 21000, 25000, 30000 };
        /// <summary>
        /// Each gem price is the gold price divided by 100, e.g. 3000 gold or 30 gems for Flora.
        /// </summary>
        static readonly int[] HeroGem = { 0, 30, 50, 70, 90, 120, 150, 180, 210, 250, 300 };

        /// <summary>Registers the three scenes and the animation events; Host.Start("Logo") then runs them.</summary>
        public static void Register()
        {
            // Each builder is registered under its name; Program.Boot then starts with "Logo".
            Host.RegisterScene("Logo", Logo);
            Host.RegisterScene("Intro", Intro);
            Host.RegisterScene("Game", Game);
            // what the clips would call: object name, parameter set ("" = on enable), after seconds, method
            Host.ClipEvent("CI", "", 2.2f, "AniEnd");
            Host.ClipEvent("Intro", "Start_Trigger", 1.0f, "StartEnd");
            Host.ClipEvent("Intro", "Next_Trigger", 1.0f, "Change");
            Host.ClipEvent("Intro", "Game_Trigger", 0.5f, "GameCall");
            // One enable fires two events: Ation at 0.3 seconds, then end at 0.6.
            Host.ClipEvent("Blind", "", 0.3f, "Ation");
            Host.ClipEvent("Blind", "", 0.6f, "end");
            Host.ClipEvent("Main Camera", "quakeTrigger", 0.5f, "endQuake");
            Host.ClipEvent("Fairy", "EndTrigger", 0.5f, "EndEvent");
            Host.ClipEvent("BuffEffect", "BuffOn_1", 1.0f, "End");
            Host.ClipEvent("BuffEffect", "BuffOn_2", 1.0f, "End");
            Host.ClipEvent("BuffEffect", "BuffOn_3", 1.0f, "End");
            // Each of the five tutorial texts built in BuildUI calls OffEvent 0.3 seconds after
            // its Off_Trigger.
            foreach (string t in new[] { "Text_1", "Text_2", "Text_3", "Text_4", "Text_5" }) Host.ClipEvent(t, "Off_Trigger", 0.3f, "OffEvent");
            Host.ClipEvent("Hand", "", 0.5f, "Down");
            Host.ClipEvent("FireMonster", "", 1.0f, "Shoot");
            Host.ClipEvent("Meteor", "", 1.0f, "Quake");
            // Skull is the hero object of index 3, which carries Boaz.
            Host.ClipEvent("Skull", "Damage_Trigger", 1.0f, "endSkill");
            // the gold box and the luck bag drop onto the next block as they come (their CMoveBy plays that clip)
            Host.ClipEvent("GoldBox", "", 0f, "run");
            Host.ClipEvent("LuckBag", "", 0f, "run");
            // Fish_1 to Fish_9 are the nine fish prefabs BuildWorld makes, three for each of
            // stages 1 to 3.
            for (int n = 1; n <= 9; n++) Host.ClipEvent("Fish_" + n, "", 0f, "run"); // the fish's leap (its CJumpRepeat)
            // a stopped cannon's jet ends
            foreach (string c in new[] { "WaterCannon_4", "WaterCannon_5" }) Host.ClipEvent(c, "Stop_Trigger", 0f, go => go.transform.Find("watercannon_sub_2").gameObject.SetActive(false));
            // Spine events are keyed by animation name: "buff" is BuffEffect's animation and "1"
            // the stage 5 horse's.
            Host.SpineEvent("light_on", 0.5f, "end");
            Host.SpineEvent("perfectainfont_ani", 0.3f, "end");
            Host.SpineEvent("buff", 0.5f, "end");
            Host.SpineEvent("1", 2.0f, "end");
            Host.SpineEvent("2", 2.0f, "end");
        }

        // ---------------- Logo: the maker's logo, and the managers that live for the whole run ----------------
        static void Logo()
        {
            Go("CI", typeof(CIAni), typeof(Animator));
            Go("TestCheck", typeof(TestCheck));

            var lang = Go("LanguageManager", typeof(LanguageManager)).C<LanguageManager>();
            // Only English and Korean are offered, in this order, which is also the order of the
            // language buttons BuildOption makes.
            lang.CountryList = new[] { Country(SystemLanguage.English), Country(SystemLanguage.Korean) };

            Go("InAppManager", typeof(InAppManager));
            // One object carries the analytics component, the ads manager and SocialManager, and
            // the ads manager is pointed at the analytics component on that same object.
            var ads = Go("AdsManager", typeof(GoogleAnalyticsV4), typeof(IxtaVan.Syverio_AdsManager), typeof(SocialManager));
            ads.C<IxtaVan.Syverio_AdsManager>()._analyticsV4 = ads.C<GoogleAnalyticsV4>();
            Go("OneStoreIapManager", typeof(OneStoreIapManager));
            Go("OneStoreCheck", typeof(OneStoreCheck));
            Go("NetCheckManager", typeof(NetCheckManager)).C<NetCheckManager>()._isNetCheck = true;
            Go("FullADCheck", typeof(FullADCheck)).C<FullADCheck>()._ADCount = 1;
            Go("PresentManager", typeof(PresentManager));
            Go("NetworkTime", typeof(TimeManager), typeof(TimeTest));
        }

        static Country Country(SystemLanguage language)
        {
            // Example: English reads Resources/Language/English.txt beside the program, so a
            // missing file throws while the Logo scene is built.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Language", language + ".txt");
            return new Country { CountryLanguage = language, TXTFile = new TextAsset { name = language.ToString(), text = File.ReadAllText(file) } };
        }

        // ---------------- Intro ----------------
        static void Intro()
        {
            // Intro_1 is made before it is looked up by name, so the Find below succeeds. Effect
            // starts switched off.
            var intro = Go("Intro", typeof(Animator));
            Go(intro, "Intro_1");
            var effect = Go(intro, "Effect").Off();
            var c = intro.C<Intro>();
            c.intro1 = intro.transform.Find("Intro_1").gameObject;
            c.Effect = effect;
            // The camera sits at z -10, nearer the viewer than anything the scenes place; the
            // nearest object, Blind_2, sits at z -8.
            Go("Main Camera", typeof(Camera)).Tag("MainCamera").At(0, 0, -10);
            // Clickspawn's Brick is a prefab of one 1 by 1 box with a Rigidbody2D, and Box always
            // makes that collider a trigger.
            Go("Bricks", typeof(Clickspawn)).C<Clickspawn>().Brick = Prefab(() => { var b = Go("Brick", typeof(Rigidbody2D)); b.Box(1, 1); return b; });
        }

        // ---------------- Game ----------------
        static GameObject ui, world;

        static void Game()
        {
            // Clearing ui and Targets first drops anything left from an earlier build of this
            // scene, so Click only redirects to this build's objects.
            ui = null;
            Targets.Clear();
            var cam = Go("Main Camera", typeof(Camera), typeof(Animator), typeof(UnityStandardAssets.ImageEffects.Blur), typeof(Quake)).Tag("MainCamera").At(0, 0, -10);
            // A half-height of 6.4 gives a view 12.8 units tall, which is 1280 pixels of
            // background at the 100 pixels a unit that Block's collider widths assume. The Sea
            // sits at y -6.4, the view's bottom edge.
            cam.C<Camera>().orthographicSize = 6.4f;
            cam.C<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
            cam.AddComponent<Resolution>();
            // The viewport's source is the main camera, and its corners are at (-2, 2) and (2,
            // -2).
            var view = Go("Viewport Camera", typeof(Camera), typeof(UIViewport)).C<UIViewport>();
            view.sourceCamera = cam.C<Camera>();
            view.topLeft = Go(view.gameObject, "TopLeft").At(-2, 2).transform;
            view.bottomRight = Go(view.gameObject, "BottomRight").At(2, -2).transform;
            ui = Go("UI");

            world = Go("GameWorld");
            var managers = Go("Managers");
            var sea = Go("Sea").At(0, -6.4f);
            // Water holds the colour and animation. Its child Surface runs the spring simulation
            // drawn by the LineRenderer. Detector, 0.6 above the surface, is a 12 by 0.2 trigger.
            var water = Go(sea, "Water", typeof(Animator), typeof(WaterColor));
            Go(water, "Surface", typeof(LineRenderer), typeof(Water));
            var detector = Go(water, "Surface/Detector", typeof(WaterDetector)).At(0, 0.6f);
            detector.Box(12, 0.2f);
            // WaterPoint gets two targets, WaterPoint_0 and WaterPoint_1, each with its
            // water_point_2 child switched off.
            Go(sea, "WaterPoint", typeof(WaterPoint)).C<WaterPoint>()._Targets = new[] { WaterPointTarget(sea, 0), WaterPointTarget(sea, 1) };

            // The order matters: BuildUI reads GameManager.Blind2, which BuildWorld sets.
            // BuildManagers reads PlayUI, SelectUI, SellUI, RankingUI and GameOverUI, which
            // BuildUI sets.
            BuildWorld(water);
            BuildUI(cam);
            BuildManagers(managers, water);
        }

        static GameObject WaterPointTarget(GameObject water, int i)
        {
            var t = Go(water, "WaterPoint_" + i, typeof(Animator));
            Go(t, "water_point_2").Off();
            return t;
        }

        /// <summary>
        /// Returns the prefab of one block: a "Ground"-tagged column widthPx wide and 600 high
        /// whose trigger is widthPx / 100 units wide and 6 tall, e.g. 1.5 by 6 for the 150-pixel M
        /// block.
        /// </summary>
        static GameObject Block(string name, int widthPx)
        {
            return Prefab(() =>
            {
                var b = Go(name, typeof(GroundBlock), typeof(CMoveBy)).At(0, -0.73f).Tag("Ground");
                b.Art(widthPx, 600);
                b.Box(widthPx / 100f, 6f);
                Go(b, "Grass").Art(widthPx, 20);
                // BlockPoint marks the block's top with a 20 by 10 sprite, a PerfectPop child, and
                // a Coin child that it keeps in its coin field.
                var point = Go(b, "BlockPoint", typeof(BlockPoint), typeof(CFade));
                point.Art(20, 10);
                Go(point, "PerfectPop");
                var coin = Go(point, "Coin", typeof(SkeletonAnimation));
                point.C<BlockPoint>().coin = coin;
                // Only the 200-pixel L block gets a gem, at (-0.3, 3.5) and z -1, with a 0.3 by
                // 0.3 trigger.
                if (widthPx == 200)
                {
                    var gem = Go(b, "Gem", typeof(SkeletonAnimation), typeof(AudioSource), typeof(Gem)).At(-0.3f, 3.5f, -1);
                    gem.Box(0.3f, 0.3f);
                }
                // Star is set at the top of BuildWorld before any Block is asked for, so every
                // block gets the same star prefab.
                point.C<BlockPoint>().Star = new[] { Star };
                return b;
            });
        }

        static GameObject Star;

        /// <summary>
        /// Returns a stage's background prefab: seven parallax layers, each a pair of 1280-pixel
        /// panels, P at x 0 and C at x 12.8, exactly one panel width further right.
        /// </summary>
        static GameObject Stage(int n)
        {
            return Prefab(() =>
            {
                var s = Go("Stage_" + n);
                var bg = Go(s, "BackGround", typeof(BackGroundManager));
                for (int i = 1; i <= 7; i++)
                {
                    // Example: layer 1 has speed 0.1 and z 9, farthest back; layer 7 has speed 0.7
                    // and z 3, nearest.
                    float speed = 0.1f * i;
                    var p = Go(bg, "BG" + i + "_P", typeof(BackGround), typeof(Animator)).At(0, 0, 10 - i);
                    p.Art(1280, 1280);
                    p.C<BackGround>().Speed = speed;
                    var c = Go(bg, "BG" + i + "_C", typeof(BackGround), typeof(Animator)).At(12.8f, 0, 10 - i);
                    c.Art(1280, 1280);
                    c.C<BackGround>().Speed = speed;
                }
                // BG1_P already exists from the loop, so only Owl and Eye are made, inside the
                // farthest panel.
                Go(bg, "BG1_P/Owl/Eye", typeof(Eye)).C<Eye>().time = 2f;
                var cloud = Go(s, "Cloud", typeof(Cloud)).At(-2, 4, 8);
                cloud.Art(300, 100);
                // The cloud starts at x -2 and is given x 8 as the place it is reset to.
                cloud.C<Cloud>().resetPosition = new Vector3(8, 4, 8);
                // Stage 4 adds a star, and stage 5 a horse whose Spine animation "1" is the one
                // registered with an end event.
                if (n == 4) Go(s, "Star", typeof(BG4_Star)).C<BG4_Star>()._Speed = 1.0f;
                if (n == 5) Go(s, "Horse", typeof(SkeletonAnimation), typeof(Horse)).C<SkeletonAnimation>()._animationName = "1";
                return s;
            });
        }

        /// <summary>
        /// Returns an enemy prefab: an Animator, the given tag, a 0.5 by 0.5 trigger at (x, y, -3),
        /// and the enemy's component when one is given.
        /// </summary>
        static GameObject Enemy(string name, string tag, Type component, float x, float y)
        {
            return Prefab(() =>
            {
                var e = Go(name, typeof(Animator)).Tag(tag).At(x, y, -3);
                e.Box(0.5f, 0.5f);
                if (component != null) e.AddComponent(component);
                return e;
            });
        }

        /// <summary>
        /// Returns hero i's prefab. Everything special to a hero is added by index, or by the class
        /// that HeroClasses gives it.
        /// </summary>
        static GameObject Hero(int i)
        {
            string name = Heroes[i];
            return Prefab(() =>
            {
                // The hero is moved by its CMoveTo, CJump and CMoveBy components, not by physics.
                // The kinematic Rigidbody2D still lets its trigger take part in contacts.
                var h = Go(name, typeof(Animator), typeof(CMoveTo), typeof(CJump), typeof(CMoveBy), typeof(CDeath), typeof(Rigidbody2D)).Tag("Player").At(0, 2.27f, -1);
                h.C<Rigidbody2D>().isKinematic = true;
                h.Sound("Effect", "Jump", "Die", "Water_Down");
                // A height of 1 with offset 0.5 spans y 0 to 1 from the hero's origin, so the box
                // stands on his feet.
                h.Box(0.6f, 1.0f, 0, 0.5f);
                h.C<CMoveTo>().speed = 4f;
                // Index 4 (Baba, Aladin) gets AladinStop, and index 1 (Flora, Wizard) gets
                // TransPointer.
                if (i == 4) h.AddComponent<AladinStop>();
                if (i == 1) h.AddComponent<TransPointer>();
                // Each class in HeroClasses must derive from PlayCharacter, or this cast throws.
                var pc = (PlayCharacter)h.AddComponent(HeroClasses[i]);
                // SkillEffect is the Skill_E prefab, which BuildWorld sets before the heroes are
                // made.
                pc.SkillEffect = SkillEffect;
                var wizard = pc as Wizard;
                if (wizard != null)
                {
                    wizard.MagicEffect = Prefab(() => Go("MagicEffect"));
                    wizard.Ice = Prefab(() => Go("Ice_Pop"));
                    wizard.Snow = Prefab(() =>
                    {
                        var s = Go("Snow", typeof(Snow), typeof(MeshRenderer));
                        s.C<MeshRenderer>().Texture(300, 20);
                        return s;
                    });
                }
                // This local helper makes a drop box; g.Box(0.6f, 0.6f) inside it is a member
                // call, so it still reaches Build.Box.
                GameObject Box(string n) => Prefab(() =>
                {
                    var g = Go(n, typeof(GoldBox), typeof(Animator), typeof(AudioSource), typeof(CMoveBy));
                    g.Art(60, 60);
                    g.Box(0.6f, 0.6f);
                    // The box moves 7.66 units down over 0.5 seconds, started by the zero-delay
                    // run event on GoldBox and LuckBag.
                    g.C<CMoveBy>().setting(Vector3.down * 7.66f, 0.5f);
                    return g;
                });
                // Hook's GlodBox is the GoldBox prefab and ChunYang's LuckBag the LuckBag one: the
                // same kind of prefab under two names, which the clip events key on.
                if (pc is Hook) ((Hook)pc).GlodBox = Box("GoldBox");
                if (pc is ChunYang) ((ChunYang)pc).LuckBag = Box("LuckBag");
                if (pc is Heath)
                {
                    ((Heath)pc).Wood = Prefab(() => Go("Wood"));
                    ((Heath)pc).Cloud_Effect = Prefab(() => Go("Cloud_Effect"));
                }
                if (pc is Santa)
                {
                    // Santa's car is a child of the hero with its own CMoveTo and a Car sound.
                    var car = Go(h, "SantaCar", typeof(CMoveTo));
                    car.Sound("Effect", "Car");
                    car.AddComponent<SantaCar>();
                    ((Santa)pc)._Car = car.C<SantaCar>();
                }
                if (pc is Robo)
                {
                    var robo = (Robo)pc;
                    // Each hand sits under its arm object, and both hands move at speed 0.3.
                    robo._Arm_R = Go(h, "Arm_R/Hand", typeof(RoboArmMove)).C<RoboArmMove>();
                    robo._Arm_L = Go(h, "Arm_L/Hand", typeof(RoboArmMove)).C<RoboArmMove>();
                    robo._Arm_R._Speed = robo._Arm_L._Speed = 0.3f;
                    foreach (string arm in new[] { "Arm_R", "Arm_L" })
                    {
                        var line = Go(h, arm + "/Line", typeof(LineRenderer));
                        line.C<LineRenderer>().Texture(10, 20);
                        line.AddComponent<RoboArm>();
                        // Each line gets the arm as its start point and the hand as its end point;
                        // Go(h, arm) finds the arm made with the hand rather than making a new
                        // one.
                        line.C<RoboArm>()._ArmStartPoint = Go(h, arm);
                        line.C<RoboArm>()._ArmEndPoint = Go(h, arm + "/Hand");
                    }
                    robo._FireEffect = Go(h, "Fire").Off();
                }
                return h;
            });
        }

        static GameObject SkillEffect;

        /// <summary>
        /// Returns hero i's stick prefab, named "Stick_" plus the hero's name, with a collider 0.1
        /// wide and 0 tall. Stick3D carries the mesh and the grow component.
        /// </summary>
        static GameObject StickPrefab(int i)
        {
            return Prefab(() =>
            {
                var s = Go("Stick_" + Heroes[i], typeof(Stick), typeof(CRotationBy)).Tag("Stick").At(0, 0, -0.5f);
                s.Box(0.1f, 0f);
                var s3d = Go(s, "Stick3D", typeof(MeshRenderer), typeof(AudioSource));
                s3d.C<MeshRenderer>().Texture(10, 1000);
                var top = Go(s, "Top");
                top.Art(10, 10);
                // Index 6 (Tolphine) grows with StickBackIncrease, homed on Top. Every other hero
                // uses StickIncrease with the same Top and the same speed of 4.
                if (i == 6)
                {
                    var back = s3d.C<StickBackIncrease>();
                    back.IncreaseSpeed = 4f;
                    back.home = top;
                }
                else
                {
                    var inc = s3d.C<StickIncrease>();
                    inc.IncreaseSpeed = 4f;
                    inc.top = top;
                }
                // Only index 2 (Hook) gets a Flag on the stick.
                if (i == 2) Go(s, "Flag", typeof(Flag)).Art(20, 20);
                s.C<Stick>().Stick3D = s3d;
                return s;
            });
        }

        static void BuildWorld(GameObject water)
        {
            // GameManager on GameWorld receives every prefab below. The BGM clips are named by
            // stage, BGM_Stage_1 to BGM_Stage_5.
            var gm = world.C<GameManager>();
            world.Sound("BGM", "BGM_Stage_1", "BGM_Stage_2", "BGM_Stage_3", "BGM_Stage_4", "BGM_Stage_5");
            gm._WaterColor = water.C<WaterColor>();

            Star = Prefab(() => Go("Star", typeof(CJumpRepeat)));
            SkillEffect = Prefab(() => Go("Skill_E", typeof(Skill_E), typeof(SkeletonAnimation)));
            // Each stage has three sizes, e.g. Block_3_S, Block_3_M and Block_3_L at 100, 150 and
            // 200 pixels, and only the L block carries a gem.
            GameObject[] Blocks(int stage) => new[] { Block("Block_" + stage + "_S", 100), Block("Block_" + stage + "_M", 150), Block("Block_" + stage + "_L", 200) };
            gm.Stage_one_Blocks = Blocks(1);
            gm.Stage_two_Blocks = Blocks(2);
            gm.Stage_three_Blocks = Blocks(3);
            gm.Stage_four_Blocks = Blocks(4);
            gm.Stage_five_Blocks = Blocks(5);
            // All four connection lists share one empty array.
            gm.Stage_one_two_connect = gm.Stage_two_three_connect = gm.Stage_three_four_connect = gm.Stage_four_five_connect = new GameObject[0];
            gm.Stage_BG = Enumerable.Range(1, 5).Select(Stage).ToArray();
            // Heroes and sticks are both built by index over Heroes, so PalyCharacter[i] and
            // Sticks[i] belong to the same hero.
            gm.PalyCharacter = Enumerable.Range(0, Heroes.Length).Select(Hero).ToArray();
            gm.Sticks = Enumerable.Range(0, Heroes.Length).Select(StickPrefab).ToArray();
            gm.UI = ui;
            // Blind's name matches the two clip events registered for "Blind". Blind_2 sits at z
            // -8, in front of the world.
            gm.Blind = Prefab(() => Go("Blind", typeof(Blind), typeof(Animator)));
            gm.Blind2 = Prefab(() => Go("Blind_2", typeof(CMoveBy)).At(0, 0, -8));
            // a fish leaps from the water at the block's foot up through the hero's path and falls back, again and again
            GameObject Fish(int n) => Prefab(() => { var f = Go("Fish_" + n, typeof(Animator), typeof(Fish), typeof(CJumpRepeat)).Tag("enemy"); f.Box(0.5f, 0.5f); f.C<CJumpRepeat>().setting(4.5f); f.C<Fish>()._Ani = f.C<Animator>(); return f; });
            gm.stage1_Fishs = new[] { Fish(1), Fish(2), Fish(3) };
            gm.stage2_Fishs = new[] { Fish(4), Fish(5), Fish(6) };
            gm.stage3_Fishs = new[] { Fish(7), Fish(8), Fish(9) };
            GameObject Cannon(string n) => Prefab(() =>
            {
                // The cannon itself is tagged "WaterCannon". Its jet child is the part tagged
                // "enemy", 0.3 by 2 with offset 1, so it reaches from the cannon up 2 units.
                var c = Go(n, typeof(Animator), typeof(WaterCannon)).Tag("WaterCannon");
                c.C<WaterCannon>()._Ani = c.C<Animator>();
                Go(c, "watercannon_sub_2").Tag("enemy").Box(0.3f, 2f, 0, 1f);
                return c;
            });
            gm.stage4_WaterCannon = Cannon("WaterCannon_4");
            gm.stage5_WaterCannon = Cannon("WaterCannon_5");
            // set off as the walk begins, an arrow or a bee meets a hero who walks on before his walk ends
            gm.Enemy_Fly = new[] { Enemy("arrow", "enemy_fly", typeof(enemy_fly), 2.5f, 1f), Enemy("bee", "enemy_fly", typeof(enemy_fly), 2.5f, 1.5f) };
            foreach (GameObject e in gm.Enemy_Fly) e.C<enemy_fly>()._Speed = 6;
            gm.Stage4_SnowMan = Prefab(() =>
            {
                // The snowball and the fire ball are enemy_fly children, which is why
                // GetComponentInChildren reaches them. The parents are tagged "FireMonster" and
                // the children "enemy_fly".
                var s = Go("SnowMan", typeof(Animator)).Tag("FireMonster").At(3, 0, -3);
                Go(s, "snowball", typeof(enemy_fly)).Tag("enemy_fly").Box(0.4f, 0.4f);
                s.GetComponentInChildren<enemy_fly>()._Speed = 5;
                return s;
            });
            gm.Stage5_FireMonster = Prefab(() =>
            {
                var s = Go("FireMonster", typeof(Animator), typeof(FireMonster)).Tag("FireMonster").At(3, 0, -3);
                s.C<FireMonster>()._Ani = s.C<Animator>();
                Go(s, "FireBall_Ani", typeof(enemy_fly)).Tag("enemy_fly").Box(0.4f, 0.4f);
                s.GetComponentInChildren<enemy_fly>()._Speed = 5;
                return s;
            });
            gm.Stage5_Meteor = Prefab(() =>
            {
                var s = Go("Meteor", typeof(Animator), typeof(Meteor)).Tag("Meteor");
                // The meteor's enemy_fly child is tagged "enemy", not "enemy_fly". enemy_fly's
                // tutorial rule untags only "enemy_fly", so it leaves the meteor as it is.
                var m = Go(s, "meteor", typeof(enemy_fly)).Tag("enemy");
                m.Box(0.5f, 0.5f);
                s.C<Meteor>()._Enemy = m.C<enemy_fly>();
                return s;
            });
            // Bronze, silver and gold coins are worth 1, 2 and 3, each with a circle collider of
            // radius 0.3.
            GameObject Coin(string n, int value) => Prefab(() =>
            {
                var c = Go(n, typeof(Coin), typeof(Animator), typeof(AudioSource)).At(0, 0, -1);
                c.C<CircleCollider2D>().radius = 0.3f;
                c.C<Coin>()._CoinValue = value;
                return c;
            });
            gm.Coin_Bronze = Coin("Coin_Bronze", 1);
            gm.Coin_Silver = Coin("Coin_Silver", 2);
            gm.Coin_Gold = Coin("Coin_Gold", 3);
            gm.Friend_Sign = Prefab(() => { var f = Go("Friend_Sign"); Go(f, "Photo", typeof(SpriteRenderer)); return f; });
            gm._TutotialArrow = Go(world, "TutorialArrow").Off();
            // The warning is a root object with a Warning sound, and GameManager gets its
            // SkeletonAnimation as _SkeletonAni.
            var warning = Go("Warning", typeof(SkeletonAnimation));
            warning.Sound("Effect", "Warning");
            gm._SkeletonAni = warning.C<SkeletonAnimation>();
        }

        static void BuildUI(GameObject cam)
        {
            // GUIManager on the UI root receives the clicks of every button built with ui as its
            // target.
            var gui = ui.C<GUIManager>();
            ui.Sound("Effect", "Button");
            gui.GameWorld = world;
            gui.mainCamera = cam;
            gui.BlindObject = Go(ui, "Blind", typeof(UISprite)).Off();
            // Blind2 comes from GameManager, so BuildWorld must run first.
            gui.Blind2Object = world.C<GameManager>().Blind2;
            gui.Friend_Small = Prefab(() =>
            {
                var f = Go("Face_Small", typeof(CMoveBy));
                Go(f, "Photo", typeof(UITexture));
                Label(f, "Score");
                return f;
            });

            // ready screen
            var redy = gui.RedyUI = Go(ui, "RedyUI", typeof(Title_Back)).Tag("Tile_Back");
            gui.GooglePlayButton = Button(redy, "Buttons/GooglePlayButton", ui);
            // GameCenterButton and ReviewButton get only a UIButton, with no target and no
            // BoxCollider, so a click reaches just their own components.
            gui.GameCenterButton = Go(redy, "Buttons/GameCenterButton", typeof(UIButton));
            gui.ReviewButton = Go(redy, "Buttons/ReviewButton", typeof(UIButton));
            gui.PlayButton = Button(redy, "Buttons/PlayButton", ui);
            Button(redy, "Buttons/TutorialButton", world);
            Button(redy, "Buttons/OptionButton", ui);
            Go(redy, "Buttons/QuestButton/SpineEffect", typeof(SkeletonAnimation));
            gui.CSprite = Go(redy, "Character", typeof(UISprite), typeof(CharacterSprite)).C<CharacterSprite>();
            Go(redy, "Ready", typeof(RedyCheck));
            Go(redy, "Hat", typeof(Christmas_hat));

            // play screen
            var play = gui.PlayUI = Go(ui, "PlayUI", typeof(CMoveBy)).Off();
            // Making Gage/Bar also makes Gage, which then gets its own CMoveBy.
            gui.Gage_bar = Go(play, "Gage/Bar", typeof(UISprite), typeof(GageBar));
            play.transform.Find("Gage").gameObject.AddComponent<CMoveBy>();
            Go(play, "Coin_Gem", typeof(CMoveBy));
            Go(play, "Coin_Gem/Coin", typeof(Animator));
            Go(play, "Coin_Gem/Gem", typeof(Animator));
            Label(play, "ScoreLabel", "0M").gameObject.AddComponent<CMoveBy>();
            // The stop button and the stop window point at each other through Play_Back._Stop and
            // Stop_Back._Play.
            gui.StopButton = Button(play, "StopButton", ui);
            gui.StopButton.AddComponent<CMoveBy>();
            var back = gui.StopButton.AddComponent<Play_Back>();
            var stop = Go(play, "StopWindow", typeof(CMoveBy), typeof(Stop_Back)).Off();
            back._Stop = stop.C<Stop_Back>();
            stop.C<Stop_Back>()._Play = back;
            // option_sub lives on the stop window, and its BGM and Effect buttons send their
            // clicks to that window.
            var sub = stop.C<option_sub>();
            sub.BGMButton = Button(stop, "BGM", stop).C<UISprite>().gameObject;
            sub.EffectButton = Button(stop, "Effect", stop).C<UISprite>().gameObject;
            Button(stop, "ContinueButton", ui);
            Button(stop, "HomeButton", ui);
            var gage = Go(play, "InGameGage", typeof(InGameGage)).C<InGameGage>();
            gage.Name = Label(gage.gameObject, "Name");
            gage.Face = UISprite(gage.gameObject, "Face");

            // game over
            var over = gui.GameOverUI = Go(ui, "GameOverUI", typeof(GameOverWindow)).Off();
            // Score_1 is the game-over panel with the results labels, the New marker for the
            // present score, and the home, ranking, retry and again buttons.
            var score = Go(over, "Score_1", typeof(CMoveBy), typeof(GameOver_Back));
            UISprite(score, "Name/GameOver_Sprite");
            Label(score, "PresentScore");
            Go(score, "PresentScore/New").Off();
            foreach (string l in new[] { "BestScore", "BestCombo", "SeasonScore", "SeasonScore_Not", "SeasonCombo", "SeasonCombo_Not", "GetGold", "GetGem" }) Label(score, l);
            Go(score, "Score_2/AD", typeof(CMoveBy));
            var gow = over.C<GameOverWindow>();
            var again = Go(over, "Again", typeof(AgainWindow), typeof(CMoveBy), typeof(Again_Back)).Off();
            // RankingButton gets no target here; BuildRanking later finds the same object and
            // sends its clicks to RankingUI.
            gow.HomeButton = Button(score, "HomeButton", ui).C<UIButton>();
            gow.RankingButton = C<UIButton>(score, "RankingButton");
            gow.RetryButton = Button(score, "RetryButton", ui).C<UIButton>();
            // GameOverWindow and GUIManager share one AgainButton, which sends its click to the
            // Again window.
            gow.AgainButton = gui._AgainButton = Button(score, "AgainButton", again).C<UIButton>();
            // The Again window knows the Score_1 panel as its game-over window.
            again.C<AgainWindow>()._GameOverWindow = score;
            again.C<AgainWindow>()._ADButton = Button(again, "ADButton", again).C<UIButton>();
            Button(again, "GemButton", again);
            Button(again, "ExitButton", again);
            again.C<Again_Back>()._Again = again.C<AgainWindow>();
            var review = Go(over, "Review", typeof(CMoveBy), typeof(Review_Back)).Off();

            // These builders run after the ready, play and game-over screens exist, because
            // BuildRanking uses GameOverUI and BuildFairy uses the stop button's Play_Back.
            BuildSelect(gui);
            BuildOption(gui);
            BuildRanking(gui);
            BuildSell(gui);
            BuildQuest(gui);
            BuildStageSelect(gui);
            BuildFairy(gui, play);

            var present = gui.PresentUI = Go(ui, "PresentUI", typeof(PresentWindow)).Off();
            Go(present, "Present", typeof(CMoveBy));
            Button(present, "Present/OKButton", ui);
            present.C<PresentWindow>().gold_Label = Label(present, "Present/Gold");
            present.C<PresentWindow>().gem_Label = Label(present, "Present/Gem");

            // The exit window's buttons send clicks to the window itself, so a click command names
            // ExitOK or ExitWindowOff on ExitWindow. The window's back handler and the ready
            // screen's back handler both point at it.
            var exit = Go(ui, "ExitWindow", typeof(ExitWindow), typeof(Exit_Back)).Off();
            Button(exit, "OKButton", exit);
            Button(exit, "CancelButton", exit);
            exit.C<Exit_Back>()._Exit = exit.C<ExitWindow>();
            redy.C<Title_Back>()._Exit = exit.C<ExitWindow>();
            Go("testHandler", typeof(MyTnkHandler));

            // The promotion window has PromotionUI and a back handler pointing at it.
            var promotion = Go(ui, "Promotion", typeof(PromotionUI), typeof(Promotion_Back)).Off();
            promotion.C<Promotion_Back>()._Promotion = promotion.C<PromotionUI>();

            // The ReviewManager under UI receives the Review window's OK and Cancel clicks, though
            // the window itself sits under GameOverUI.
            var rv = Go(ui, "ReviewManager", typeof(Review)).C<Review>();
            Button(review, "OKButton", rv.gameObject);
            Button(review, "CancelButton", rv.gameObject);
            rv._ReviewWindow = review;
            review.C<Review_Back>()._review = rv;
            gui._Review = rv;

            // tutorial
            var tut = Go(ui, "Tutorial", typeof(Tutorial)).Off();
            var t = tut.C<Tutorial>();
            // The hand is made with a UISprite named Tutorial_Hand_2. The next Go finds that same
            // object and adds Hand and an Animator, whose enable fires Down after 0.5 seconds.
            t._Hand = UISprite(tut, "Hand", "Tutorial_Hand_2");
            Go(tut, "Hand", typeof(Hand), typeof(Animator));
            Go(tut, "Hand/Hand_Up");
            Go(tut, "Hand/Hand_Down");
            // Each text starts hidden with its own Animator, and its Off_Trigger fires OffEvent
            // after 0.3 seconds.
            TutorialLabel Text(string n) { var g = Go(tut, n, typeof(Animator), typeof(TutorialLabel)).Off(); g.C<TutorialLabel>()._Ani = g.C<Animator>(); return g.C<TutorialLabel>(); }
            t._Text_1 = Text("Text_1"); t._Text_2 = Text("Text_2"); t._Text_3 = Text("Text_3"); t._Text_4 = Text("Text_4"); t._Text_5 = Text("Text_5");
            t._Effect = Go(tut, "Effect", typeof(UISprite), typeof(HandEffect)).C<HandEffect>();
            t._Effect._Time = 0.05f;
            t._Gage = Go(tut, "Gage", typeof(HandGage)).C<HandGage>();
            t._Gage._Base = Go(tut, "Gage/Base");
            t._Gage._Gage = UISprite(tut, "Gage/Base/Fill");
            t._Gage._GageAniSpeed = 0.5f;
            world.C<GameManager>()._Tutorial = t;
        }

        static void BuildSelect(GUIManager gui)
        {
            // The select screen starts hidden. The ready screen's SelectButton and the screen's
            // own back button send their clicks to GUIManager.
            var select = gui.SelectUI = Go(ui, "SelectUI", typeof(Select_Back)).Off();
            Button(gui.RedyUI, "Buttons/SelectButton", ui);
            Button(select, "SelectBackButton", ui).AddComponent<CMoveBy>();
            Go(select, "Coin_Gem", typeof(CMoveBy));
            Go(select, "Coin_Gem/Coin", typeof(Animator));
            Go(select, "Coin_Gem/Gem", typeof(Animator));
            var panel = Go(select, "CharacterPanel", typeof(CMoveBy), typeof(UIPanel), typeof(UIGrid), typeof(UICenterOnChild));
            // A cellWidth of 600 matches each hero's start position of 600 × i, e.g. x 1800 for
            // hero 3.
            panel.C<UIGrid>().cellWidth = 600;
            var news = new UI_CharacterSelect[Heroes.Length];
            for (int i = 0; i < Heroes.Length; i++)
            {
                var hero = Go(panel, Heroes[i], typeof(UISprite), typeof(SpriteAnimation)).At(600 * i, 0);
                var anim = hero.C<SpriteAnimation>();
                // Frames are named from the hero, e.g. "Jack_run_", with 4 frames 0.1 seconds
                // apart.
                anim.SpriteName = Heroes[i] + "_run_";
                anim.SpriteCount = 4;
                anim.AniTime = 0.1f;
                var data = Go(hero, "Character_Data");
                Go(data, "SkillPanel/Level");
                UISprite(data, "SkillPanel/Level/Gage");
                // The level-up, start and two buy buttons send their clicks to Character_Data on
                // the same data object.
                Button(data, "SkillPanel/UpButton", data);
                Button(data, "StartButton", data);
                Button(data, "SellButton/SellButton_Gold", data);
                Button(data, "SellButton/SellButton_Gem", data);
                Label(data, "SkillPanel/UpButton/UpCoin");
                Go(data, "SellButton");
                // Example: Flora's buttons read "3000G" and "30J".
                Label(data, "SellButton/SellButton_Gold/SellCoin", HeroGold[i] + "G");
                Label(data, "SellButton/SellButton_Gem/SellCoin", HeroGem[i] + "J");
                hero.AddComponent<UI_CharacterSelect>()._NewObject = Go(hero, "New").Off();
                news[i] = hero.C<UI_CharacterSelect>();
                var cd = data.C<Character_Data>();
                cd.GM = world.C<GameManager>();
                cd.GUI = ui;
                cd.Skill_Ex = Label(data, "SkillText");
                // Each level-up costs twice the one before, from 500 to 8000 over five levels.
                cd.LevelUpCoins = new[] { 500, 1000, 2000, 4000, 8000 };
            }
            // SelectButton already exists, so this adds MainNewHeroEffect to it and gives it the
            // UI_CharacterSelect of all eleven heroes.
            var effect = Go(gui.RedyUI, "Buttons/SelectButton", typeof(MainNewHeroEffect));
            effect.C<MainNewHeroEffect>()._MainHeroButtonEffect = Go(effect, "Effect");
            effect.C<MainNewHeroEffect>()._NewHeroes = news;
        }

        static void BuildOption(GUIManager gui)
        {
            // OptionUI holds the option window and the language window, both reached from buttons
            // built here.
            var ou = gui.OptionUI = Go(ui, "OptionUI").Off();
            var opt = Go(ou, "Option", typeof(CMoveBy), typeof(Setting_Back));
            var lw = Go(ou, "LanguageWindow", typeof(CMoveBy), typeof(Languge_Back)).Off();
            Button(opt, "BGMButton", opt);
            Button(opt, "EffectButton", opt);
            var o = opt.AddComponent<option>();
            // option's BGMButton and EffectButton are the child sprites, not the buttons; the
            // buttons send their clicks to the option window.
            o.BGMButton = UISprite(opt, "BGMButton/BGM").gameObject;
            o.EffectButton = UISprite(opt, "EffectButton/Effect").gameObject;
            o.LanguageButton = Button(opt, "LanguageButton", lw);
            o.ExitButton = Button(opt, "ExitButton", ui);
            Button(opt, "ReviewButton", opt);
            var w = lw.AddComponent<LanguageWindow>();
            w.OptionWindow = o;
            // There is one button per language, each sending clicks to the language window.
            // LanguageImages holds the sprite inside each button, e.g. English/English, in the
            // order of CountryList.
            w.LanguageImages = new[] { "English", "Korean" }.Select(n => { Button(lw, n, lw); return UISprite(lw, n + "/" + n); }).ToArray();
            Button(lw, "ExitButton", lw);
            lw.C<Languge_Back>()._Language = w;
            lw.C<Languge_Back>()._Setting = opt.C<Setting_Back>();
            Label(opt, "Title").gameObject.AddComponent<MultilingualText>()._Tag = "#Option";
            UISprite(opt, "Logo").gameObject.AddComponent<MultilingualUISprite>()._Tag = "#LogoSprite";
        }

        static void BuildRanking(GUIManager gui)
        {
            // RankingUI stays active while its windows start hidden. Its buttons, including those
            // on the ready and game-over screens, send their clicks to it.
            var ru = gui.RankingUI = Go(ui, "RankingUI");
            var r = ru.AddComponent<Ranking>();
            var net = ru.AddComponent<NetRank>();
            r._Redy = gui.RedyUI;
            r._RankingWindow = Go(ru, "RankingWindow", typeof(CMoveBy), typeof(Ranking_Back)).Off();
            r._RankingWindow.C<Ranking_Back>()._Ranking = r;
            r._NickNameWindow = Go(ru, "NickNameWindow", typeof(CMoveBy), typeof(NickName_Back)).Off();
            r._NickNameWindow.C<NickName_Back>()._Ranking = r;
            // _View and _Scroll are one and the same scroll view.
            r._View = r._Scroll = Go(r._RankingWindow, "View", typeof(UIScrollView), typeof(UIPanel)).C<UIScrollView>();
            // Index 0 is the distance tab and index 1 the combo tab, for both the sprites and the
            // labels.
            r._ButtonSprite = new[] { UISprite(r._RankingWindow, "DistanceButton"), UISprite(r._RankingWindow, "ComboButton") };
            r._ButtonLabel = new[] { Label(r._RankingWindow, "DistanceButton/Label"), Label(r._RankingWindow, "ComboButton/Label") };
            r._ButtonLabelColor_Select = Color.white;
            r._ButtonLabelColor_NonSelect = Color.black;
            RankBar Bar(GameObject parent, string name)
            {
                var b = Go(parent, name, typeof(RankBar)).C<RankBar>();
                b.RankSprite = UISprite(b.gameObject, "Medal");
                b.RankLable = Label(b.gameObject, "Rank");
                b.CharacterSprite = UISprite(b.gameObject, "Character");
                b.IDLabel = Label(b.gameObject, "ID");
                b.ScoreLabel = Label(b.gameObject, "Score");
                return b;
            }
            // Fifty bars, Bar_1 to Bar_50, sit inside the scroll view, and MyBar sits outside it.
            r._Bars = Enumerable.Range(1, 50).Select(i => Bar(r._View.gameObject, "Bar_" + i)).ToArray();
            r._MyBar = Bar(r._RankingWindow, "MyBar");
            r._NickNameLabel = Label(r._NickNameWindow, "Input");
            // The nickname label also carries a UIInput, the pair that Program.Type sets.
            r._NickNameLabel.gameObject.AddComponent<UIInput>();
            r._ErrorText1 = Go(r._NickNameWindow, "Error_Taken", typeof(UILabel), typeof(MultilingualText)).Off();
            r._ErrorText1.C<MultilingualText>()._Tag = "#NickTaken";
            r._ErrorText2 = Go(r._NickNameWindow, "Error_Bad", typeof(UILabel), typeof(MultilingualText)).Off();
            r._ErrorText2.C<MultilingualText>()._Tag = "#NickBad";
            r._Coin = Go(ru, "Coin_Gem", typeof(CMoveBy)).Off();
            Go(ru, "Coin_Gem/Coin", typeof(Animator));
            // BuildUI made this button; found again here, it now gets RankingUI as its target.
            r._GameRankingButton = Button(gui.GameOverUI, "Score_1/RankingButton", ru).C<UIButton>();
            r._RankingButton = Button(gui.RedyUI, "Buttons/RankingButton", ru);
            r._NickNameButton = Button(gui.RedyUI, "Buttons/NickNameButton", ru);
            r._RewardWindow = Button(r._RankingWindow, "RewardButton", ru);
            // _Inputs holds the three tab colliders in the order distance, combo, season.
            r._Inputs = new[] { Button(r._RankingWindow, "DistanceButton", ru).C<BoxCollider>(), Button(r._RankingWindow, "ComboButton", ru).C<BoxCollider>(),
                Button(r._RankingWindow, "SeasonButton", ru).C<BoxCollider>() };
            Button(r._RankingWindow, "ExitButton", ru);
            Button(r._NickNameWindow, "OKButton", ru);
            Button(r._NickNameWindow, "ExitButton", ru);
            r._RankingButtonEffect = Go(r._RankingButton, "Effect");
            // The season detail pop-up gets a Grid and the RewardBar prefab, and its back handler
            // knows both Ranking and the ranking window's Ranking_Back.
            var season = r._SeasonDetail_Popup = Go(ru, "SeasonDetail", typeof(CMoveBy), typeof(SeasonReward), typeof(SeasonReward_Back)).Off();
            Button(season, "ExitButton", ru);
            season.C<SeasonReward>().RewardListGrid = Go(season, "Grid", typeof(UIGrid)).transform;
            season.C<SeasonReward>().RewardBar = Prefab(() =>
            {
                var b = Go("RewardBar", typeof(RewardBar));
                var rb = b.C<RewardBar>();
                rb.RankSprite = UISprite(b, "Medal");
                rb.RankLabel = Label(b, "Rank");
                rb.GemLabel = Label(b, "Gem");
                rb.GoldLabel = Label(b, "Gold");
                return b;
            });
            season.C<SeasonReward_Back>()._RankWindow = r;
            season.C<SeasonReward_Back>()._Rank = r._RankingWindow.C<Ranking_Back>();
            // GetReward's button also sends its click to RankingUI.
            var reward = Go(ru, "GetReward", typeof(GetReward), typeof(CMoveBy), typeof(GetReward_Back)).Off();
            var g = r._Reward = reward.C<GetReward>();
            g._Photo = UISprite(reward, "Photo");
            g._Rank = Label(reward, "Rank");
            g._Reward = Label(reward, "Reward");
            g._RewardEffect = Go(reward, "Effect").Off();
            g._RewardButton = Button(reward, "Button", ru).C<UIButton>();
            reward.C<GetReward_Back>()._Ranking = r;
        }

        static void BuildSell(GUIManager gui)
        {
            // SellUI stays active and holds SellWindow. The shop, the popup and the panels under
            // it start hidden.
            var su = gui.SellUI = Go(ui, "SellUI");
            var sw = su.AddComponent<SellWindow>();
            sw.Coin = Go(su, "Coin_Gem", typeof(CMoveBy)).Off();
            Go(su, "Coin_Gem/Coin", typeof(Animator));
            Go(su, "Coin_Gem/Gem", typeof(Animator));
            var shop = Go(su, "Shop", typeof(ShopWindow), typeof(CMoveBy), typeof(Sell_Back)).Off();
            sw._Shop = shop.C<ShopWindow>();
            shop.C<Sell_Back>()._Sell = sw;
            // Shop items are made without Build.Button, so a click reaches ShopInfo itself, and
            // its OnClick opens SellWindow's popup.
            void Item(string name, ShopInfo.Money money, int count, int price)
            {
                var info = Go(shop, name, typeof(UIButton), typeof(BoxCollider), typeof(ShopInfo)).C<ShopInfo>();
                info._Money = money; info._Count = count; info._Price = price;
            }
            Item("Gold_1000", ShopInfo.Money.Gold, 1000, 10);
            // Example: Gold_5000 gives 5000 gold for a price of 45.
            Item("Gold_5000", ShopInfo.Money.Gold, 5000, 45);
            Item("Gem_100", ShopInfo.Money.Gem, 100, 1);
            Item("Gem_300", ShopInfo.Money.Gem, 300, 3);
            Item("Gem_750", ShopInfo.Money.Gem, 750, 5);
            var popup = sw._Popup = Go(su, "Popup", typeof(Popup_Back)).Off();
            popup.C<Popup_Back>()._Window = sw;
            popup.C<Popup_Back>()._Sell = shop.C<Sell_Back>();
            // The popup's OK and Cancel buttons and the shop's exit send their clicks to
            // SellWindow; the tabs send theirs to GUIManager.
            Button(popup, "OKButton", su);
            Button(popup, "CancelButton", su);
            Button(shop, "ExitButton", su);
            Button(shop, "GoldTab", ui);
            Button(shop, "GemTab", ui);
            Button(gui.RedyUI, "Buttons/ShopButton", su);
            sw._Title = Label(popup, "Title");
            sw._Main = Label(popup, "Main");
            Go(su, "Coin_Sell", typeof(CMoveBy)).Off();
            var gemSell = Go(su, "Gem_Sell", typeof(CMoveBy)).Off();
            Button(gemSell, "ExitButton", ui);
            // Coin_Sell was made a few lines above, so Go finds it rather than making another.
            Button(Go(su, "Coin_Sell"), "ExitButton", ui);
            // There are five sale offers. Each gold figure is its gem figure × 100, e.g. 10 gives
            // "G X 1000" and "J X 10".
            int[] gems = { 10, 25, 40, 70, 150 };
            gemSell.AddComponent<Sell>().SaleMark = gems.Select((n, i) =>
            {
                Label(gemSell, "Sale_" + i + "/Label", "G X " + n * 100);
                Label(gemSell, "Sale_" + i + "/GemLabel", "J X " + n);
                return Go(gemSell, "Sale_" + i + "/SaleMark").Off();
            }).ToArray();
        }

        static void BuildQuest(GUIManager gui)
        {
            // The quest window starts hidden. Its daily quests sit under Present/Quest_1 and the
            // master quests under the Quest_2 scroll.
            var window = Go(ui, "QuestWindow", typeof(QuestWindow), typeof(Quest_Back)).Off();
            Go(window, "Present", typeof(CMoveBy));
            Go(window, "Coin_Gem", typeof(CMoveBy));
            Go(window, "Coin_Gem/Coin", typeof(Animator));
            var qw = window.C<QuestWindow>();
            qw.ButtonSprite_1 = UISprite(window, "Present/DayButton");
            qw.ButtonLabel_1 = Label(window, "Present/DayButton/Label");
            qw.ButtonSprite_2 = UISprite(window, "Present/MasterButton");
            qw.ButtonLabel_2 = Label(window, "Present/MasterButton/Label");
            qw.Quest_1 = Go(window, "Present/Quest_1");
            qw.Quest_2 = Go(window, "Present/Quest_2").Off();
            qw.Quest_2_Scroll = Go(qw.Quest_2, "Scroll", typeof(UIScrollView)).C<UIScrollView>();
            // QuestButton goes on the ready screen's QuestButton made earlier, and the window's
            // exit sends its click to it.
            var button = Go(gui.RedyUI, "Buttons/QuestButton", typeof(QuestButton)).C<QuestButton>();
            button.QuestWindow = window;
            window.C<Quest_Back>()._Sell = button;
            Button(window, "Present/ExitButton", button.gameObject);
            Button(window, "Present/DayButton", window);
            Button(window, "Present/MasterButton", window);

            // Makes one quest object with a gauge, a button and a check mark, and its button sends
            // clicks to the quest itself. A next quest, when given, is switched off here.
            Quest Make(GameObject parent, string name, int count, Quest.QuestData.RewardType type, int value, Quest next = null)
            {
                var q = Go(parent, name);
                UISprite(q, "Gage");
                Button(q, "Button", q);
                Label(q, "Button/Label");
                Go(q, "Button/Check").Off();
                var quest = q.AddComponent<Quest>();
                quest._EndQuest = new Quest.QuestData(count, new Quest.QuestData.RewardData { _Type = type, _Value = value });
                quest._NextQuest = next;
                if (next != null) next.gameObject.SetActive(false);
                return quest;
            }
            var gold = Quest.QuestData.RewardType.Gold;
            var gem = Quest.QuestData.RewardType.Gem;
            var day = qw.Quest_1;
            var qm = Go("QuestManager", typeof(QuestManager)).C<QuestManager>();
            // Arguments run first, so Day_Distance_2 (1000 for 600 gold) is made and hidden before
            // Day_Distance (500 for 300 gold).
            qm.Quests = new[]
            {
                Make(day, "Day_Distance", 500, gold, 300, Make(day, "Day_Distance_2", 1000, gold, 600)),
                Make(day, "Day_Perfect", 10, gold, 300),
                Make(day, "Day_Gold", 100, gold, 300),
                Make(day, "Day_Play", 5, gold, 300),
                Make(day, "Day_All", 4, gem, 5),
            };
            // There are 38 goals, one per master quest, matching SocialManager's 38 achievement
            // ids.
            int[] goals = { 100, 300, 500, 1000, 2000, 3000, 1000, 5000, 10000, 50000, 100000, 200000, 10, 20, 30, 50, 100,
                            10, 100, 500, 1000, 5000, 100, 300, 500, 1000, 2000, 1000, 5000, 10000, 50000, 100000, 50, 50, 30, 1000, 30, 30 };
            // The gem reward rises by one every ten quests: Master_1 to Master_10 give 1,
            // Master_11 to Master_20 give 2, and Master_31 to Master_38 give 4.
            qm.Master_Quests = goals.Select((n, i) => Make(qw.Quest_2_Scroll.gameObject, "Master_" + (i + 1), n, gem, 1 + i / 10)).ToArray();
            Label(window, "Coin_Gem/Coin/Label");
            // The review checker is the first daily quest, Day_Distance.
            C<Review>(ui, "ReviewManager")._Checker = qm.Quests[0];
        }

        static void BuildStageSelect(GUIManager gui)
        {
            var su = Go(ui, "StageSelectUI");
            var ss = su.AddComponent<StageSelect>();
            ss._Coin = Go(su, "Coin_Gem", typeof(CMoveBy)).Off();
            Go(su, "Coin_Gem/Coin", typeof(Animator));
            ss._StageWindow = Go(su, "StageWindow", typeof(CMoveBy), typeof(StageSelect_Back)).Off();
            ss._StageWindow.C<StageSelect_Back>()._Stage = ss;
            ss._ScrollView = Go(ss._StageWindow, "Scroll", typeof(UIScrollView)).C<UIScrollView>();
            // Range(2, 4) yields 2 to 5, so stages 2 to 5 get buttons, and each NGUIButton holds
            // its stage number.
            ss._StageButton = Enumerable.Range(2, 4).Select(n =>
            {
                var b = Go(ss._ScrollView.gameObject, "Stage_" + n, typeof(BoxCollider), typeof(NGUIButton)).C<NGUIButton>();
                b._Stage = n;
                b._Sprite = UISprite(b.gameObject, "Sprite");
                return b;
            }).ToArray();
            // The exit button, the ready screen's StageButton and the popup's buttons all send
            // their clicks to StageSelect.
            ss._ExitButton = Button(ss._StageWindow, "ExitButton", su).C<UIButton>();
            Button(gui.RedyUI, "Buttons/StageButton", su);
            ss._SelectPopup = Go(su, "SelectPopup", typeof(CMoveBy), typeof(StageSelectPopup_Back)).Off();
            ss._SelectPopup.C<StageSelectPopup_Back>()._StageSelect = ss;
            ss._SelectPopup.C<StageSelectPopup_Back>()._Stage = ss._StageWindow.C<StageSelect_Back>();
            Button(ss._SelectPopup, "OKButton", su);
            Button(ss._SelectPopup, "CancelButton", su);
            ss._Popup_GemLabel = Label(ss._SelectPopup, "Gold");
            ss._Popup_ExplanationLabel = Label(ss._SelectPopup, "Text");
            // There are four gold amounts, as many as there are stage buttons.
            ss.Golds = new[] { 1000, 3000, 6000, 10000 };
        }

        static void BuildFairy(GUIManager gui, GameObject play)
        {
            var fm = Go("FairyManager", typeof(FairyManager)).C<FairyManager>();
            fm.gameObject.Sound("Effect", "Reward");
            // Three buffs, Gold, Gauge and Shield, sit hidden under PlayUI, each with its gauge
            // sprite.
            fm._Buffs = new[] { "Buff_Gold", "Buff_Gauge", "Buff_Shield" }.Select(n =>
            {
                var b = Go(play, n, typeof(Buff)).Off().C<Buff>();
                b._Gage = UISprite(b.gameObject, "Gage");
                return b;
            }).ToArray();
            var fairy = Go(world, "Fairy", typeof(Animator), typeof(Fairy)).Off();
            fairy.Box(1, 1);
            fm.TargetFairy = fairy.C<Fairy>();
            var hand = Go(play, "FairyHand", typeof(FairyTutorialHand));
            hand.C<FairyTutorialHand>()._TutorialHand = Go(hand, "Hand");
            fm.TargetFairy._Hand = hand.C<FairyTutorialHand>();
            var window = fm.FairyWindow = Go(ui, "FairyWindow", typeof(CMoveBy), typeof(Fairy_Back)).Off();
            // The fairy window uses the stop button's Play_Back, which BuildUI made.
            window.C<Fairy_Back>()._Play = gui.StopButton.GetComponent<Play_Back>();
            UISprite(window, "Mark");
            // Both buttons send their clicks to FairyManager and give it their labels.
            fm._ADLabel = Label(Button(window, "ADButton", fm.gameObject), "Label");
            fm._NomalLabel = Label(Button(window, "NomalButton", fm.gameObject), "Label");
            var effect = Go(play, "BuffEffect", typeof(SkeletonAnimation), typeof(Animator), typeof(BuffEffect)).Off();
            // "buff" is the animation with a Spine end event, and the Animator's BuffOn_1 to
            // BuffOn_3 each call End after a second.
            effect.C<SkeletonAnimation>()._animationName = "buff";
            fm.effect = effect.C<BuffEffect>();
            fm.BuffScore = new System.Collections.Generic.List<int> { 30, 200, 500 };
            fm.BuffScoreEndAddCount = 500;
        }

        static void BuildManagers(GameObject managers, GameObject water)
        {
            var gui = ui.C<GUIManager>();
            // CoinManager gets each screen's coin label. The quest one is found from BuildQuest,
            // and the others are made here.
            var coin = Go(managers, "CoinManager", typeof(CoinManager)).C<CoinManager>();
            coin.Play_Label = Label(gui.PlayUI, "Coin_Gem/Coin/Label");
            coin.Select_Label = Label(gui.SelectUI, "Coin_Gem/Coin/Label");
            coin.Sell_Label = Label(gui.SellUI, "Coin_Gem/Coin/Label");
            coin.Quest_Label = C<UILabel>(ui, "QuestWindow/Coin_Gem/Coin/Label");
            coin.Stage_Label = Label(ui, "StageSelectUI/Coin_Gem/Coin/Label");
            coin.Ranking_Label = Label(gui.RankingUI, "Coin_Gem/Coin/Label");
            Go(gui.RedyUI, "Coin_Gem/Coin", typeof(Animator));
            Go(gui.RedyUI, "Coin_Gem/Gem", typeof(Animator));
            // All four gem labels sit under a Coin_Gem/Gem that has an Animator, so
            // GemManager.ResetLabel triggers Get_Trigger on those whose screen is showing.
            // SellUI's Coin_Gem starts hidden, so its label only gets the text.
            Go(managers, "GemManager", typeof(GemManager)).C<GemManager>()._Labels = new[]
            {
                Label(gui.PlayUI, "Coin_Gem/Gem/Label"), Label(gui.SelectUI, "Coin_Gem/Gem/Label"), Label(gui.SellUI, "Coin_Gem/Gem/Label"),
                Label(gui.RedyUI, "Coin_Gem/Gem/Label"),
            };
            Label(gui.RedyUI, "Coin_Gem/Coin/Label");
            var combo = Go(managers, "ComboManager", typeof(ComboManager)).C<ComboManager>();
            combo._ComboAni = Go(gui.PlayUI, "Combo", typeof(SkeletonAnimation)).Off().C<SkeletonAnimation>();
            combo._ComboLabel = Label(gui.PlayUI, "ComboLabel");
            combo._ComboLabel.gameObject.SetActive(false);
            Go(gui.RedyUI, "Title", typeof(UISprite), typeof(Zoom));
            var analytics = Go(managers, "AnalyticsTest", typeof(GoogleAnalyticsV4));
            analytics.AddComponent<TestButton>()._analyticsV4 = analytics.C<GoogleAnalyticsV4>();
            analytics.AddComponent<TestOneSignal>().googleAnalytics = analytics.C<GoogleAnalyticsV4>();
            // The background speed tester starts hidden, reads the five stage prefabs and has one
            // label per layer.
            var tester = Go(ui, "BGSpeedTester").Off().AddComponent<BGSpeedTester>();
            tester._StageData = world.C<GameManager>().Stage_BG;
            tester._BG1_Label = Label(tester.gameObject, "BG1"); tester._BG2_Label = Label(tester.gameObject, "BG2");
            tester._BG3_Label = Label(tester.gameObject, "BG3"); tester._BG4_Label = Label(tester.gameObject, "BG4");
            tester._BG5_Label = Label(tester.gameObject, "BG5"); tester._BG6_Label = Label(tester.gameObject, "BG6");
            tester._BG7_Label = Label(tester.gameObject, "BG7");
            var lucky = Go(managers, "LuckyManager", typeof(LuckyManager));
            lucky.Sound("Effect", "Lucky");
            var lm = lucky.C<LuckyManager>();
            ParticleSystem Fire(int n) { var f = Go(managers, "Firecracker_" + n, typeof(ParticleSystem)); f.Sound("Effect", "Fire"); return f.C<ParticleSystem>(); }
            lm._Firecracker_1 = Fire(1); lm._Firecracker_2 = Fire(2); lm._Firecracker_3 = Fire(3);
            lm._LuckyAni = Go(gui.PlayUI, "Lucky", typeof(SkeletonAnimation)).Off().C<SkeletonAnimation>();
            // TimeOverManager gets the Water object, not its Surface.
            Go(managers, "TimeOverManager", typeof(TimeOverManager)).C<TimeOverManager>()._Water = water;
            Go(managers, "SoundManager", typeof(SoundManager));
            var pool = Go(managers, "ObjectPool", typeof(ObjectPool)).C<ObjectPool>();
            // Four Leaf copies are pooled by the prefab name "Leaf". Leaf.End gives each one back
            // through Return, and a fifth request while all four are out grows the pool.
            pool._Pools = new[] { new PoolObject { Prefab = Prefab(() => Go("Leaf", typeof(Leaf), typeof(Animator))), Count = 4 } };
            var breaks = Go(managers, "StickBreakSound");
            breaks.Sound("Effect", "Break");
            breaks.AddComponent<StickBreakSound>();
            Go(managers, "FacebookFriendPhotoCall", typeof(FacebookFriendPhotoCall));
            var rank = Go(ui, "FriendRank/Rank", typeof(Rank)).C<Rank>();
            rank.ExitButton = C<UIButton>(ui, "FriendRank/Exit");
            rank.ObjectList = Enumerable.Range(0, 5).Select(i =>
            {
                var f = Go(rank.gameObject, "Face_" + i, typeof(FaceBar)).C<FaceBar>();
                f.Front = UISprite(f.gameObject, "Front");
                f.Face = C<UITexture>(f.gameObject, "Face");
                f.Score = Label(f.gameObject, "Score");
                return f;
            }).ToArray();
            var inventory = Go("Inventory");
            var db = Go(inventory, "Database", typeof(InvDatabase)).C<InvDatabase>();
            // The database has three items with ids 0 to 2, and the equipment starts with ids 0
            // and 1, the sword and the shield.
            db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon });
            db.items.Add(new InvBaseItem { id16 = 1, name = "Shield", slot = InvBaseItem.Slot.Shield });
            db.items.Add(new InvBaseItem { id16 = 2, name = "Boots", slot = InvBaseItem.Slot.Boots });
            var equipment = Go(inventory, "Equipment", typeof(EquipItems));
            equipment.C<EquipItems>().itemIDs = new[] { 0, 1 };
            Go(inventory, "RandomButton", typeof(EquipRandomItem)).C<EquipRandomItem>().equipment = equipment.C<InvEquipment>();
            // Each item kind gets one equipment slot, named e.g. WeaponSlot, bound to that
            // equipment.
            foreach (var kind in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Boots })
            {
                var slot = Go(inventory, kind + "Slot", typeof(UIEquipmentSlot), typeof(BoxCollider)).C<UIEquipmentSlot>();
                slot.equipment = equipment.C<InvEquipment>();
                slot.slot = kind;
                slot.label = Label(slot.gameObject, "Label");
            }
            Go(gui.GameOverUI, "ServerReward", typeof(ServerRewardButton));
            var srb = C<ServerRewardButton>(gui.GameOverUI, "ServerReward");
            srb._RewardLabel = Label(srb.gameObject, "Reward");
            // The reward label starts hidden and the button disabled, so Program.Click refuses the
            // button until the game enables it.
            srb._RewardLabel.gameObject.SetActive(false);
            srb._RewardedLabel = Label(srb.gameObject, "Rewarded");
            srb._Button = Button(srb.gameObject, "Button", srb.gameObject).C<UIButton>();
            srb._Button.isEnabled = false;
        }
    }
}
