/*
 * Robot character whose full gage buys an automatic crossing. When endRun finds the gage full, it
 * bans objects, hides the fairy and invokes Skill half a second later. With AutoModeCount at 1,
 * Skill throws the left arm and, 0.2 seconds later, the right arm at the next block's BlockPoint.
 * It then pulls the robot across at speed 6 and retracts both arms before calling endRun again.
 * That second endRun sees the count at 0, so the next Skill empties the gage, restores the stick
 * state and permits input and objects.
 */
using UnityEngine;

public class Robo : PlayCharacter
{
    public RoboArmMove _Arm_R;
    public RoboArmMove _Arm_L;

    public GameObject _FireEffect;

    bool AutoMode = false;
    /// <summary>
    /// Crossings left in the current skill. getAoutoCount sets it to 1, so one full gage gives one
    /// crossing.
    /// </summary>
    int AutoModeCount = 0;

    protected override void Start()
    {
        base.Start();
        AutoModeCount = getAoutoCount();

        // A gage that is full at spawn is not carried in.
        if (Gage >= 0.99f)
        {
            Gage = 0;
            UI.GetComponent<GUIManager>().setGage(0);
        }
    }
    public override void endRun()
    {
        if (Gage >= 0.99f)
        {

            // Before the crossing the count is 1, so points stay off and input stays banned. On
            // the robot's return to endRun it is 0, so both are re-enabled.
            if (AutoModeCount == 0)
            {
                GM.bPointTrigger = true;
            }
            else
            {
                GM.bPointTrigger = false;
            }

            if (AutoModeCount > 0)
            {
                GM.inputBan();
            }
            else
            {
                GM.inputPermit();
            }

            GM.ObjectBan();
            FairyManager.GetInstance().FairyActive(false);
			Invoke ("Skill", 0.5f);
        }
        // base.endRun runs at once, so the delayed Skill follows the reparenting and GM.Next.
        base.endRun();
    }

    public override void Jump()
    {
        Sound_Jump();
        // Shows the fire effect instead of setting the jump animation flag.
        _FireEffect.SetActive(true);
        CJump jump = GetComponent<CJump>();
        jump.setting(1f, 0.2f);
        jump.addAtion(endJump);
        jump.run();
    }

    protected override void endJump()
    {
        // Only the effect is hidden; rotation is not reset as in the base.
        _FireEffect.SetActive(false);
    }


    public override void Skill()
    {
        if (AutoModeCount == 0)
        {
            AutoMode = false;
            SuperMod(false);
            AutoModeCount = getAoutoCount();

            Gage = 0;
            UI.GetComponent<GUIManager>().setGage(Gage);

            GM.PresentState = GameManager.GameState.StickState;
            GM.inputPermit();
            GM.ObjectPermit();
            FairyManager.GetInstance().FairyActive(true);
        }
        else
        {
			// The effect spawns only on the first crossing of a skill.
			if(AutoModeCount == getAoutoCount())
			{
				((GameObject)Instantiate(this.SkillEffect)).GetComponent<Skill_E>().On("robot");
			}
            // Decremented before the arms move, so the endRun after the crossing sees 0.
            AutoModeCount--;
            SuperMod(true);
            ani.SetBool("Skill_Trigger", true);

            // Takes both the normal and the perfect amount off the timer.
            TimeOverManager.GetInstance().SubTimer(TimeOverManager.GetInstance().GetNormalSub());
            TimeOverManager.GetInstance().SubTimer(TimeOverManager.GetInstance().GetPerfectSub());
            
            _Arm_L.Run(GM.NextBlock.transform.FindChild("BlockPoint").transform.position, null);
            Invoke("Arm_R_Run", 0.2f);
        }
    }

    private void Arm_R_Run()
    {
        _Arm_R.Run(GM.NextBlock.transform.FindChild("BlockPoint").transform.position, () =>
        {
            _FireEffect.SetActive(true);
            // The run speed is saved and raised to 6 for the pull, then restored once the right
            // arm is back.
            float speed = CharacterMove.speed;
            CharacterMove.speed = 6f;
            CharacterMove.setting(Vector2.right * (GM.NextBlock.transform.localPosition.x - GM.PresentBlock.transform.localPosition.x));
            CharacterMove.addAtion(() =>
            {
                _Arm_L.BackRun(null);
                _Arm_R.BackRun(() =>
                {
                    ani.SetBool("Skill_Trigger", false);
                    CharacterMove.speed = speed;
                    endRun();
                    _FireEffect.SetActive(false);
                });
            });
            CharacterMove.run();
        });
    }


    private int getAoutoCount()
    {
        return 1;
    }

    public override void setGage()
    {
        if (AutoMode == false)
        {
            // Adds nothing while AutoMode is true, and unlike the other characters there is no
            // check against 1.
            Gage += getAddGage() * ((FairyManager.GetInstance()._Buffs[1].isActive()) ? 1.5f : 1f);
        }
    }

    private float getAddGage()
    {
        // Level 0 gives 1/7 per call, about seven calls to fill. With the 1.5x buff it gives about
        // 0.214, five calls. Level must stay below 7 for a positive step.
        float value = 1.0f / (7f - Level);
        return value;
    }
}
