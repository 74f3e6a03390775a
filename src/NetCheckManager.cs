using UnityEngine;

/// <summary>
/// 길드 이름 중복 체크를 보장하기 위해 만들어지는 Net 체크 매니저
/// ID 체크 때문에 생성되는 것으로 이걸 통해 체크가 안되면
/// 게임을 진행할 수 없음
/// </summary>
public class NetCheckManager : MonoBehaviour {

	/// <summary>
	/// Net 체크가 완료되었으면 true로 플래그가 걸릴 예정
	/// 각종 매니저들은 false라면 게임 진행이 되지 않고 Id 입력을 받도록 만들어야 한다
	/// </summary>
	public bool	_isNetCheck;

	static NetCheckManager instance;
	public static NetCheckManager GetInstance()
	{
		if(!instance)
		{    
			instance = (NetCheckManager) FindObjectOfType(typeof(NetCheckManager));
			
			if (!instance)
				Debug.LogError ("Singleton Error");
		}   
		
		return instance;
	}
	void Awake ()
	{
		DontDestroyOnLoad(this);
	}
}
