using System.Collections.Generic;

namespace CalsaRa 
{
	/// <summary>
	/// 각 원소별 ADT 정의. 
	/// </summary>

	// 점수, 리워드 정보 리스트
	public class TopScoreElement
	{
		public string 	_UserID;

		public byte 	_Character;

		public uint	  	_TopScore;
	}
	
	// 콤보 리더보드 순위 리스트
	public class TopComboElement{
		public	string		_UserID;				// ID

		public	byte		_Character;				// 캐릭터 번호

		public	uint		_TopCombo;				// 콤보
	}
	
	// 리워드 리스트
	public class RewardElement
	{
		public string 	_Rank;

		public int 		_Gem;

		public int  	_Gold;
	}

	/// <summary>
	/// 서버 ADT 정의.
	/// </summary>
	
	public abstract class ProtocolADT
	{
		public PROTOCOLID _PID;

		public string	_STATE;

		public	string	_SeasonID;
	}

	// 서버 버전 체크
	public class PT_StartCheck : ProtocolADT
	{
		public	string	_PPVersion;
		
		public	string	_PPValue;

		public  string	_PPAddValue;
	}

	// 서버에 유저 정보 등록
	public class PT_MakeID : ProtocolADT
	{
	}
	
	// 보상받기 전 리워드 정보 아이즈 리스트
	public class PT_RewardList : ProtocolADT
	{
		public	string _Version;

		public List<RewardElement> _RewardList;
	}
	
	// 보상받기
	public class PT_Reward : ProtocolADT
	{
		public string _RewordInfo;
	}	
	
	// 점수 리더보드 리스트
	public class PT_ScoreRank : ProtocolADT
	{
		public int _Rank;

		public TopScoreElement _MyScore;

		public List<TopScoreElement> _TopScore50 = new List<TopScoreElement> ();

	}

	// 콤보 리더보드 리스트
	public class PT_ComboRank :ProtocolADT{

		public	int		_Rank;						// 해당 시즌의 나의 리더보드 순위

		public	TopComboElement _MyCombo; 				// 해당 시즌의 나의 리더보드 TOP COMBO	

		public	List<TopComboElement>	_TopCombo50 = new List<TopComboElement>();	// 해당 시즌의 리더보드 TOP 50 리스트

	}

	// 스코어 TOP 갱신 및 보상 갱신
	public class PT_ScoreComboUpdate : ProtocolADT
	{

	}

}
