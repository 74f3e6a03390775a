/*
 * Santa's full gage summons a car. Skill, allowed only while not moving, destroys the stick on the
 * present block, drives the car in and then walks Santa to the next block in super mode. endRun
 * lets an active car drive off before clearing super mode and finishing the run. A full gage also
 * turns a falling DeathMove into this skill.
 */
using UnityEngine;

public class Santa : PlayCharacter
{

    public SantaCar _Car;

    public override void Skill()
    {
        if (CharacterMove.trigger == false)
        {
            base.Skill();
            ((GameObject)Instantiate(this.SkillEffect)).GetComponent<Skill_E>().On("santa");
            SuperMod(true);

            Stick stick = GM.PresentBlock.transform.GetComponentInChildren<Stick>();
            Destroy(stick.gameObject);

            Gage = 0f;
            UI.GetComponent<GUIManager>().setGage(Gage);
            _Car.Go_Start(() =>
            {
                SkillMove();
            });
        }

    }


    public override void endRun()
    {

        if (_Car.gameObject.activeSelf == true)
        {

            // The base endRun waits until the car has driven off.
            _Car.Go_End(() =>
            {
                SuperMod(false);
                base.endRun();
            });
        }
        else
        {
            SuperMod(false);
             base.endRun();
        }
    }


    private void SkillMove()
    {
        if (CharacterMove.trigger == false)
        {
            CharacterMove.setting(Vector2.right * (GM.NextBlock.transform.localPosition.x - GM.PresentBlock.transform.localPosition.x));
            CharacterMove.addAtion(endRun);
            CharacterMove.run();
        }
    }

    public override void DeathMove()
    {
        if (Gage >= 0.99f)
        {
            Skill();
        }
        else
        {
            base.DeathMove();
        }
    }

    public override void setGage()
    {
        if (Gage < 1.0f)
        {
            Gage += getAddGage() * ((FairyManager.GetInstance()._Buffs[1].isActive()) ? 1.5f : 1f);
        }
    }

    private float getAddGage()
    {
        // Level 0 gives 1/9, so nine calls fill the gage. Because setGage checks Gage < 1 before
        // adding, the last step can push it past 1.
        float value = 1.0f / (9f - Level);
        return value;
    }
}
