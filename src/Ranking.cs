/*
 * Drives the ranking UI. It reads the nickname and score lists held by a NetRank on the same
 * object, fills the rank bars for the distance or combo board, and slides the ranking, nickname,
 * coin and season-reward panels in and out with CMoveBy. Opening requires network reachability
 * plus NetCheckManager's flag, and without a nickname the nickname window opens instead.
 * GameOverWindowCheck records whether the window came from the ready screen or from game over, and
 * RankingWindowOff uses it to pick the closing callback. _PresentRank and SetRanks keep the tab
 * buttons and the shown board in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ranking : MonoBehaviour
{

    public GameObject _Redy;
    public GameObject _RankingWindow;
    public GameObject _NickNameWindow;

    // 넷 변수
    NetRank _NetRank;

    // 랭킹 스코어 리스트
    public List<PlayerData> _DistanceList;
    public List<PlayerData> _ComboList;

    // 자신의 스코어
    public PlayerData _MyDistance;
    public PlayerData _MyCombo;

    // 스크롤
    public UIScrollView _View;

    // 자식
    public UISprite[] _ButtonSprite;
    public UILabel[] _ButtonLabel;

    // 자식
    public Color _ButtonLabelColor_Select;
    public Color _ButtonLabelColor_NonSelect;

    // 전체 바
    public RankBar[] _Bars;
    public RankBar _MyBar;

    // 현재 상태
    private Ranks _PresentRank;

    // 싱글톤
    static Ranking instance;
    bool ScoreTrigger;

    // 닉네임
    public UILabel _NickNameLabel;

    // 에러 텍스트
    public GameObject _ErrorText1;
    public GameObject _ErrorText2;

    // 코인
    public GameObject _Coin;
    /// <summary>
    /// True when the window was opened from the ready screen by RankingWindowOn, false when opened
    /// from game over; it decides the close path.
    /// </summary>
    bool GameOverWindowCheck;

    // 랭킹 버튼
    public UIButton _GameRankingButton;
    public GameObject _RankingButton;
    public GameObject _NickNameButton;

    public GameObject _RewardWindow;

    public BoxCollider[] _Inputs;
    public UIScrollView _Scroll;

    public GameObject _RankingButtonEffect;

    // 시즌 보상
    public GameObject _SeasonDetail_Popup;

    // 보상
    public GetReward _Reward;

    // 랭킹 결과 중복 확인
    public bool _NickNameInput = true;

    // 랭킹 데이터 구조 정의
    public struct PlayerData
    {
        /// <summary>
        /// SetView shows _Rank + 1 for the player's own bar, so a stored 0 displays as rank 1. The
        /// three-argument constructor leaves _Rank at 0.
        /// </summary>
        public int _Rank;
        public int _Character;
        public string _Name;
        public int _Score;

        public PlayerData(int character, string name, int score)
        {
            _Rank = 0;
            _Character = character;
            _Name = name;
            _Score = score;
        }

        public PlayerData(int rank, int character, string name, int score)
        {
            _Rank = rank;
            _Character = character;
            _Name = name;
            _Score = score;
        }
    }

    // 싱글톤변수 받아오기
    public static Ranking GetInstance()
    {
        // Looks up the scene's Ranking once and caches it. If none exists, it logs an error and
        // returns null.
        if (instance == null)
        {
            instance = FindObjectOfType<Ranking>();

            if (instance == null)
            {
                Debug.LogError("Singleton Error");
            }
        }

        return instance;
    }

    // 넷 변수, 스코어 리스트 생성
    void Awake()
    {
        // NetRank must sit on the same GameObject. SetButton runs here so the tab highlight
        // matches the default _PresentRank, the enum's zero value, before any tab is pressed.
        _NetRank = GetComponent<NetRank>();
        _DistanceList = new List<PlayerData>();
        _ComboList = new List<PlayerData>();

        SetButton();
    }

    void Start()
    {
        // 랭킹 유무 버튼
        SetRankingButton();
    }

    // 이동 점수 넣기
    // 닉네임이 없으면 점수 검색을 하지 않음
    void SetScore()
    {
        // Score requests are only sent once a nickname exists, and each call asks NetRank for both
        // the distance and the combo board.
        if (_NetRank._NickName != null)
        {
            _NetRank.GetScoreRankClick();
            _NetRank.GetComboRankClick();
        }
    }

    // 닉네임 넣기
    public void OK()
    {
        // _NickNameInput is a latch against repeated submits. It is cleared on entry and set back
        // only when validation fails, so after a valid submit further presses do nothing until
        // other code sets it true.
        if (_NickNameInput)
        {
            _NickNameInput = false;

            // A name is rejected when TextCheck finds a forbidden character or it is shorter than
            // two characters. For example, "a" fails on length and "ab!" fails on the '!'.
            if (TextCheck(_NickNameLabel.text) || _NickNameLabel.text.Length < 2)
            {
                // 입력값 오류
                _ErrorText2.SetActive(true);
                _ErrorText1.SetActive(false);

                _NickNameInput = true;
            }
            else
            {
                GUIManager.GetInstance().ButtonSoundPlay();
                // 서버에 넣기
                _ErrorText2.SetActive(false);
                _ErrorText1.SetActive(false);

                // Only names that pass validation are sent through NetRank.SetNickName.
                _NetRank.SetNickName(_NickNameLabel.text);
            }
        }
    }

    // 닉네임 체크
    bool TextCheck(string _checkText)
    {
        // Returns true when the text is invalid, checking each character by its code. Newline and
        // space fail at once. Otherwise codes 0–31, digits 48–57, A–Z 65–90, a–z 97–122 and
        // anything from 128 up pass, and the remaining ASCII punctuation fails. The loop stops at
        // the first failure, and an empty string returns false.
        bool result = false;

        int _code;

        foreach(char tmpchar in _checkText)
        {
            _code = tmpchar;

			switch(tmpchar)
			{
			// '\n' is listed here because its code 10 would otherwise pass the 0–31 range below.
			case '\n':
			case ' ':
                result = true;
				break;
			}

			if(result == true)
			{
				break;
			}

            if(_code <= 31 || (_code >= 48 && _code <= 57) || (_code >= 65 && _code <= 90) || (_code >= 97 && _code <= 122 || (_code >= 128)))
            {
                continue;
            }

            result = true;
            break;
        }

        return result;
    }

    /// <summary>
    /// Fills the bars for the chosen board; any other Ranks value returns without touching the
    /// view. ResetPosition puts the scroll back at its start, and scrolling is only enabled with
    /// more than four entries.
    /// </summary>
    public void SetView(Ranks target)
    {
        List<PlayerData> PlayerDataList;
        PlayerData _PlayerData;

        switch (target)
        {
            case Ranks.Distance:
                PlayerDataList = _DistanceList;
                _PlayerData = _MyDistance;
                break;
            case Ranks.Combo:
                PlayerDataList = _ComboList;
                _PlayerData = _MyCombo;
                break;
            default:
                return;
        }

        _View.ResetPosition();

        if (PlayerDataList.Count > 4)
        {
            _View.enabled = true;
        }
        else
        {
            _View.enabled = false;
        }
        

        for (int i = 0; i < _Bars.Length; i++)
        {
            // All bars are hidden first, then the first min(count, 50) are shown with ranks
            // counting from 1, so _Bars needs at least that many entries. For example, 7 entries
            // show bars 0–6 as ranks 1–7.
            _Bars[i].gameObject.SetActive(false);
        }

        // 상위 닉네임 보이기
        for (int i = 0; i < Mathf.Clamp(PlayerDataList.Count, 0, 50); i++)
        {
            _Bars[i].gameObject.SetActive(true);
            _Bars[i].SetRankBar(i + 1, PlayerDataList[i]._Character, PlayerDataList[i]._Name, PlayerDataList[i]._Score, target);
        }

        // 자신에 대한 정보 보이기
        _MyBar.SetRankBar(_PlayerData._Rank + 1, _PlayerData._Character, _PlayerData._Name, _PlayerData._Score, target);
    }

    // 거리 랭킹
    public void SetDistance()
    {
        // SetRanks returns false when Distance is already selected, so a repeated press gives no
        // sound and no redraw.
        if (SetRanks(Ranks.Distance))
        {
            GUIManager.GetInstance().ButtonSoundPlay();
            SetView(Ranks.Distance);
        }
    }

    // 콤보 랭킹
    public void SetCombo()
    {
        if (SetRanks(Ranks.Combo))
        {
            GUIManager.GetInstance().ButtonSoundPlay();
            SetView(Ranks.Combo);
        }
    }

    // 랭킹UI On
    public void RankingWindowOn()
    {
        // 여기서 넷 체크 필수
        if ((Application.internetReachability != NetworkReachability.NotReachable) && NetCheckManager.GetInstance()._isNetCheck == true)
        {
            // Marks this as the ready-screen path, so RankingWindowOff later takes the branch that
            // restores _Redy.
            GameOverWindowCheck = true;

            GUIManager.GetInstance().BlurOn();

            if (_NetRank._NickName == null)
            {
                NickNameWindowOn();
            }
            else
            {

                _RewardWindow.SetActive(true);

                GUIManager.GetInstance().ButtonSoundPlay();

                _Redy.SetActive(false);
                _RankingWindow.SetActive(true);
                // SetDistance skips SetView when Distance is already the current tab, so SetView
                // is called again here to redraw the board on every open.
                SetDistance();
                SetView(Ranks.Distance);

                // The board is drawn from the current lists first; SetScore then requests fresh
                // scores.
                SetScore();

                // 위치 잡기
                _RankingWindow.transform.localPosition = Vector3.up * 140.0f + Vector3.right * 2000.0f;

                // The window starts 2000 units to the right at height 140 and slides by -2000 over
                // 0.2 seconds, ending at x 0.
                CMoveBy MB = _RankingWindow.GetComponent<CMoveBy>();

                MB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
                MB.clear();
                MB.run();

                // 코인 달성 UI 보여주기(임시)
                _Coin.SetActive(true);
                // The coin panel starts at y 1500 + 900 = 2400 and slides down 900 over 0.22
                // seconds to rest at y 1500.
                _Coin.transform.localPosition = new Vector3(-490.0f, 1500.0f, 0.0f) + Vector3.up * 900.0f;

                // 코인 UI Move On
                CMoveBy CMB = _Coin.GetComponent<CMoveBy>();

                CMB.setting(Vector3.down * 900.0f, 0.22f);
                CMB.clear();
                CMB.run();



                // OneStoreCheck decides which banner call is used, and RankingWindowOff closes the
                // matching banner.
                if (OneStoreCheck.GetInstance()._OneStoreCheck == true)
                {
                    // 랭킹 창이 나오면 배너 광고를 보여준다.
                    IxtaVan.Syverio_AdsManager.GetInstance().BannerCreate();
                }
                else
                {
                    IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerCreate();
                }
            }
        }
    }

    // 랭킹UI Off
    public void RankingWindowOff()
    {
        // Both branches slide the ranking window a further -2000, from x 0 off to the left. From
        // the ready screen the coin panel also slides back up 900 and its completion runs
        // RankingWindowOff_End. From game over, the window's own completion runs
        // GameOver_RankingWindowOff_End.
        GUIManager.GetInstance().ButtonSoundPlay();
        // 현재 실행되는 방법은
        // 한곳에서 다른한곳으로 이동하는 방식

        if (GameOverWindowCheck == true)
        {

            // == 합류 순서 ==

            // 랭킹 창 이동 합류지점1
            CMoveBy CMB = _RankingWindow.GetComponent<CMoveBy>();

            CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
            CMB.clear();
            CMB.run();

            // 코인 UI Move Off
            CMoveBy _CMB = _Coin.GetComponent<CMoveBy>();

            _CMB.setting(Vector3.up * 900.0f, 0.22f);
            _CMB.clear();
            // The cleanup is attached to the coin move, so it runs when the 0.22-second coin slide
            // finishes.
            _CMB.addAtion(RankingWindowOff_End);
            _CMB.run();

            if(OneStoreCheck.GetInstance()._OneStoreCheck == true)
            {
                IxtaVan.Syverio_AdsManager.GetInstance().BannerShow(false);
            }
            else
            {
                IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerExit();
            }
        }
        else
        {
            // 랭킹 창 이동 합류지점1
            CMoveBy CMB = _RankingWindow.GetComponent<CMoveBy>();

            CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
            CMB.addAtion(GameOver_RankingWindowOff_End);
            CMB.run();
        }
    }

    /// <summary>
    /// Ready-screen close: removes the blur, hides the ranking and coin panels and shows _Redy
    /// again.
    /// </summary>
    void RankingWindowOff_End()
    {
        GUIManager.GetInstance().BlurOff();
        _RankingWindow.SetActive(false);

        _Coin.SetActive(false);
        _Redy.SetActive(true);

    }

    /// <summary>
    /// Game-over close: hides the ranking window and shows GUIManager's GameOverUI again, reversing
    /// GameOver_RankingWindowOn.
    /// </summary>
    void GameOver_RankingWindowOff_End()
    {
        _RankingWindow.SetActive(false);
        GUIManager.GetInstance().GameOverUI.SetActive(true);
    }





    // NickNameWindowOn
    void NickNameWindowOn()
    {
        // Uses the same slide as the ranking window but ends at height 200. RankingWindowOn calls
        // it when NetRank has no nickname.
        GUIManager.GetInstance().ButtonSoundPlay();
        _Redy.SetActive(false);
        _NickNameWindow.SetActive(true);

        // 위치 잡기
        _NickNameWindow.transform.localPosition = Vector3.up * 200.0f + Vector3.right * 2000.0f;

        CMoveBy CMB = _NickNameWindow.GetComponent<CMoveBy>();

        CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
        CMB.clear();
        CMB.run();
    }

    // NickNameWindowOff
    public void NickNameWindowOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        CMoveBy CMB = _NickNameWindow.GetComponent<CMoveBy>();

        CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
        CMB.addAtion(NickNameWindowOff_End);
        CMB.run();
    }

    /// <summary>
    /// Clears the label text, the UIInput value and both error texts so the next open starts empty,
    /// then hides the window and shows _Redy.
    /// </summary>
    void NickNameWindowOff_End()
    {
        GUIManager.GetInstance().BlurOff();
        _ErrorText1.SetActive(false);
        _ErrorText2.SetActive(false);
        _NickNameLabel.text = string.Empty;
        _NickNameLabel.GetComponent<UIInput>().value = string.Empty;
        _NickNameWindow.SetActive(false);
        _Redy.SetActive(true);
    }

    // 버튼 상태
    bool SetRanks(Ranks ranks)
    {
        // Returns true only when the tab actually changes, and repaints the buttons in that case.
        if (_PresentRank != ranks)
        {
            _PresentRank = ranks;
            SetButton();
            return true;
        }

        return false;
    }

    // 버튼 설정
    void SetButton()
    {
        // 버튼 전부 비활성 이미지
        for (int i = 0; i < _ButtonSprite.Length; i++)
        {
            // Every tab gets the unselected sprite and colour first, then the current one gets the
            // selected look.
            _ButtonSprite[i].spriteName = "button_3";
            _ButtonLabel[i].color = _ButtonLabelColor_NonSelect;
        }

        // 내가 한 버튼의 이미지만 활성화
        _ButtonSprite[(byte)_PresentRank].spriteName = "button_4";
        // The Ranks value cast to byte indexes both _ButtonSprite and _ButtonLabel, so both arrays
        // must follow the enum's order.
        _ButtonLabel[(byte)_PresentRank].color = _ButtonLabelColor_Select;
    }

    /// <summary>
    /// With no nickname, the game ranking button is disabled, the ranking button hidden and the
    /// nickname button shown; with a nickname, the reverse.
    /// </summary>
    public void SetRankingButton()
    {
        // 로그인하지 않은 상태
        if (_NetRank._NickName == null)
        {
            // 랭킹 버튼 끄기
            _GameRankingButton.isEnabled = false;
            _RankingButton.SetActive(false);
            _NickNameButton.SetActive(true);
        }
        // 로그인한 상태
        else
        {
            _GameRankingButton.isEnabled = true;
            _RankingButton.SetActive(true);
            _NickNameButton.SetActive(false);
        }
    }

    public bool isNickName()
    {
        if (_NetRank._NickName == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opened from game over, with the same network checks as RankingWindowOn. GameOverWindowCheck
    /// is false, so closing returns to GameOverUI. The reward window is turned off, the window
    /// slides from x 2000 to 0 at height 0, and no coin panel or banner is shown.
    /// </summary>
    public void GameOver_RankingWindowOn()
    {
        if ((Application.internetReachability != NetworkReachability.NotReachable) && NetCheckManager.GetInstance()._isNetCheck == true)
        {
            // Off 선입력
            _RewardWindow.SetActive(false);

            GUIManager.GetInstance().ButtonSoundPlay();

            ScoreTrigger = false;

            GameOverWindowCheck = false;

            // 랭킹 창 키기
            GUIManager.GetInstance().GameOverUI.SetActive(false);
            _RankingWindow.SetActive(true);
            SetDistance();
            SetView(Ranks.Distance);

            SetScore();

            // 위치 잡기
            _RankingWindow.transform.localPosition = Vector3.right * 2000.0f;

            CMoveBy CMB = _RankingWindow.GetComponent<CMoveBy>();

            CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
            CMB.clear();
            CMB.run();
        }
    }

    // 랭킹 창 인풋(이벤트 행동) 제한하기
    public void RankingWindowInput(bool trigger)
    {
        // Turns the listed colliders and the scroll panel off while a popup sits above the window,
        // and back on when it closes.
        for (int i = 0; i < _Inputs.Length; i++)
        {
            _Inputs[i].enabled = trigger;
        }

        _Scroll.panel.enabled = trigger;
    }

    /// <summary>
    /// Checks only reachability, not NetCheckManager. SetShow requests the reward list and its
    /// callback slides the popup in, while input under it stays blocked.
    /// </summary>
    public void SeasonDetailPopupOn()
    {
        // 여기서 넷 체크 필수
        if ((Application.internetReachability != NetworkReachability.NotReachable))
        {

            GUIManager.GetInstance().ButtonSoundPlay();

            _SeasonDetail_Popup.GetComponent<SeasonReward>().SetShow();

            RankingWindowInput(false);
        }
    }

    /// <summary>
    /// Input is restored at once. The popup slides off, then SeasonDetailPopupOffEnd shows the
    /// ranking window that SeasonReward hid when it opened.
    /// </summary>
    public void SeasonDetailPopupOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();

        RankingWindowInput(true);

        // SeasonDetail_Popup Move
        CMoveBy CMB = _SeasonDetail_Popup.GetComponent<CMoveBy>();

        CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
        CMB.addAtion(SeasonDetailPopupOffEnd);
        CMB.run();
    }

    void SeasonDetailPopupOffEnd()
    {
        _RankingWindow.SetActive(true);
        _SeasonDetail_Popup.SetActive(false);
    }

    public void RewardWindowOn(string name, string rank, int gem, int gold)
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        _Reward.RewardWindowOn(name, rank, gem, gold);
    }

    public void RewardWindowOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        _Reward.RewardWindowOff();
    }
}
