/*
 * Fills one row of a ranking list with the rank, character portrait, name and score.
 */
using UnityEngine;

public class RankBar : MonoBehaviour {

	public UISprite RankSprite;
	public UILabel RankLable;
	public UISprite CharacterSprite;
	public UILabel IDLabel;
	public UILabel ScoreLabel;
	public void SetRankBar(int rank, int character, string name, int score, Ranks ranks)
	{		
		// Ranks 1 to 3 show a sprite built from the number, so rank 2 uses "RankSprite_2", and the
		// label is hidden. Higher ranks show the number as text. A rank of 0 or below also takes
		// the sprite branch.
		if(rank <= 3)
		{
			RankLable.enabled = false;
			RankSprite.enabled = true;
			RankSprite.spriteName = "RankSprite_" + rank.ToString();
		}
		else
		{
			RankLable.enabled = true;
			RankSprite.enabled = false;
			RankLable.text = rank.ToString();
		}

		// Character indices 0 to 10 map to portraits; any other value clears the sprite.
		switch(character)
		{
		case 0 : CharacterSprite.spriteName = "RankSprite_Jack"; break;
		case 1 : CharacterSprite.spriteName = "RankSprite_Flora"; break;
		case 2 : CharacterSprite.spriteName = "RankSprite_Hook"; break;
		case 3 : CharacterSprite.spriteName = "RankSprite_Skull"; break;
		case 4 : CharacterSprite.spriteName = "RankSprite_Baba"; break;
		case 5 : CharacterSprite.spriteName = "RankSprite_Heath"; break;
		case 6 : CharacterSprite.spriteName = "RankSprite_Tolphine"; break;
		case 7 : CharacterSprite.spriteName = "RankSprite_Santa"; break;
		case 8 : CharacterSprite.spriteName = "RankSprite_Tina"; break;
		case 9 : CharacterSprite.spriteName = "RankSprite_ChunYang"; break;
		case 10: CharacterSprite.spriteName = "RankSprite_Robo"; break;
		default: CharacterSprite.spriteName = string.Empty; break;
		}

		IDLabel.text = name;

		// Only Distance scores get an "M" suffix, so 350 shows as "350M"; other scores show the
		// bare number.
		ScoreLabel.text = score.ToString() + (ranks != Ranks.Distance ? string.Empty : "M");
	}
}
