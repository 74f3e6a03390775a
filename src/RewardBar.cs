/*
 * Fills one row of the season reward list. Ranks "1" to "3" get a sprite and any other rank a text
 * label, gem and gold labels appear only for amounts above zero, and the row's position comes from
 * its index.
 */
using UnityEngine;

public class RewardBar : MonoBehaviour
{
    public UISprite RankSprite;
    public UILabel RankLabel;

    public UILabel GemLabel;
    public UILabel GoldLabel;

    public void SetRewardBar(int index, int gem, int gold, string rank)
    {
        // 랭크가 1,2,3중에 하나이면 
        if (rank == "1" || rank == "2" || rank == "3")
        {
            RankLabel.enabled = false;
            RankSprite.enabled = true;

            // Rank "2" uses the sprite RankSprite_2, while any other string, such as "4", is shown
            // as text.
            RankSprite.spriteName = "RankSprite_" + rank;
        }
        else
        {
            RankLabel.enabled = true;
            RankSprite.enabled = false;

            RankLabel.text = rank;
        }

        if (gem > 0)
        {
            GemLabel.text = "J X " + gem;
        }
        else
        {
            // Labels for zero or negative amounts are deactivated; each bar is a fresh instance,
            // so none need turning back on.
            GemLabel.gameObject.SetActive(false);
        }

        if (gold > 0)
        {
            GoldLabel.text = "G X " + gold;
        }
        else
        {
            GoldLabel.gameObject.SetActive(false);
        }

        // Rows stack downward 222 units apart; for example, index 3 sits at y -666.
        transform.localPosition = new Vector3(0.0f, -222.0f * index, 0.0f);

        transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        // 위치 찾기
        if(gem > 0 && gold > 0)
        {
            // With both rewards, gem takes the left slot at x -111 and gold the right slot at 191.
            // With only one, that label moves to 191.
            GemLabel.transform.localPosition = new Vector3(-111.0f, -6.0f, 0.0f);
            GoldLabel.transform.localPosition = new Vector3(191.0f, -6.0f, 0.0f);
        }
        else if (gem > 0 && gold <= 0)
        {
            GemLabel.transform.localPosition = new Vector3(191.0f, -6.0f, 0.0f);
        }
        else if (gem <= 0 && gold > 0)
        {
            GoldLabel.transform.localPosition = new Vector3(191.0f, -6.0f, 0.0f);
        }
    }
}
