/*
 * Heath is a playable character who collides like Boaz, spending a full gauge on the skill instead
 * of dying. The skill leaves a Wood object and a cloud effect at the old spot and shakes the
 * camera. It then moves the character to the next block's x and adds another cloud there. After 1
 * s super mode ends, input comes back and endRun is called.
 */
using UnityEngine;

public class Heath : PlayCharacter {
	public GameObject Wood;
	public GameObject Cloud_Effect;
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (!SuperModTrigger) {
			if(coll.tag == "enemy_fly")
			{
				// A flying enemy does no harm while StopState is set.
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
		Instantiate(SkillEffect).GetComponent<Skill_E>().On("thieve");
		
		
		GM.inputBan();
		SuperMod(true);
		
		GetComponent<CMoveTo>().trigger = false;
		
		Gage = 0;
		UI.GetComponent<GUIManager>().setGage(Gage);
		
		GameObject WoodHouse = (GameObject) Instantiate(Wood);
		// The wood is parented to the character's parent, so it stays behind instead of following
		// the character.
		WoodHouse.transform.SetParent(transform.parent);
		// The spawns are stacked along z: wood at -0.1 and clouds at -0.2 relative to the
		// character.
		WoodHouse.transform.position = transform.position + Vector3.back * 0.1f;

		GameObject CEffect = (GameObject) Instantiate(Cloud_Effect);
		// The effect has no parent, so setting its local position puts it at that world position.
		CEffect.transform.localPosition = transform.position + Vector3.back * 0.2f;

		GameObject.FindWithTag ("MainCamera").GetComponent<Animator> ().SetBool ("quakeTrigger", true);

		// Only x changes, which teleports the character over the next block at its current height.
		transform.position = new Vector3 
			(GameManager.GetInstance().NextBlock.transform.position.x, transform.position.y, transform.position.z);

		GetComponent<Animator>().SetBool("Jump_Trigger",false);
		GetComponent<Animator>().SetBool("Run_Trigger",false);
		// All the movement animation flags are cleared so no run, jump or stop pose is left over
		// after the teleport.
		GetComponent<Animator>().SetBool("Stop_Trigger",false);

		GameObject EndCEffect = (GameObject) Instantiate(Cloud_Effect);
		EndCEffect.transform.localPosition = transform.position + Vector3.back * 0.2f; 

		Invoke ("endSkill", 1f);
	}
	void endSkill()
	{
		SuperMod (false);		
		GetComponent<CMoveTo>().trigger = false;
		GM.inputPermit ();
		endRun ();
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
		// At Level 6 each call adds 1/3, so three calls fill the gauge.
		float addValue = 1/(float)(9 - Level);
		
		return addValue;
	}
}
