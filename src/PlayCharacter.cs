/*
 * Base behaviour for a player character that walks from block to block. Start restores the saved
 * level and hands control to the GameManager on the grandparent. Move and DeathMove send the
 * CMoveTo component across a gap, and endRun reparents the character onto the next block before
 * calling GM.Next. Stop and endStop pause a run while it is held and turn a short press into a
 * jump. Enemy contacts and the fall in death or damageDeath both ban input and chain into
 * GM.GameOver, while SuperModTrigger blocks enemy deaths. Subclasses override Skill, setGage and
 * the run callbacks to add a gage-driven special move.
 */
using UnityEngine;

public class PlayCharacter : MonoBehaviour
{

    public GameObject SkillEffect;
    public GameObject UI;

    /// <summary>
    /// Set from the collider's name on an enemy contact, and forced to "Water" by death.
    /// </summary>
    public string DeathData = string.Empty;

    protected GameManager GM;
    protected Animator ani;
    public bool StopState;
    public CMoveTo CharacterMove;

    /// <summary>
    /// Seconds spent in the stopped state; endStop compares it with 0.2 to tell a tap from a hold.
    /// </summary>
    protected float touchCount;

    /// <summary>
    /// Skill charge. Subclasses add to it in setGage and treat 0.99 or more as full, because
    /// repeated fractional steps such as 1/7 can land a hair below 1.
    /// </summary>
    public float Gage;
    public int Level;

    /// <summary>
    /// Local y recorded at Start, before any jump changes it.
    /// </summary>
    public float StartHight;

    /// <summary>
    /// While true, OnTriggerEnter2D ignores enemies. It is set during skills and on death, so one
    /// death cannot start a second one.
    /// </summary>
    public bool SuperModTrigger;

    private SoundPlayer SoundSource;

    protected virtual void Start()
    {
        SoundSource = GetComponent<SoundPlayer>();

        StartHight = transform.localPosition.y;


        // The save key is the object name with any "(Clone)" removed, plus "_Level", so a spawned
        // copy reads the prefab's level. A missing entry means level 0.
        string LevelData = Syverio_DataManager.Shard.Load_Data(gameObject.name.Replace("(Clone)",string.Empty) + "_Level");
        if (LevelData == null)
        {
            Level = 0;
        }
        else
        {
            Level = int.Parse(LevelData);
        }

        // The character is expected to sit under a block whose parent carries the GameManager.
        // endRun keeps that layout by reparenting onto the next block.
        GM = transform.parent.parent.GetComponent<GameManager>();
        // Object spawning is allowed at once, but player input only after the one-second delay to
        // InvokeStart.
        Invoke("InvokeStart", 1.0f);
        GM.ObjectPermit();

        UI = GM.UI;

        ani = GetComponent<Animator>();
        CharacterMove = GetComponent<CMoveTo>();
    }

    private void InvokeStart()
    {
        GM.inputPermit();
    }

    public void Update()
    {
        // touchCount only grows while stopped; Stop resets it to zero.
        if (StopState == true)
        {
            touchCount += Time.deltaTime;
        }
    }

    #region Sound

    private void Sound_Water()
    {
        SoundSource.SetAudio("Water_Down");
        SoundSource.Play();
    }

    protected void Sound_Jump()
    {
        SoundSource.SetAudio("Jump");
        SoundSource.Play();
    }

    private void Sound_Die()
    {
        SoundSource.SetAudio("Die");
        SoundSource.Play();
    }

    #endregion

    public virtual void Move()
    {
        // Re-reads the level on every move and saves "0" when no entry exists, so later reads find
        // one.
        string LevelData = Syverio_DataManager.Shard.Load_Data(gameObject.name.Replace("(Clone)", string.Empty) + "_Level");
        if (LevelData == null)
        {
            Syverio_DataManager.Shard.Save_Data(gameObject.name.Replace("(Clone)", string.Empty) + "_Level", "0");
            LevelData = "0";
        }
        Level = int.Parse(LevelData);

        // Ignored while a move is already running, so repeated input cannot stack moves.
        if (CharacterMove.trigger == false)
        {
            // The distance is the x gap between the two blocks' local positions. For example,
            // present at 2 and next at 5 gives a 3-unit run, and endRun fires on arrival.
            CharacterMove.setting(Vector2.right * (GM.NextBlock.transform.localPosition.x - GM.PresentBlock.transform.localPosition.x));
            CharacterMove.addAtion(endRun);
            GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().run();
            CharacterMove.run();
            ani.SetBool("Run_Trigger", true);
        }
    }

    public virtual void DeathMove()
    {
        if (CharacterMove.trigger == false)
        {
            // Enemy hits are ignored during the walk to the fall.
            SuperMod(true);

            TimeOverManager.GetInstance().StopTimer();
            this.UI.GetComponent<GUIManager>().PlayUIHide();

            // Walks the stick's collider height plus half the present block's collider width,
            // carrying the character to the end of the laid stick. death then runs on arrival.
            CharacterMove.setting(Vector2.right * (GM.PresentBlock.transform.FindChild(GM.StickObject.name + "(Clone)").GetComponent<BoxCollider2D>().size.y + GameManager.GetInstance().PresentBlock.GetComponent<BoxCollider2D>().size.x * 0.5f));
            CharacterMove.addAtion(death);
            CharacterMove.run();
            GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().run();
            ani.SetBool("Run_Trigger", true);
        }
    }

    public void SuperMod(bool setting)
    {
        this.SuperModTrigger = setting;
    }

