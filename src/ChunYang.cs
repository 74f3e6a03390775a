/*
 * ChunYang is a playable character whose skill empties the gauge and spawns a LuckBag above the
 * next block. The gauge is checked 0.8 s after Start and 0.5 s after each run ends. The skill
 * fires whenever the gauge is at least 0.99.
 */
using UnityEngine;

public class ChunYang : PlayCharacter {
	
	public GameObject LuckBag;
	
	protected override void Start()
	{
		base.Start ();
		Invoke ("ChunYangStart", 0.8f);
	}
	void ChunYangStart()
	{
		if (Gage >= 0.99f) 
		{
			Skill();
		}
	}
	public override void Skill()
	{
		base.Skill();
		Instantiate(SkillEffect).GetComponent<Skill_E>().On("chunhyang");
		

		Gage = 0;
		UI.GetComponent<GUIManager>().setGage(Gage);

		
		float firstHeight;
		Rect firstkRect = LuckBag.GetComponent<SpriteRenderer>().sprite.textureRect;
		firstHeight = firstkRect.height;
		float secondHeight = GM.NextBlock.GetComponent<SpriteRenderer>().sprite.textureRect.height;
			
		// The sprite heights are in pixels, and dividing by 200 gives half their total in units at
		// 100 pixels per unit. Added to that are 7.66 units up and 1 unit toward -z. With heights
		// 200 and 100 the bag appears 9.16 units above the block's position.
		GameObject luckBagClone = (GameObject)Instantiate(LuckBag, GM.NextBlock.transform.position + Vector3.up * ((secondHeight + firstHeight)/200 + 7.66f) + Vector3.forward * -1 , LuckBag.transform.localRotation);
		// Parenting the bag to the next block makes it move with that block.
		luckBagClone.transform.parent = GM.NextBlock.transform;
	}
	public override void endRun(){
		base.endRun ();
		if (Gage >= 0.99f) 
		{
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
		// The divisor here is 9 - Level, so at Level 5 each call adds 0.25 and four calls fill the
		// gauge.
		float addValue = 1/(float)(9 - Level);
		
		return addValue;
	}
}
