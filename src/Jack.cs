/*
 * Jack is a playable character whose skill builds the next stick automatically. When a run ends
 * with a full gauge, the bonus flag, input, objects and fairies are set and Skill follows 0.5 s
 * later. Skill first uses up the auto count by making a stick sized to reach the next block. Once
 * the count is 0, the next Skill ends super mode and restores normal play.
 */
using UnityEngine;

public class Jack : PlayCharacter {

	bool AutoMode;
	int AutoModeCount;
	
	protected override void Start()
	{
		base.Start ();		
		// getAoutoCount returns 1, so each charge builds one automatic stick.
		AutoModeCount = getAoutoCount ();

		// A full gauge carried in at Start is emptied, so the skill cannot fire on the first run.
		if (Gage >= 0.99f) {
			Gage = 0;
			UI.GetComponent<GUIManager>().setGage(0);
		}
	}
	public override void endRun()
	{
		if (Gage >= 0.99f) 
		{
			// The gauge is only emptied in the final Skill, so it stays full across the automatic
			// run. The first endRun sees a count of 1, which bans input and turns the bonus off.
			// The second sees 0, which allows input and turns the bonus back on.
			if(AutoModeCount == 0)
			{
				GM.bPointTrigger = true;
			}else{
				GM.bPointTrigger = false;
			}
			if(AutoModeCount > 0)
			{			
				GM.inputBan();
			}else{
				GM.inputPermit();
			}
			
			
			
			
			GM.ObjectBan();
			
			FairyManager.GetInstance().FairyActive(false);
			
			Invoke("Skill",0.5f);
		}
		base.endRun ();
	}
	
	public override void Skill ()
	{
		if (AutoModeCount == 0) 
		{
			AutoMode = false;
			SuperMod (false);
			
			AutoModeCount = getAoutoCount ();
			
			Gage = 0;
			UI.GetComponent<GUIManager>().setGage(Gage);
			
			
			GM.PresentState = GameManager.GameState.StickState;
			
			GM.inputPermit ();
			GM.ObjectPermit();
			
			FairyManager.GetInstance().FairyActive(true);
			
		} 
		else 
		{
			// The effect only plays on the first automatic step of a charge.
			if(AutoModeCount == getAoutoCount())
			{
				Instantiate(SkillEffect).GetComponent<Skill_E>().On("jack");
			}
			
			AutoModeCount--;
			
			SuperMod (true);
			
			
			
			GM.MakeStick ();
			// The auto length passed is the x distance from the new stick to the next block.
			GM.PresentStick.setAutoIncrease (GM.NextBlock.transform.position.x - GM.PresentStick.transform.position.x);
		}
	}
	int getAoutoCount()
	{		
		
		return 1;
	}
	
	public override void setGage ()
	{
		if (!AutoMode) 
		{
			float buffadd = FairyManager.GetInstance()._Buffs[1].isActive() ? 1.5f : 1;
			
			Gage += getAddGage () * buffadd;
		}
	}
	float getAddGage()
	{
		// At Level 4 each call adds 0.25, so four calls fill the gauge.
		float addValue = 1/(float)(8 - Level);
		
		return addValue;
	}
}