    public virtual void Jump()
    {
        Sound_Jump();
        ani.SetBool("Jump_Trigger", true);
        CJump jump = GetComponent<CJump>();
        jump.setting(1f, 0.2f);
        // endJump clears the jump animation flag and resets the rotation.
        jump.addAtion(endJump);
        jump.run();
    }

    public virtual void Stop()
    {
        // A stop is accepted only mid-run, not mid-jump, and not twice. Clearing
        // CharacterMove.trigger here is undone by endStop, which sets it back to true.
        if ((GetComponent<CJump>().trigger == false) && (CharacterMove.trigger == true) && (StopState == false))
        {
            StopState = true;
            touchCount = 0f;
            GetComponent<Animator>().SetBool("Stop_Trigger", true);
            CharacterMove.trigger = false;
            GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().stop();
        }
    }

    public virtual void endStop()
    {
        if (StopState == true)
        {
            StopState = false;
            // A release within 0.2 seconds counts as a tap and also jumps.
            // GetComponent<PlayCharacter>() finds this component, so a subclass's Jump override
            // runs.
            if (touchCount < 0.2f)
            {
                GetComponent<Animator>().SetBool("Stop_Trigger", false);
                GetComponent<CMoveTo>().trigger = true;
                GetComponent<PlayCharacter>().Jump();
            }
            else
            {
                GetComponent<Animator>().SetBool("Stop_Trigger", false);
                GetComponent<CMoveTo>().trigger = true;
            }
            GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().run();
        }
    }

    public virtual void endRun()
    {

        GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().stop();
        CharacterMove.moveCount = 0f;
        ani.SetBool("Run_Trigger", false);
        // Reparenting before GM.Next lets the character travel with the new block and keeps the
        // block-under-GameManager shape that Start relies on.
        transform.parent = GM.NextBlock.transform;
        GM.Next();

    }

    protected virtual void endJump()
    {
        ani.SetBool("Jump_Trigger", false);
        // Clears any rotation left behind by the jump.
        transform.eulerAngles = Vector3.zero;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Enemy contacts count only outside super mode, but the water splash further down plays
        // either way.
        if (SuperModTrigger == false)
        {
            if (coll.tag == "enemy_fly")
            {
                // Flying enemies miss a character that is in the stopped state.
                if (StopState == false)
                {
                    // A flying enemy with a name not listed here leaves DeathData as it was.
                    if (coll.name == "arrow(Clone)")
                    {
                        DeathData = "Arrow";
                    }
                    else if (coll.name == "bee(Clone)")
                    {
                        DeathData = "Bee";
                    }
                    else if (coll.name == "snowball")
                    {
                        DeathData = "Snow";
                    }
                    else if (coll.name == "FireBall_Ani")
                    {
                        DeathData = "Fire";
                    }
                    Debug.Log("!!!!!!!!!!!! : " + coll.name);
                    GUIManager.GetInstance().PlayUIHide();
                    damageDeath();
				}
            }

            if (coll.tag == "enemy")
            {
                if (coll.name == "watercannon_sub_2")
                {
                    DeathData = "Water";
                }
                else if (coll.name == "firecannon_sub_2" || coll.name == "FireMonster_Ani" || coll.name == "Fire" || coll.name =="meteor")
                {
                    DeathData = "Fire";
                }
                else
                {
                    // Any other enemy-tagged collider counts as a fish.
                    DeathData = "Fish";
                }
                Debug.Log("!!!!!!!!!!!! : " + coll.name);
                GUIManager.GetInstance().PlayUIHide();
                damageDeath();
            }


              
        }

        if (coll.tag == "Water")
        {
            Sound_Water();
        }

    }

    public void death()
    {
        // This is the falling death reached from DeathMove. Input is banned and super mode set, so
        // no second death can start during the drop.
        Sound_Die();

        GM.inputBan();

        SuperMod(true);

        // Lowers local z by one before the drop.
        transform.localPosition += Vector3.back;
        GetComponent<CMoveTo>().trigger = false;
        GetComponent<CJump>().trigger = false;
        CMoveBy cmoveBy = GetComponent<CMoveBy>();
        // Drops the character by 5 units, with GM.GameOver queued on CMoveBy.
        cmoveBy.setting(Vector3.down * 5f, 0.6f);
        cmoveBy.addAtion(GM.GameOver);
        cmoveBy.run();

        GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().stop();
        // The label is always "Water" here, whatever a collision set earlier.
        this.DeathData = "Water";
        Debug.Log("!!!!!!!!!!!! : " + DeathData);
    }

    public void damageDeath()
    {

        // This is the hit death: the timer stops first, then CDeath plays the death animation and
        // GM.GameOver is queued after it.
        TimeOverManager.GetInstance().StopTimer();
        Sound_Die();

        GM.inputBan();

        SuperMod(true);

        transform.localPosition += Vector3.back;
        ani.SetBool("Death_Trigger", true);
        GetComponent<CMoveTo>().trigger = false;
        GetComponent<CJump>().trigger = false;
        CDeath cDeath = GetComponent<CDeath>();
        cDeath.setting(0.15f);
        cDeath.addAtion(GM.GameOver);
        cDeath.run();

        GM.presentBG.transform.FindChild("BackGround").GetComponent<BackGroundManager>().stop();
    }

    public virtual void setGage() 
	{

	}

    public virtual void Skill()
    {

        // Every skill use is counted; subclasses reach this through base.Skill.
        ComboManager.GetInstance().AddSkillCount();

	}
}
