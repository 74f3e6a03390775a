/*
 * Hook is a playable character whose skill empties the gauge and spawns a GlodBox above the next
 * block, parented to that block. It follows the same timing as ChunYang: the gauge is checked 0.8
 * s after Start and 0.5 s after each run ends.
 */
using UnityEngine;

public class Hook : PlayCharacter {
	
	public GameObject GlodBox;
	
	protected override void Start()
	{
		base.Start ();
		Invoke ("hookStart", 0.8f);
	}
	void hookStart()
	{
		if (Gage >= 0.99f) 
		{
			Skill();
		}
	}
	public override void Skill()
	{
		base.Skill();
		Instantiate(SkillEffect).GetComponent<Skill_E>().On("hook");

		Gage = 0;
		UI.GetComponent<GUIManager>().setGage(Gage);
		

		float firstHeight;
		Rect firstkRect = GlodBox.GetComponent<SpriteRenderer>().sprite.textureRect;
		firstHeight = firstkRect.height;
		float secondHeight = GM.NextBlock.GetComponent<SpriteRenderer>().sprite.textureRect.height;
			
		// The offset is the same as ChunYang's: half of both sprite heights in units at 100 pixels
		// per unit, plus 7.66 up and 1 toward -z.
		GameObject GlodBagClone = (GameObject)Instantiate(GlodBox, GM.NextBlock.transform.position + Vector3.up * ((secondHeight + firstHeight)/200 + 7.66f) + Vector3.forward * -1 , GlodBox.transform.localRotation);
		GlodBagClone.transform.parent = GM.NextBlock.transform;
	}
	public override void endRun(){
		base.endRun ();
		if (Gage >= 0.99f) 
		{
			// The skill is delayed so that base.endRun finishes before the box is placed.
			Invoke("Skill",0.5f);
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
		// At Level 4 each call adds 1/6, or 0.25 with buff 1 active.
		float addValue = 1/(float)(10 - Level);
		
		return addValue;
	}
}
