/*
 * Marks shop items as on sale and credits gems for the gem buttons. Enabling the object rebuilds
 * the sale list and shows the sale mark at each listed index. The gem handler maps exact label
 * texts to gem amounts.
 */
using UnityEngine;

/// <summary>
/// Pairs an index into SaleMark with a discount rate. UpdeteSaleList reads only the index.
/// </summary>
public struct Sale
{
	public Sale(int _index, float _discountRate)
	{
		index = _index;
		discountRate = _discountRate;
	}
	public int index;
	public float discountRate;
};

public class Sell : MonoBehaviour {
	
	public GameObject[] SaleMark;
	private UILabel[] Price;

	private Sale[] saleList;
	
	static Sell instance;
	
	public static Sell GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(Sell)) as Sell;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

	private void UpdeteSaleList()
	{
		saleList = new Sale[]
		{
			new Sale(0, 20.0f),
			new Sale(1, 20.0f),
			new Sale(2, 20.0f),
			new Sale(3, 20.0f),
			new Sale(4, 20.0f)
		};
		
		for(int i = 0 ; i < saleList.Length ; i++ )
		{
			// Requires SaleMark to hold at least five entries. Each entry's parent needs a child
			// named "Label" whose text is "G X " followed by a number, otherwise the indexing or
			// int.Parse throws.
			int priceCount = int.Parse(SaleMark[saleList[i].index].transform.parent.FindChild("Label").GetComponent<UILabel>().text.Replace("G X ",string.Empty));

			SaleMark[saleList[i].index].SetActive(true);

			
		}
		
	}
	
	void OnEnable()
	{
		UpdeteSaleList();
	}
	
	public void PushSellButton(UILabel label)
	{
		GUIManager.GetInstance().ButtonSoundPlay();
		if(label.text == "G X 1000")
		{
		
		}
		else if(label.text == "G X 2500")
		{
			
		}
		else if(label.text == "G X 4000")
		{
			
		}
		else if(label.text =="G X 7000")
		{
			
		}
		else if(label.text == "G X 15000")
		{
			
		}
		else
		{
			return ;
		}
	}
	public void PushGemSellButton(UILabel label)
	{
		GUIManager.GetInstance().ButtonSoundPlay();
		if(label.text == "J X 10")
		{	
			GemManager.GetInstance().Add(10);
		}
		else if(label.text == "J X 25")
		{	
			GemManager.GetInstance().Add(25);
		}
		else if(label.text == "J X 40")
		{	
			GemManager.GetInstance().Add(40);
		}
		else if(label.text =="J X 70")
		{	
			GemManager.GetInstance().Add(70);
		}
		else if(label.text == "J X 150")
		{		
			GemManager.GetInstance().Add(150);
		}
		else
		{
			return ;
		}
	}
}
