/*
 * Wizard's skill widens the next block's BlockPoint. Skill runs only while that point is active:
 * it empties the gage, drives a TransPointer on the point at speed 1.5 and places a magic effect
 * above the block. endSkill then sets ice on the PerfectPop child. Each Move also lays a Snow
 * trail from the present block, which endRun stops, and a full gage triggers the skill 0.8 s after
 * Start and 0.5 s after each run.
 */
using UnityEngine;

public class Wizard : PlayCharacter
{
    public GameObject MagicEffect;
    public GameObject Snow;
    public GameObject Ice;

    private GameObject presentSnow;

    protected override void Start()
    {
        base.Start();
        Invoke("wizardStart", 0.8f);
    }

    void wizardStart()
    {
        if (Gage >= 0.99f)
        {
            Skill();
        }
    }

    public override void Skill()
    {
        // With the point inactive the skill does nothing and the gage stays full.
        if (GM.NextBlock.transform.FindChild("BlockPoint").gameObject.activeSelf == true)
        {
            base.Skill();
            ((GameObject)Instantiate(this.SkillEffect)).GetComponent<Skill_E>().On("flora");
            Gage = 0f;
            UI.GetComponent<GUIManager>().setGage(Gage);
            TransPointer trans = GetComponent<TransPointer>();
            trans.setting(GM.NextBlock.transform.FindChild("BlockPoint").gameObject, 1.5f);
            trans.addAtion(endSkill);
            trans.run();

            GetComponent<Animator>().SetBool("Give_Trigger", true);
            GameObject skillMagic = (GameObject)Instantiate(MagicEffect);
            skillMagic.transform.SetParent(GM.NextBlock.transform);
            skillMagic.transform.localPosition = Vector3.up * 6.58f;
        }

    }

    void endSkill()
    {
        GameObject skillIce = (GameObject)Instantiate(Ice);
        // PerfectPop has been reattached under the widened BlockPoint by the time TransPointer
        // finishes.
        skillIce.transform.SetParent(GM.NextBlock.transform.Find("BlockPoint/PerfectPop").transform);
        skillIce.transform.localPosition = new Vector3(0.03f, 0.245f, -0.01f);

        GetComponent<Animator>().SetBool("Give_Trigger", false);
    }

    public override void Move()
    {
        // The guard keeps a second snow trail from spawning while a move is running.
        if (CharacterMove.trigger == false)
        {
            base.Move();
            presentSnow = (GameObject)Instantiate(this.Snow);
            presentSnow.GetComponent<Snow>().run(this.gameObject, GM.PresentBlock);
        }
    }

    public override void endRun()
    {
        base.endRun();
        // presentSnow comes from Move, whose run is the one that ends here.
        presentSnow.GetComponent<Snow>().stop();

        if (Gage >= 0.99f)
        {
            Invoke("Skill", 0.5f);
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
        // Level 0 gives 1/8, so eight calls fill the gage.
        float value = 1.0f / (8f - Level);
        return value;
    }
}
