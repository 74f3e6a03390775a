/*
 * Builds a ranking from friend scores that are fed in one at a time, then shows the top entries.
 * SetRank appends each user without a photo and SetPhoto fills in photos. Once no photo is
 * missing, EndLoding merges the player's own best score into the list, passes the list to
 * GameManager and fills the display slots. The game-over window's input stays locked while this
 * object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class Rank : MonoBehaviour {

	private int MyRanking;
	private FBUser MyData;
	public List<FBUser> FBUserList;

	public GameObject[] RankFaces;
	public Texture imsi;
	public UIButton ExitButton;
	public FaceBar[] ObjectList;
	private int makeCount;

	static Rank instance;
	
	public static Rank GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(Rank)) as Rank;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}
	
	
	void Awake()
	{
		FBUserList = new List<FBUser>();
		GetInstance();
		this.SetMyData();
		this.transform.parent.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameOverWindow.GetInstance().InputLock();
		for(int i = 0 ; i < ObjectList.Length ; i++)
		{
			Destroy(ObjectList[i]);
		}
		ExitButton.enabled = false;
		LoadFBFriends();
	}

	public void LoadFBFriends()
	{
	}

	private void MakeRank()
	{
		for(int i = 0 ; i < ObjectList.Length ; i++)
		{
			Destroy(ObjectList[i]);
		}
		makeCount = 0;
		for(int i = 0 ; i < FBUserList.Count ; i++)
		{
			makeUser(FBUserList[i].Photo.texture, i+1, FBUserList[i].Score);
		}
	}

	void OnDisable()
	{
		GameOverWindow.GetInstance().InputUnLock();
		for(int i = 0 ; i < ObjectList.Length ; i++)
		{
			ObjectList[i].Off();
		}
	}

	/// <summary>
	/// Ranks 1 to 3 go to slots 0 to 2. Later users fill slots 3 and 4 only once makeCount reaches
	/// 3 or 4. Example: with six users, ranks 4 and 5 take slots 3 and 4 and rank 6 is dropped.
	/// </summary>
	private void makeUser(Texture Face,int Rank , string Score)
	{
		if(makeCount < ObjectList.Length)
		{
			if(Rank == 1)
			{
				ObjectList[0].Setting(Face,Score);
				makeCount++;
			}
			else if(Rank == 2)
			{
				ObjectList[1].Setting(Face,Score);
				makeCount++;
			}
			else if(Rank == 3)
			{
				ObjectList[2].Setting(Face,Score);
				makeCount++;
			}
			else if(makeCount == 3)
			{
				ObjectList[3].Setting(Face,Score);
				makeCount++;
			}
			else if(makeCount == 4)
			{
				ObjectList[4].Setting(Face,Score);
				makeCount++;
			}
		}
	}

	private float getSub(float a , float b)
	{
		if(a>b)	return a-b;
		return b-a;
	}


	public void SetMyData()
	{
		for(int i = 0 ; i < FBUserList.Count ; i++)
		{
			if(FBUserList[i].id == MyData.id)
			{
				MyData = FBUserList[i];
			}
		}
	}

	public void FBUserListClear()
	{
		FBUserList.Clear();
	}

	/// <summary>
	/// Assumes FBUserList is sorted by score from highest to lowest, and that MyRanking is the
	/// 1-based position SetRank gave the player's entry. The stored best score replaces that entry
	/// only if it is higher, and the entry moves to the first position holding a lower score.
	/// Example: scores 900, 500, 300 with the player third and a best of 600 become 900, 600, 500,
	/// with MyRanking 2.
	/// </summary>
	private void SetRanking()
	{
		SetMyData();
		string data2 = Syverio_DataManager.Shard.Load_Data("BestScore");
		if(data2 != null)
		{
			MyData.Score = data2;
		}
		else
		{
			MyData.Score = "0";
		}

		FBUser MyData_Temp = MyData;

		if(FBUserList.Count == 0)
		{
			FBUserList.Add(MyData_Temp);
			MyRanking = 1;
		}

		else if(int.Parse(MyData_Temp.Score) > int.Parse(FBUserList[MyRanking-1].Score))
		{
			FBUserList.RemoveAt(MyRanking-1);
			if(FBUserList.Count == 0)
			{
				FBUserList.Add(MyData_Temp);
				MyRanking = 1;
			}
			else
			{
				for(int i = 0 ; i < FBUserList.Count ; i++)
				{
					Debug.Log("Index( "+i+" )           FBListscore : "+FBUserList[i].Score+"               tempscore : "+MyData_Temp.Score);
					FBUser user = FBUserList[i];
					if(int.Parse(user.Score) < int.Parse(MyData_Temp.Score))
					{
						FBUserList.Insert(i,MyData_Temp);
						MyRanking = i+1;
						break;
					}
					else if(i == FBUserList.Count -1)
					{
						FBUserList.Add(MyData_Temp);
						MyRanking = FBUserList.Count;
						break;
					}
				}
			}
		}
		// Keeps only the first entry with the player's id. The i-- stops the loop from skipping
		// the item that slides into the removed slot.
		int count = 0;
		for(int i = 0 ; i < FBUserList.Count ; i++)
		{
			if(FBUserList[i].id == MyData.id)
			{
				count++;
				if(count>=2)
					FBUserList.RemoveAt(i--);
			}
		} 
	}

	public void SetRank(string ID,string Name,string Score)
	{
		if(ID == MyData.id)
		{
			// Count + 1 is the 1-based position this entry takes once it is appended below.
			MyRanking = FBUserList.Count + 1;
		}

		FBUser temp = new FBUser();
		temp.id = ID;
		temp.Name = Name;
		temp.Photo = null;
		temp.Score = Score;

		FBUserList.Add(temp);
	}

	public void SetPhoto(string UserID , Sprite photo)
	{
		int i;
		for(i = 0 ; i < FBUserList.Count ; i ++)
		{
			FBUser user = FBUserList[i];
			if(user.id == UserID)
			{
				FBUser temp = FBUserList[i];
				temp.Photo = photo;
				// Putting the updated entry back at index i keeps the list order unchanged.
				FBUserList.RemoveAt(i);
				FBUserList.Insert(i,temp);
			}
		}
		int count = 0;
		for(int j = 0 ; j < FBUserList.Count ; j ++)
		{
			if(FBUserList[j].Photo == null)
			{
				count ++;
			}
		}
		if(count ==0)
		{
				EndLoding();
		}
	}

	public void EndLoding()
	{
		Debug.Log("End     "+ FBUserList.Count.ToString());
		SetRanking();
		GameManager.GetInstance().SetFBFriendList(FBUserList);
		MakeRank();
		ExitButton.enabled = true;
	}

	public List<FBUser> GetFBFriendList()
	{
		return FBUserList;
	}

}
