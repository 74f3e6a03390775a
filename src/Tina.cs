/*
 * Tina's skill fires at the first target it finds. Skill starts SkillLoop, which polls every 0.1
 * seconds for a WaterCannon-tagged object on stages 3 and 4 or an enemy-tagged object otherwise.
 * On a find it empties the gage and plays the give animation. 0.3 seconds later, endSkill stops
 * the cannon or makes the fish fire, and shakes the camera. The skill is also tried 0.8 seconds
 * after Start and after each run, whenever the gage is full.
 */
using UnityEngine;
using System.Collections;

public class Tina : PlayCharacter
{
    private GameObject Target;
    /// <summary>
    /// Keeps a second SkillLoop from starting until endSkill clears it.
    /// </summary>
    private bool LoopTrigger = false;

    protected override void Start()
	{
		base.Start ();
        Invoke("TolphineStart", 0.8f);
	}

    void TolphineStart()
    {
        if (Gage >= 0.99f)
        {
            Skill();
        }
    }

    public override void Skill()
    {
        if (LoopTrigger == false)
        {
            base.Skill();
            StartCoroutine("SkillLoop");
        }
    }

    private IEnumerator SkillLoop()
    {
        LoopTrigger = true;

        // Loops until a target exists, and the gage stays full while it waits.
        for (; ; )
        {
            if (GameManager.GetInstance().StageIndex == 3 || GameManager.GetInstance().StageIndex == 4)
            {
                Target = GameObject.FindWithTag("WaterCannon");
                if (Target != null)
                {
                    ((GameObject)Instantiate(this.SkillEffect)).GetComponent<Skill_E>().On("tina");
                    Gage = 0f;
                    UI.GetComponent<GUIManager>().setGage(Gage);
                    GetComponent<Animator>().SetBool("Give_Trigger", true);
                    // endSkill acts on the Target found here.
                    Invoke("endSkill", 0.3f);
                    break;
                }
            }
            else
            {
                Target = GameObject.FindWithTag("enemy");
                if (Target != null)
                {
                    ((GameObject)Instantiate(this.SkillEffect)).GetComponent<Skill_E>().On("tina");
                    Gage = 0f;
                    UI.GetComponent<GUIManager>().setGage(Gage);
                    GetComponent<Animator>().SetBool("Give_Trigger", true);
                    Invoke("endSkill", 0.3f);
                    break;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    void endSkill()
    {
        LoopTrigger = false;
        if (GameManager.GetInstance().StageIndex == 3 || GameManager.GetInstance().StageIndex == 4)
        {
            Target.GetComponent<WaterCannon>().Stop();
        }
        else
        {
            Target.GetComponent<Fish>().Fire();
        }
        GameObject.FindWithTag("MainCamera").GetComponent<Animator>().SetBool("quakeTrigger", true);  //카메라 지진
        GetComponent<Animator>().SetBool("Give_Trigger", false);
    }

    public override void endRun()
    {
        base.endRun();
        if (Gage >= 0.99f)
        {
            Skill();
        }

    }


    public override void setGage()
    {
        if (Gage < 1.0f)
        {
            Gage += getAddGage()* ((FairyManager.GetInstance()._Buffs[1].isActive()) ? 1.5f : 1f);
        }
    }

    private float getAddGage()
    {
        // Level 0 gives 1/7, about seven calls to fill; the 1.5x buff cuts that to five.
        float value = 1.0f / (7f - Level);
        return value;
    }
}
