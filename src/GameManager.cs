/*
 * Runs one round of the stick-bridge game. Start restores the saved character and stage and builds
 * the first block and character through StartSetting, and Play begins the round. Update turns
 * mouse input into stick growth in StickState and into character Stop/endStop in CharacterState.
 * When the stick's rotation ends it triggers redybreakCheck and then breakCheck, which judges the
 * landing; after a landing, Next shifts the block chain and MakeBlock slides in a new block. That
 * slide ends in setStandby, which returns to StickState and spawns coins and enemies.
 * PresentState, the block chain, Score and StageIndex are shared by all of these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using IxtaVan;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Update accepts stick input only in StickState and character input only in CharacterState;
    /// RedyState makes Update ignore all input.
    /// </summary>
    public enum GameState{
        StickState,CharacterState,RedyState
    }
    /// <summary>
    /// Cleared by inputBan and set by inputPermit; every input branch in Update also requires it.
    /// </summary>
    public bool inputTrigger = true;
    /// <summary>
    /// MakeCoin, MakeEnemy and MakeEnemy_Fly_Check spawn nothing while this is false.
    /// </summary>
    private bool ObjectTrigger = true;
    /// <summary>
    /// When false, MakeBlock calls bPointban on every block it creates.
    /// </summary>
    public bool bPointTrigger = true;
    /// <summary>
    /// Only the first Play call refreshes the score display here; it is cleared right after.
    /// </summary>
    private bool StartCheck = true;
    /// <summary>
    /// Width of the band at either edge of the next block's collider that counts as lucky in
    /// breakCheck. For example, a far edge 3.5 from the stick and a stick length of 3.48 gives 3.5
    /// - 0.03 = 3.47 &lt; 3.48, so the landing is lucky.
    /// </summary>
    private float LuckZone = 0.03f;
    public WaterColor _WaterColor;

    public GameObject[][] Stage_connect;
    public GameObject[] Stage_one_two_connect;
    public GameObject[] Stage_two_three_connect;
    public GameObject[] Stage_three_four_connect;
    public GameObject[] Stage_four_five_connect;

    /// <summary>
    /// Indexed by StageIndex, 0 to 4, and filled in Start. Each row needs at least three prefabs,
    /// because MakeBlock picks index 0 to 2 and StartSetting uses index 1.
    /// </summary>
    public GameObject[][] Stage_Blocks;
    public GameObject[] Stage_one_Blocks;
    public GameObject[] Stage_two_Blocks;
    public GameObject[] Stage_three_Blocks;
    public GameObject[] Stage_four_Blocks;
    public GameObject[] Stage_five_Blocks;

    public GameObject[] Stage_BG;
    public GameObject[] PalyCharacter;
    [HideInInspector]
    public GameObject presentBG;
    /// <summary>
    /// The Stage_Blocks row for the current stage; StageChange replaces it.
    /// </summary>
    private GameObject[] Blocks;

    public GameObject StickObject;
    public GameObject[] Sticks;
    public GameManager.GameState PresentState;
    public GameObject UI;
    public GameObject Blind;
    public GameObject Blind2;
    public GameObject Character;
    public PlayCharacter PC;
    /// <summary>
    /// Blocks move down this chain in Next: NextBlock becomes PresentBlock, then BackBlock, then
    /// EndBlock, then DestroyBlock, which is destroyed.
    /// </summary>
    public GameObject DestroyBlock;
    public GameObject EndBlock;
    public GameObject BackBlock;
    public GameObject PresentBlock;
    public GameObject NextBlock;
    /// <summary>
    /// Rows for stages 0 to 2 only; MakeEnemy picks index 0 to 2, so each row needs three fish
    /// prefabs.
    /// </summary>
    public GameObject[][] Fishs;
    public GameObject[] stage1_Fishs;
    public GameObject[] stage2_Fishs;
    public GameObject[] stage3_Fishs;
    public GameObject stage4_WaterCannon;
    public GameObject stage5_WaterCannon;
    public GameObject[] Enemy_Fly;
    public int _AgainCount;

    public GameObject Stage4_SnowMan;
    public GameObject Stage5_FireMonster;
    public GameObject Stage5_Meteor;
    public GameObject Coin_Bronze;
    public GameObject Coin_Silver;
    public GameObject Coin_Gold;
    public GameObject Friend_Sign;
    public Tutorial _Tutorial;
    /// <summary>
    /// Once Tutorial sets this, Update ignores all input. Nothing in this class clears it, and the
    /// tutorial ends by reloading the scene.
    /// </summary>
    private bool TutorialTrigger;
    /// <summary>
    /// Set when Play starts the tutorial on its own and cleared when TutorialButton starts it.
    /// Tutorial9 uses it to choose the retry or the start scene state.
    /// </summary>
    private bool StartTotorialTrigger;
    public Stick PresentStick;
    /// <summary>
    /// Armed by MakeEnemy_Fly_Check after the warning plays. The next successful landing reaches
    /// MakeEnemy_Fly, which uses it up.
    /// </summary>
    public bool _Enemy_Fly_Check = false;
    /// <summary>
    /// MakeBlock scans this list for the first entry whose score is above Score, so it relies on
    /// ascending order.
    /// </summary>
    public List<FBUser> FriendList;


    /// <summary>
    /// _MinDistance is the lower bound of the random gap in MakeBlock. _MaxDistance is taken off
    /// the upper bound and also serves as the friend sign's z offset.
    /// </summary>
    private const float _MinDistance = 0.3f;
    private const float _MaxDistance = 0.1f;

    /// <summary>
    /// Next raises this by 12 for each world unit between the two landed blocks.
    /// </summary>
    public float Score;
    private float saveGage;
    public GameObject _TutotialArrow;

    /// <summary>
    /// Holds the state that stopGame replaced, so that restartGame can put it back.
    /// </summary>
    private GameManager.GameState SaveState;

    public SkeletonAnimation _SkeletonAni;

    public int CharacterIndex;
    public int StageIndex;

    /// <summary>
    /// Filled in Start. StageChangeCheck compares Score with the entry for the current StageIndex;
    /// for example, stage 0 moves on once Score reaches 300.
    /// </summary>
    public int[] NextStageScore; 

    private static GameManager instance;

    //GameManager
    public static GameManager GetInstance()
    {
        //만약 전역변수 instance에 아무것도 안들어있다면
        if (!instance)
        {
            //유니티 엔진에서 가지고 있는 클래스 검색을 통해 현재 장면의 게임매니저 클래스를 찾아 전역변수 instance에 저장
            instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            //만약그럼에도 불구하고 전역변수 instance 아무것도 없다면
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    /// <summary>
    /// The jagged arrays must be built before StartSetting, because it reads Blocks from
    /// Stage_Blocks[StageIndex].
    /// </summary>
    void Start()
    {
        Syverio_AdsManager.GetInstance().BannerShow(false);
        Syverio_AdsManager.GetInstance().FaceBookBannerExit();

        FriendList = new List<FBUser>();
        NextStageScore = new int[5] { 300, 900, 1650, 2400, 100000000 };

        Stage_connect = new GameObject[][] { Stage_one_two_connect, Stage_two_three_connect, Stage_three_four_connect ,Stage_four_five_connect};
        Stage_Blocks = new GameObject[][] { Stage_one_Blocks, Stage_two_Blocks, Stage_three_Blocks, Stage_four_Blocks, Stage_five_Blocks };
        Fishs = new GameObject[][] { stage1_Fishs, stage2_Fishs, stage3_Fishs };

        // Time.timeScale persists across scene loads, and the tutorial lowers it to 0.4, so it is
        // reset to 1 here.
        Application.targetFrameRate = 60;
        Time.timeScale = 1;
        PresentState = GameState.RedyState;

        Syverio_DataManager.Shard.Save_Data("Jack", "True");

        // A missing "Character" key falls back to character 0. StartSetting reads the key again
        // and applies its own check.
        string characterIndex = Syverio_DataManager.Shard.Load_Data("Character");
        if (characterIndex == null)
        {
            CharacterIndex = 0;
            StickObject = Sticks[CharacterIndex];
        }
        else if (characterIndex != null)
        {
            CharacterIndex = int.Parse(characterIndex);
            StickObject = Sticks[CharacterIndex];
        }

        // StageIndex still holds its serialized value at this point, so the round opens on that
        // stage's background.
        presentBG = GameObject.Instantiate(Stage_BG[StageIndex]) as GameObject;

        Blocks = Stage_Blocks[StageIndex];
        StartSetting();
        setScore();

        GetComponent<SoundPlayer>().SetAudio("BGM_Stage_1");
        GetComponent<SoundPlayer>().Play();

        // A missing key or "0" is saved as "0+0". Only "0+0" shows the ready UI, and a retry hides
        // it; any other value calls OnPresent.
        string text = Syverio_DataManager.Shard.Load_Data("Present");
        if (text == null || text == "0")
        {
            Syverio_DataManager.Shard.Save_Data("Present", "0+0");
            text = "0+0";
        }
        if (text == "0+0")
        {
            if (SceneManager.SManager.getSceneState() != SceneManager.SceneState.retryScene)
            {
                GUIManager.GetInstance().RedyUI.SetActive(true);
            }
            else
            {
                GUIManager.GetInstance().RedyUI.SetActive(false);
            }
        }
        else
            UI.GetComponent<GUIManager>().OnPresent();
    }

    void Update()
    {
        if (!TutorialTrigger)
        {
            if (GameState.StickState == PresentState)
            {
                // Input is ignored while the CMoveBy trigger of either the present block or the
                // next block is set.
                if (!PresentBlock.GetComponent<CMoveBy>().trigger && !NextBlock.GetComponent<CMoveBy>().trigger)
                {
                    if (Input.GetMouseButtonDown(0) && inputTrigger)
                    {
                        MakeStick();
                        Character.GetComponent<Animator>().SetBool("Give_Trigger", true);
                    }

                    // A release stops the stick only if one was made and a Stick sits under
                    // PresentBlock. RedyState then blocks further clicks until setStandby.
                    if (Input.GetMouseButtonUp(0) && PresentStick != null && inputTrigger &&
                        PresentBlock.transform.GetComponentInChildren<Stick>() != null)
                    {
                        PresentStick.Stop();
                        PresentState = GameState.RedyState;
                        Character.GetComponent<Animator>().SetBool("Give_Trigger", false);
                    }
                }
            }
            else if (PresentState == GameState.CharacterState && NextBlock.GetComponent<GroundBlock>().breakCheck)
            {
                // Dropped so that a release in a later StickState cannot stop the previous stick.
                PresentStick = null;
                if (Input.GetKey(KeyCode.Mouse0) && inputTrigger)
                {
                    PC.Stop();
                }

                if (Input.GetMouseButtonUp(0) && inputTrigger)
                {
                    PC.endStop();
                }
            }


        }
    }
    public void StartSetting()
    {
        string characterIndex = Syverio_DataManager.Shard.Load_Data("Character");
        // Character "1" needs the "Flora" key. Without that key the selection is saved back as
        // character 0 and the character sprite is reset.
        if (characterIndex == "1" && Syverio_DataManager.Shard.Load_Data("Flora") == null)
        {
            characterIndex = "0";
            Syverio_DataManager.Shard.Save_Data("Character", "0");
            GUIManager.GetInstance().CSprite.reSet();
        }

        if (characterIndex == null)
        {
            CharacterIndex = 0;
            StickObject = Sticks[CharacterIndex];
        }
        else if (characterIndex != null)
        {
            CharacterIndex = int.Parse(characterIndex);
            StickObject = Sticks[CharacterIndex];
        }


        // The position is zeroed while the start block and the blind are placed, then set to (0,
        // -3.6) at the end.
        transform.localPosition = Vector2.zero;
        if (PresentBlock != null)
            Destroy(PresentBlock);

        // Each round starts on the stage's middle block prefab with its first child hidden.
        PresentBlock = GameObject.Instantiate(Blocks[1]) as GameObject;
        PresentBlock.transform.parent = transform;
        PresentBlock.transform.GetChild(0).gameObject.SetActive(false);

        Character = GameObject.Instantiate(PalyCharacter[CharacterIndex]) as GameObject;
        // The character is parented to the block so that it moves with the block.
        Character.transform.parent = PresentBlock.transform;

        PC = Character.GetComponent<PlayCharacter>();
        PC.Gage = saveGage;

        // Except when coming from the next scene, a copy of Blind2 slides 15 units left over 0.4
        // s. It then runs playCall on a retry or when Score is nonzero, and homeCall otherwise.
        if (SceneManager.SManager.getSceneState() != SceneManager.SceneState.nextScene)
        {
            GameObject blind2 = GameObject.Instantiate(Blind2,
                                   new Vector3(0, 0, Blind2.transform.localPosition.z), Blind2.transform.localRotation) as GameObject;

            CMoveBy moveBy1 = blind2.GetComponent<CMoveBy>();
            moveBy1.setting(Vector3.left * 15.0f, 0.4f);

            if (SceneManager.SManager.getSceneState() == SceneManager.SceneState.retryScene || Score != 0)
                moveBy1.addAtion(new CAtion.ation(playCall));
            else
                moveBy1.addAtion(new CAtion.ation(homeCall));

            moveBy1.run();
        }
        transform.localPosition = new Vector2(0, -3.6f);

    }
    /// <summary>
    /// Both callbacks find the blind by its clone name, so the Blind2 prefab must be named
    /// "Blind_2".
    /// </summary>
    private void homeCall()
    {
        Destroy(GameObject.Find("Blind_2(Clone)"));
    }
    private void playCall()
    {
        Destroy(GameObject.Find("Blind_2(Clone)"));
        UI.GetComponent<GUIManager>().pushPlay();
    }

    public void Play()
    {
        Syverio_AdsManager.GetInstance().BannerCreate();

        GroundBlock next = PresentBlock.GetComponent<GroundBlock>();
        // Slides the start block 2.5 units left before the first stick.
        next.BlockMove(Vector2.right * -2.5f, 0.2f);
        if (StartCheck)
        {
            StartCheck = false;
            setScore();
        }
        PresentState = GameState.StickState;

        // A missing "Tutorial" key sends the first round into the tutorial. Otherwise the first
        // real block is made and the timer starts at its maximum.
        if (Syverio_DataManager.Shard.Load_Data("Tutorial") == null)
        {
            StartTotorial();
        }
        else
        {
            MakeBlock();
            TimeOverManager.GetInstance()._MaxTime = TimeOverManager.GetInstance().GetMaxTime();
            TimeOverManager.GetInstance().StartTimer();
        }

        // Quest, combo and _AgainCount are reset only when the round starts on stage 0.
        if (StageIndex == 0)
        {
            _AgainCount = 0;
            QuestManager.GetInstance().SetQuest(3, 1);
            ComboManager.GetInstance().ResetCount();
        }
    }

    private void StartTotorial()
    {
        StartTotorialTrigger = true;
        // Saving the key here means the tutorial starts on its own only once.
        Syverio_DataManager.Shard.Save_Data("Tutorial", true.ToString());
        Tutorial ();
    }
    /// <summary>
    /// Starts the tutorial by hand. It sets up the ready-to-play UI and a bronze coin at local
    /// (1.3, 3.6) on the start block, then does what Play does before the tutorial; the inner
    /// braces only open a scope.
    /// </summary>
    public void TutorialButton()
    {
        StartTotorialTrigger = false;
        GUIManager.GetInstance().ButtonSoundPlay();
        GUIManager.GetInstance().RedyUI.SetActive(false);
        GUIManager.GetInstance().PlayUI.SetActive(true);
        Syverio_AdsManager.GetInstance().BannerCreate();

        GameObject bronzeCoin = Instantiate(Coin_Bronze) as GameObject;
        bronzeCoin.transform.parent = PresentBlock.transform;
        bronzeCoin.transform.localPosition = new Vector3(1.3f, 3.6f, bronzeCoin.transform.localPosition.z);
        {
            GroundBlock next = PresentBlock.GetComponent<GroundBlock>();
            next.BlockMove(Vector2.right * -2.5f, 0.2f);
            setScore();
            PresentState = GameState.StickState;
            Tutorial();
        }
    }

    /// <summary>
    /// Slows time to 0.4 and hides the stop button. It spawns a block from Blocks[0] at local (3.5,
    /// -0.73) with bPointban applied and slides it 1.5 left, showing the arrow when the slide ends.
    /// Later steps are chained with Invoke, which runs on scaled time, so a 1.5 s delay lasts 3.75
    /// real seconds at 0.4.
    /// </summary>
    private void Tutorial()
    {
        TutorialTrigger = true;
        Time.timeScale = 0.4f;
        UI.GetComponent<GUIManager>().PlayUI.transform.FindChild("StopButton").gameObject.SetActive(false);
        NextBlock = GameObject.Instantiate(Blocks[0],
                        Vector2.zero, transform.localRotation) as GameObject;
        GroundBlock next = NextBlock.GetComponent<GroundBlock>();
        next.bPointban();
        next.transform.parent = transform;
        next.transform.localPosition = new Vector2(3.5f, -0.73f);

        CMoveBy moveby = next.GetComponent<CMoveBy>();
        moveby.setting(new Vector2(-1.5f, 0), 0.2f);
        moveby.clear();
        moveby.addAtion(new CAtion.ation(() => { _TutotialArrow.SetActive(true); }));
        moveby.run();

        _Tutorial.gameObject.SetActive(true);
        Invoke("Tutorial1_1", 0.1f);
    }

    private void Tutorial1_1()
    {
        _Tutorial.SetText(4);
        Invoke("Tutorial1_2", 1.5f);
    }

    private void Tutorial1_2()
    {
        _Tutorial.SetText(5);
        Invoke("Tutorial2", 1.5f);
    }

    /// <summary>
    /// Spawns a flyer in tutorial mode and makes a stick that grows on its own up to the distance
    /// to the next block's centre. Tutorial3 is hooked as IEnd on whichever of the two increase
    /// components the "Stick3D" child carries.
    /// </summary>
    private void Tutorial2()
    {
        _TutotialArrow.SetActive(false);
        _Tutorial.SetText(1);
        GameObject fly = Instantiate(Enemy_Fly[1]) as GameObject;
        fly.transform.parent = PresentBlock.transform;
        fly.transform.position = Enemy_Fly[1].transform.position;
        fly.GetComponent<enemy_fly>().fly_setting(PC);
        fly.GetComponent<enemy_fly>().TutorialMod = true;

        _Tutorial.LongPress();
        MakeStick();

        Transform stick = PresentStick.transform.FindChild("Stick3D");
        StickIncrease si = stick.GetComponent<StickIncrease>();
        if (si == null)
        {
            StickBackIncrease sbi = stick.GetComponent<StickBackIncrease>();
            sbi.IEnd = Tutorial3;
        }
        else
        {
            si.IEnd = Tutorial3;
        }

        PresentStick.setAutoIncrease(NextBlock.transform.position.x - PresentStick.transform.position.x);
    }

    /// <summary>
    /// These steps play scripted presses: a short one, PC.Stop for 0.1 s, then a long one, PC.Stop
    /// for 1.3 s, each ended by endStop.
    /// </summary>
    private void Tutorial3()
    {
        _Tutorial.SetText(3);
        _Tutorial.LongPressCancel();
        Invoke("Tutorial4", 0.8f);
    }
    private void Tutorial4()
    {
        _Tutorial.ShortPress();
        PC.Stop();
        Invoke("Tutorial5", 0.1f);
    }
    private void Tutorial5()
    {
        PC.endStop();
        Invoke("Tutorial6", 0.5f);
    }
    private void Tutorial6()
    {
        _Tutorial.SetText(2);
        _Tutorial.LongPress();
        PC.Stop();
        Invoke("Tutorial7", 1.3f);
    }
    private void Tutorial7()
    {
        _Tutorial.LongPressCancel();
        PC.endStop();
        Invoke("Tutorial8", 0.6f);
    }
    /// <summary>
    /// Restores normal time before the blind slides in; Tutorial9 then reloads the scene.
    /// </summary>
    private void Tutorial8()
    {
        Time.timeScale = 1;
        GameObject blind2 = GameObject.Instantiate(GUIManager.GetInstance().Blind2Object) as GameObject;
        CMoveBy moveBy1 = blind2.GetComponent<CMoveBy>();
        moveBy1.setting(Vector3.left * 15.0f, 0.4f);
        moveBy1.addAtion(new CAtion.ation(Tutorial9));
        moveBy1.run();
    }
    private void Tutorial9()
    {
        if (StartTotorialTrigger)
            SceneManager.SManager.setRetryState();
        else
            SceneManager.SManager.setStartState();

        // The fully qualified name is needed because this project's own SceneManager hides
        // Unity's.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
    }


    public void GameOver()
    {
        Debug.Log("GameOver!!!!!!!!!!");

        // Banner handling is skipped when the store check flag is set.
        if (!OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            Syverio_AdsManager.GetInstance().BannerShow(false);
            Syverio_AdsManager.GetInstance().FaceBookBannerCreate();
        }
        
        
        PresentState = GameState.RedyState;
        UI.SendMessage("gameOver");
    }

    /// <summary>
    /// The stick lands when the tip, at stick length size.y from its pivot, falls between the near
    /// and far edges of the next block's collider. For example, with the block at x = 3, width 1
    /// and offset 0, and the stick at x = 0, the edges are 2.5 and 3.5, so a length of 3.0 lands. A
    /// block whose breakCheck is false, or a miss, calls DeathMove.
    /// </summary>
    private void breakCheck()
    {
        if (NextBlock.GetComponent<GroundBlock>().breakCheck)
        {
            BoxCollider2D block = NextBlock.GetComponent<BoxCollider2D>();
            BoxCollider2D stick = PresentStick.GetComponent<BoxCollider2D>();

            float nextBlockPos = NextBlock.transform.position.x;

            if ((nextBlockPos + block.offset.x + (block.size.x * 0.5f)) - PresentStick.transform.position.x >= stick.size.y &&
                (nextBlockPos + block.offset.x - (block.size.x * 0.5f)) - PresentStick.transform.position.x <= stick.size.y)
            {
                // The stage check is delayed 0.1 s. MakeEnemy_Fly spawns a flyer only if one was
                // armed while the block slid in.
                Invoke("StageChangeCheck", 0.1f);
                PC.Move();
                MakeEnemy_Fly();

                float maxZone = (NextBlock.transform.position.x + block.offset.x + (block.size.x  * 0.5f)) - PresentStick.transform.position.x;
                float minZone = (NextBlock.transform.position.x + block.offset.x - (block.size.x * 0.5f)) - PresentStick.transform.position.x;

                if (maxZone >= stick.size.y && maxZone - LuckZone < stick.size.y)
                {
                    LuckyManager.GetInstance().LuckyOn();
                }
                else if (minZone <= stick.size.y && minZone + LuckZone > stick.size.y)
                {
                    LuckyManager.GetInstance().LuckyOn();
                }

                BlockPoint point = NextBlock.transform.FindChild("BlockPoint").GetComponent<BlockPoint>();
                // The bonus point's half width is its texture width divided by 200, scaled by its
                // x scale; a 100-wide texture at scale 1 gives 0.5 either side of the block
                // centre.
                float offset = ((point.GetComponent<SpriteRenderer>().sprite.texture.width / 200.0f) * point.transform.localScale.x);

                if ((NextBlock.transform.position.x + offset) - PresentStick.transform.position.x >= PresentStick.GetComponent<BoxCollider2D>().size.y &&
                    (NextBlock.transform.position.x - offset) - PresentStick.transform.position.x <= PresentStick.GetComponent<BoxCollider2D>().size.y)
                {
                    // A hit counts only while the point is still active. It adds a combo, sends
                    // setGage to the object tagged "Player", fades the point and takes the normal
                    // amount off the timer. A tip outside the point resets the combo.
                    if (point.gameObject.activeSelf)
                    {
                        ComboManager.GetInstance().AddCount();
                        GameObject.FindWithTag("Player").SendMessage("setGage");
                        point.fadeOut();
                        TimeOverManager.GetInstance().SubTimer(TimeOverManager.GetInstance().GetNormalSub());
                    }
                }
                else
                    ComboManager.GetInstance().ResetCombo();


                    // This assignment and the perfect timer cut run for every landing, whether or
                    // not the point was hit.
                    PresentState = GameState.CharacterState;
                TimeOverManager.GetInstance().SubTimer(TimeOverManager.GetInstance().GetPerfectSub());

            }
            else
            {
                PC.DeathMove();
            }
        }
        else
            PC.DeathMove();
    }

    private void redybreakCheck()
    {
        // MakeStick hooks this to the end of the stick's rotation; breakCheck runs 0.1 s later.
        Invoke("breakCheck", 0.1f);
    }

    private void BreakSuccess()
    {
        PC.Move();
        PresentState = GameState.CharacterState;
    }

    private void BreakFail()
    {
        PC.DeathMove();
    }



    public void Next()
    {
        // For example, blocks 2.5 units apart add 30 points.
        Score += (NextBlock.transform.position.x - PresentBlock.transform.position.x) * 12.0f;

        int length = PresentBlock.transform.childCount;
        for (int i = 0; i < length; i++)
        {
            Transform _child = PresentBlock.transform.GetChild(i);
            // Hazards on the block being left are hidden so they don't stay active behind the
            // character.
            if (_child.tag == "enemy" || _child.tag == "WaterCannon" || _child.tag == "FireMonster" || _child.tag == "Meteor")
                _child.gameObject.SetActive(false);
        }
        DestroyBlock = EndBlock;
        EndBlock = BackBlock;
        BackBlock = PresentBlock;
        PresentBlock = NextBlock;

        // All three kept blocks move by the same amount so that the new PresentBlock ends at local
        // x -2.5; a present block at 1.0 moves -3.5.
        if (EndBlock != null)
            EndBlock.GetComponent<GroundBlock>().BlockMove(Vector2.right * (-2.5f - PresentBlock.transform.localPosition.x), 0.2f);
        BackBlock.GetComponent<GroundBlock>().BlockMove(Vector2.right * (-2.5f - PresentBlock.transform.localPosition.x), 0.2f);
        PresentBlock.GetComponent<GroundBlock>().BlockMove(Vector2.right * (-2.5f - PresentBlock.transform.localPosition.x), 0.2f);

        // MakeBlock sizes its gap from the new PresentBlock, so it runs after the chain shifts.
        // The oldest block is destroyed only after that.
        MakeBlock();

        if (DestroyBlock != null)
            Destroy(DestroyBlock);
    }

    private void MakeCoin()
    {
        int coinIndex;
        // With buff 0 active a coin spawns one time in two; otherwise one time in three. The gap
        // between blocks must also exceed 2.0.
        if (FairyManager.GetInstance()._Buffs[0].isActive())
        {
            coinIndex = Random.Range(0, 2);
        }
        else
        {
            coinIndex = Random.Range(0, 3);
        }
        if (ObjectTrigger && coinIndex == 0)
        {
            if (NextBlock.transform.localPosition.x - PresentBlock.transform.localPosition.x > 2.0f)
            {

                GameObject coin;
                if (StageIndex == 0 || StageIndex == 1)
                    coin = Instantiate(Coin_Bronze) as GameObject;
                else if (StageIndex == 2 || StageIndex == 3)
                    coin = Instantiate(Coin_Silver) as GameObject;
                else
                    coin = Instantiate(Coin_Gold) as GameObject;
                coin.transform.parent = PresentBlock.transform;
                // The coin is placed on PresentBlock at height 3.6, at least 1.5 from either block
                // along the gap.
                coin.transform.localPosition = new Vector3(Random.Range(1.5f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 1.5f), 3.6f, coin.transform.localPosition.z);
            }
        }

    }

    private void MakeEnemy()
    {
        // Buff 2 stops ground enemies. Otherwise one spawns 6 times in 10 when the gap exceeds
        // 2.7: a water cannon on stage index 3, a stage-5 cannon on index 4, and fish on indexes 0
        // to 2.
        if (!FairyManager.GetInstance()._Buffs[2].isActive())
        {

            int enemyIndex = Random.Range(0, 10);
            if (ObjectTrigger && enemyIndex < 6)
            {
                if (NextBlock.transform.localPosition.x - PresentBlock.transform.localPosition.x > 2.7f)
                {

                    if (StageIndex == 3)//4 스테이지 water
                    {
                        GameObject waterCannon = Instantiate(stage4_WaterCannon) as GameObject;
                        waterCannon.transform.parent = PresentBlock.transform;
                        waterCannon.transform.localPosition = new Vector2(Random.Range(1.5f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 1.5f), 1.0f);
                    }
                    else if (StageIndex == 4)// 5 스테이지 fire 
                    {
                        // On index 4, gaps up to 3.5 always get a cannon, and wider gaps get one
                        // half the time.
                        if (NextBlock.transform.position.x - PresentBlock.transform.position.x <= 3.5f)
                        {
                            GameObject waterCannon = Instantiate(stage5_WaterCannon) as GameObject;
                            waterCannon.transform.parent = PresentBlock.transform;
                            waterCannon.transform.localPosition = new Vector2(Random.Range(1.5f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 1.5f), 1.0f);
                        }
                        else
                        {
                            if (Random.Range(0, 2) == 0)
                            {
                                GameObject waterCannon = Instantiate(stage5_WaterCannon) as GameObject;
                                waterCannon.transform.parent = PresentBlock.transform;
                                waterCannon.transform.localPosition = new Vector2(Random.Range(1.5f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 1.5f), 1.0f);
                            }

                        }
                    }
                    //물고기
                    else // 1 2 3 스테이지
                    {
                        GameObject fish = Instantiate(Fishs[StageIndex][Random.Range(0, 3)]) as GameObject;
                        fish.transform.parent = PresentBlock.transform;
                        fish.transform.localPosition = new Vector2(Random.Range(1.5f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 1.5f), -0.8f);
                    }
                }
            }
        }

    }


    private void MakeEnemy_Fly_Check()
    {
        // A flyer is armed 4 times in 10. This needs stage index above 0, buff 2 off, Score of at
        // least 100 and a gap above 3.5. setStandby calls this 0.2 s after MakeEnemy (0.1 s), so
        // on index 4 any cannon just spawned is already found and no flyer is armed.
        if (!FairyManager.GetInstance()._Buffs[2].isActive() && StageIndex != 0)
        {
            int enemyIndex = Random.Range(0, 10); ;
            if (ObjectTrigger && enemyIndex < 4 && Score >= 100)
            {
                if (NextBlock.transform.position.x - PresentBlock.transform.position.x > 3.5f)
                {
                    if (StageIndex == 4)
                    {
                        if (GameObject.FindWithTag("WaterCannon") != null)
                        {
                            return;
                        }
                    }
                    Warning();
                    _Enemy_Fly_Check = true;
                }

            }

        }
    }
    public void MakeEnemy_Fly()
    {
        if (_Enemy_Fly_Check)
        {
            _Enemy_Fly_Check = false;
            // Index 3 spawns a snowman. Index 4 picks a fire monster or a meteor with equal odds,
            // and places the meteor at x from 2.0 to the gap minus 0.5, height 2.16, z -3.
            if (StageIndex == 3)
            {
                GameObject enemy = Instantiate(Stage4_SnowMan) as GameObject;
                enemy.GetComponentInChildren<enemy_fly>().fly_setting(PC);
                enemy.transform.parent = PresentBlock.transform;
                return;
            }
            else if (StageIndex == 4)
            {
                if (Random.Range(0, 2) == 0)
                {
                    GameObject enemy = Instantiate(Stage5_FireMonster) as GameObject;
                    enemy.GetComponentInChildren<enemy_fly>().fly_setting(PC);
                    enemy.transform.parent = PresentBlock.transform;

                }
                else
                {

                    GameObject enemy = Instantiate(Stage5_Meteor) as GameObject;
                    enemy.GetComponentInChildren<enemy_fly>().fly_setting(PC);
                    enemy.transform.parent = PresentBlock.transform;
                    enemy.transform.localPosition = new Vector3(Random.Range(2.0f, NextBlock.transform.position.x - PresentBlock.transform.position.x - 0.5f), 2.16f, -3.0f);

                }
                return;
            }

            int randomAni;
            // Other stages choose the flyer prefab: 0 while Score is 50 or less, 1 on stage index
            // 1, and a random 0 or 1 otherwise. The copy keeps the prefab's world position.
            if (Score <= 50)
            {
                randomAni = 0;
            }
            else if (StageIndex == 1)
            {
                randomAni = 1;
            }
            else
            {
                randomAni = Random.Range(0, 2);
            }

            GameObject enemy1 = Instantiate(Enemy_Fly[randomAni]) as GameObject;
            enemy1.transform.parent = PresentBlock.transform;
            enemy1.transform.position = Enemy_Fly[randomAni].transform.position;
            enemy1.GetComponent<enemy_fly>().fly_setting(PC);

        }

    }

    public void MakeStick()
    {
        // The stick's local spot is the block texture's size divided by 200; a 500 by 400 texture
        // gives (2.5, 2.0).
        float x = (PresentBlock.GetComponent<SpriteRenderer>().sprite.texture.width / 200.0f);
        float y = (PresentBlock.GetComponent<SpriteRenderer>().sprite.texture.height / 200.0f);

        PresentStick = GameObject.Instantiate(StickObject).GetComponent<Stick>();
        PresentStick.transform.parent = PresentBlock.transform;
        PresentStick.transform.localPosition = new Vector3(x, y, StickObject.transform.position.z);


        PresentStick.GetComponent<CRotationBy>().addAtion(new CAtion.ation(redybreakCheck));
    }

    public void MakeBlock()
    {
        int nextblock;

        // Block 0's chance is 55 minus round(Score)*0.03, capped at 36, and block 2's chance is
        // round(Score)*0.04, capped at 48. At Score 500 the odds are 40% block 0, 20% block 2 and
        // 40% block 1. From 1200 on they stay at 19%, 48% and 33%.
        int randomBlock = Random.Range(0, 100);
        if (randomBlock < 55 - Mathf.Clamp((Mathf.Round(Score) * 0.03f), 0, 36))
        {
            nextblock = 0;
        }
        else if (randomBlock >= 100 - Mathf.Clamp((Mathf.Round(Score) * 0.04f), 0, 48))
        {
            nextblock = 2;
        }
        else
        {
            nextblock = 1;
        }
        NextBlock = GameObject.Instantiate(Blocks[nextblock],
                        Vector2.zero, transform.localRotation) as GameObject;
        GroundBlock next = NextBlock.GetComponent<GroundBlock>();
        next.transform.parent = transform;
        next.transform.localPosition = new Vector2(3.5f, Blocks[nextblock].transform.localPosition.y);

        CMoveBy next_move = next.GetComponent<CMoveBy>();

        // Slide length is -6 plus half of each collider width plus a random value from 0.3 to
        // maxDistance. For example, widths of 1 and 1 give maxDistance 3.71, a slide from -4.7 to
        // -1.29, and a final local x from -1.2 to 2.21. Stage 0 lowers the upper bound by 1.1.
        float maxDistance = 5.31f - ((PresentBlock.GetComponent<BoxCollider2D>().size.x * 0.5f) + (NextBlock.GetComponent<BoxCollider2D>().size.x * 1.0f)) - _MaxDistance;
        float randomNum = -6 + (PresentBlock.GetComponent<BoxCollider2D>().size.x * 0.5f) + (NextBlock.GetComponent<BoxCollider2D>().size.x * 0.5f) +
            Random.Range(_MinDistance, StageIndex == 0 ? maxDistance - 1.1f : maxDistance);
        next_move.setting(new Vector2(randomNum, 0), 0.2f);

        if (FriendList != null && FriendList.Count != 0)
        {
            // Finds the first friend scoring above Score; i becomes -1 when nobody does.
            int i = 0;
            for (; i < FriendList.Count; i++)
            {
                if (float.Parse(FriendList[i].Score) > Score)
                    break;
                else if (FriendList.Count - 1 <= i)
                {
                    if (float.Parse(FriendList[i].Score) <= Score)
                    {
                        i = -1;
                        break;
                    }
                }
            }
            // (3.5 + randomNum + 2.5) * 12 is the score the landing on this block would add if the
            // present block sits at -2.5, matching Next. A friend reachable by that landing gets a
            // sign on the block and "FriendOff"; otherwise "FriendOn" is sent. An empty list sends
            // neither.
            if (i != -1 && float.Parse(FriendList[i].Score) <= (3.5f + randomNum + 2.5f) * 12 + Score)
            {
                UI.SendMessage("FriendOff");
                // The photo is set on the template before cloning so the clone carries it.
                Friend_Sign.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = FriendList[i].Photo;

                GameObject anotherFriend = Instantiate(Friend_Sign) as GameObject;
                anotherFriend.transform.parent = NextBlock.transform;
                anotherFriend.transform.localPosition = Vector3.up * 2.49f + Vector3.forward * _MaxDistance;
            }
            else
                UI.SendMessage("FriendOn");
        }

        if (!bPointTrigger)
            next.bPointban();

        // setStandby runs when the slide ends.
        next_move.addAtion(new CAtion.ation(setStandby));

        next_move.run();

    }

    private void setStandby()
    {

        // The state check limits spawning and the fairy start to the first call after each
        // landing.
        if (PresentState != GameState.StickState)
        {
            PresentState = GameState.StickState;
            _Enemy_Fly_Check = false;
            Invoke("MakeEnemy_Fly_Check", 0.2f);

            Invoke("MakeEnemy", 0.1f);
            MakeCoin();
            setScore();

            FairyManager.GetInstance().StartFairy();
        }
    }

    private void setScore()
    {
        GUIManager playUI = UI.GetComponent<GUIManager>();
        playUI.setScore(Score);
    }

    public void stopGame()
    {
        SaveState = PresentState;
        PresentState = GameState.RedyState;
    }
    public void restartGame()
    {
        PresentState = SaveState;
    }
    public void inputBan()
    {
        inputTrigger = false;
    }
    public void inputPermit()
    {
        inputTrigger = true;
    }
    public void ObjectBan()
    {
        ObjectTrigger = false;
    }
    public void ObjectPermit()
    {
        ObjectTrigger = true;
    }

    public void SetFBFriendList(List<FBUser> list)
    {
        FriendList.Clear();
        // The list is copied in reverse order: A, B, C becomes C, B, A.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            FriendList.Add(list[i]);
        }
    }

    private void StageChangeCheck()
    {
        if (Score >= NextStageScore[StageIndex])
        {
            StageChange();
        }
    }

    public void StageChange(int addCount = 1)
    {
        // Leaving stage index 2 turns off two background animators before the swap.
        if (StageIndex == 2)
        {
            presentBG.transform.Find("BackGround").FindChild("BG6_P").GetComponent<Animator>().SetTrigger("Off_Trigger");
            presentBG.transform.Find("BackGround").FindChild("BG6_C").GetComponent<Animator>().SetTrigger("Off_Trigger");
        }
        // addCount allows jumping more than one stage; the new index must stay within Stage_Blocks
        // and Stage_BG.
        StageIndex += addCount;
        Blocks = Stage_Blocks[StageIndex];

        GameObject blind = GameObject.Instantiate(Blind,
                                   Vector3.forward * 0.5f, Blind.transform.localRotation) as GameObject;

        blind.layer = LayerMask.NameToLayer("Default");
        // The background is replaced inside the blind's action, and the new one starts running
        // only if the old one was running.
        blind.GetComponent<Blind>().setAtion(() =>
        {
            bool trigger = presentBG.transform.Find("BackGround").GetComponent<BackGroundManager>()._isRun;

            Destroy(presentBG);
            presentBG = GameObject.Instantiate(Stage_BG[StageIndex]) as GameObject;

            if (trigger)
            {
                presentBG.transform.Find("BackGround").GetComponent<BackGroundManager>().run();
            }

        });

        _WaterColor.SetColor(StageIndex);
        
        // Tracks are numbered from 1, so index 2 plays "BGM_Stage_3".
        GetComponent<SoundPlayer>().SetAudio("BGM_Stage_"+(StageIndex+1).ToString());
        GetComponent<SoundPlayer>().Play();
        TimeOverManager.GetInstance()._MaxTime = TimeOverManager.GetInstance().GetMaxTime();
        TimeOverManager.GetInstance().ResetTimer();
    }

    public void Warning()
    {
        // Restarts the warning animation and plays its sound; MakeEnemy_Fly_Check calls this when
        // it arms a flyer.
        _SkeletonAni.AnimationName = "warning_ani";
        _SkeletonAni.Reset();
        _SkeletonAni.GetComponent<SoundPlayer>().Play();
    }

}
