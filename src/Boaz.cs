/*
 * Boaz is a playable character who survives a hit by spending a full gauge. The skill blocks
 * input, grants super mode, halts forward movement and plays the damage animation. endSkill brings
 * back movement and input, and super mode ends 0.5 s later.
 */
using UnityEngine;

public class Boaz : PlayCharacter {

	void OnTriggerEnter2D(Collider2D coll)
	{
		// While in super mode every collision is ignored.
		if (!SuperModTrigger) {
			if(coll.tag == "enemy_fly")
			{
				// A flying enemy does no harm while StopState is set, but a ground enemy hits
				// either way.
				if(!StopState)
				{
					if(Gage >= 1f)
					{
						Skill();
					}else{
						damageDeath();
					}
				}
				
			}	
			if (coll.tag == "enemy") 
			{
				if(Gage >= 1f)
				{
					Skill();
				}else{
					damageDeath();
				}
			}
		}
	}	
	public override void Skill ()
	{
		base.Skill ();
		Instantiate(SkillEffect).GetComponent<Skill_E>().On("skull");
		
		
		GM.inputBan();
		SuperMod(true);
		
		// Forward movement is stopped until endSkill sets it going again.
		GetComponent<CMoveTo>().trigger = false;
		

		Gage = 0;
		UI.GetComponent<GUIManager>().setGage(Gage);
		

		GetComponent<Animator>().SetBool("Stop_Trigger",false);
		// The stop pose is dropped so the damage animation can play.
		StopState = false;
		GetComponent<Animator>().SetBool("Damage_Trigger",true);

	}
	void endSkill()
	{
		// superDelay keeps the character invulnerable for half a second after it starts moving
		// again.
		Invoke("superDelay",0.5f);
		GetComponent<Animator>().SetBool("Damage_Trigger",false);
		GetComponent<CMoveTo>().trigger = true;
		GM.inputPermit();
	}
	void superDelay()
	{
		SuperMod(false);
	}
	public override void setGage ()
	{
		if (Gage < 1) {
			float buffadd = FairyManager.GetInstance()._Buffs[1].isActive() ? 1.5f : 1;
			
			Gage += getAddGage () * buffadd;
		}
	}
	float getAddGage()
	{
		// At Level 7 each call adds 1/3, so three calls fill the gauge.
		float addValue = 1/(float)(10 - Level);
		
		return addValue;
	}
}
