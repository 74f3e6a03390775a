/*
 * Aladin is a playable character whose skill removes the stick on the present block, enters super
 * mode, empties the gauge and moves straight on. A death with a nearly full gauge spends it on the
 * skill instead. Stop and endStop use AladinStop to sink the character slightly while it stands
 * still and then lift it back. A short hold turns into a jump instead.
 */
using UnityEngine;

public class Aladin : PlayCharacter {

	public override void Skill()
	{
		// The skill only fires while CharacterMove.trigger is clear, so a call made while the
		// character is already moving does nothing.
		if (!CharacterMove.trigger) 
		{
			base.Skill();
			Instantiate (SkillEffect).GetComponent<Skill_E> ().On ("baba");
			
			SuperMod (true);

			// GetComponentInChildren takes the first Stick found under the present block, and the
			// skill destroys that one.
			Stick stick = GM.PresentBlock.transform.GetComponentInChildren<Stick>();
			Destroy (stick.gameObject);

			Gage = 0;
			UI.GetComponent<GUIManager>().setGage(Gage);

			
			Move();
		}
	}

	public override void endRun(){
		SuperMod (false);
		base.endRun ();
	}

	public override void DeathMove()
	{
		// The 0.99 threshold accepts a gauge a little under 1 after several float additions.
		if (Gage >= 0.99f) {
			Skill();
		}else{
			base.DeathMove();
		}
	}
	
	override protected void endJump()
	{
		base.endJump ();
		GetComponent<AladinStop> ().endStop ();
	}
	override public void Stop()
	{
		
		// Stopping needs three things: no jump in progress, forward movement active and not
		// already stopped. Clearing CharacterMove.trigger pauses the run while the character is
		// stopped.
		if (!GetComponent<CJump>().trigger && CharacterMove.trigger && !StopState) 
		{
			StopState = true;
			touchCount = 0;
			
			
			GetComponent<Animator>().SetBool("Stop_Trigger",true);
			CharacterMove.trigger = false;
			// A desired offset of -0.1 sinks the character 0.1 local units below its resting
			// height.
			GetComponent<AladinStop> ().stop (-0.1f);


			
		}
		
	}
	override public void endStop()
	{
		
		if (StopState) 
		{	
			StopState = false;			
			// A touchCount under 0.2 counts as a tap and makes the character jump. A longer hold
			// only resumes movement and lets AladinStop raise the character back.
			if(touchCount < 0.2f)
			{
				GetComponent<Animator> ().SetBool ("Stop_Trigger", false);				
				GetComponent<CMoveTo>().trigger = true;						
				GetComponent<PlayCharacter>().Jump();

			}
			else
			{
				GetComponent<Animator> ().SetBool ("Stop_Trigger", false);			
				GetComponent<CMoveTo>().trigger = true;				

				GetComponent<AladinStop>().endStop();
			}
		}
		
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
		// Each call adds 1/(10 - Level). At Level 4 that is 1/6, so six calls fill the gauge, or
		// four calls when buff 1 multiplies each step by 1.5 to 0.25.
		float addValue = 1/(float)(10 - Level);

		return addValue;
	}
}
