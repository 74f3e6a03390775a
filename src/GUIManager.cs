/*
 * Runs the game's screen flow: pause, game-over, character select, option, present, shop and
 * friend panels are shown and hidden by sliding them with CMoveBy moves, and each closing move
 * ends in a callback that deactivates the panel or reloads the "Game" scene. A three-state machine
 * driven from Update fades the camera Blur and a semi-transparent blind in and out behind any
 * overlay opened with BlurOn and closed with BlurOff. The in-game score lives only as the text of
 * PlayUI's ScoreLabel: setScore writes it and getScore parses it back for best and season records,
 * quests, ranking and analytics. Other managers are reached through their GetInstance singletons,
 * and GetInstance here gives them this one.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Phase of the blur/blind fade that Update advances each frame; BlurStop means nothing is
	/// animating.
	/// </summary>
	private enum BlurState
	{
		BlurIn,
		BlurOut,
		BlurStop
	}
	/// <summary>
	/// Starts at BlurStop, so no fade runs until BlurOn is called.
	/// </summary>
	private BlurState presentBlurState = BlurState.BlurStop;
	public GameObject GooglePlayButton;
	public GameObject GameCenterButton;
	public GameObject ReviewButton;
	/// <summary>
	/// Chooses in Start between showing ReviewButton (true) or GooglePlayButton (false).
	/// </summary>
	public bool OneStore;
	public GameObject RedyUI;
	public GameObject GameOverUI;
	public GameObject PlayUI;
	public GameObject SelectUI;
	public GameObject OptionUI;
	public GameObject RankingUI;	//랭킹
	public GameObject SellUI;
	public GameObject PresentUI;
	public GameObject GameWorld;	
	public GameObject PlayButton;
	public GameObject Gage_bar;	
	public GameObject StopButton;
	public GameObject mainCamera;
	public GameObject BlindObject;
	/// <summary>
	/// Cached from BlindObject in Awake; its alpha is the blind's opacity during the fade.
	/// </summary>
	private UISprite UIBlind;
	public GameObject Blind2Object;
	public GameObject Friend_Small;
	public CharacterSprite CSprite;
	public UIButton _AgainButton;
	public Review _Review;

	private SoundPlayer ButtonSound;
	
	/// <summary>
	/// Filled lazily by GetInstance from the scene.
	/// </summary>
	private static GUIManager instance;
	private GameManager GM;
	private Blur mBlur;
	/// <summary>
	/// Returns the cached instance, or on first use searches the scene for one; if none exists it
	/// logs an error and returns null, so callers before the object is loaded get null.
	/// </summary>
	public static GUIManager GetInstance() {
		if(!instance)
		{
			instance = (GUIManager)FindObjectOfType(typeof(GUIManager));
			if (!instance) 
			{
				Debug.LogError ("Singleton Error");
			}
		}
		return instance;
	}
	void Awake()
	{
		// Components are fetched once here, so GameWorld, mainCamera and BlindObject must be
		// assigned before Awake runs.
		GM = GameWorld.GetComponent<GameManager>();		
		mBlur = mainCamera.GetComponent<Blur>();
		UIBlind = BlindObject.GetComponent<UISprite>();
		ButtonSound = GetComponent<SoundPlayer>();
		
		// gameOver only builds its panel when GameOverUI is inactive, so it has to be inactive
		// again before a game over can show.
		GameOverUI.SetActive(true);
		OptionUI.SetActive(true);
	}
	void Start()
	{
		// GameCenterButton is hidden in both branches; only the Google Play and review buttons
		// depend on OneStore.
		if(OneStore)
		{
			GameCenterButton.SetActive(false);
			GooglePlayButton.SetActive(false);
			ReviewButton.SetActive(true);
		}
		else
		{
			GameCenterButton.SetActive(false);
			GooglePlayButton.SetActive(true);
			ReviewButton.SetActive(false);
		}
	}
	/// <summary>
	/// Fade progress shared by BlurIn and BlurOut: 0 is no blur, 3 is full blur, and the blind
	/// alpha is this value divided by 5, capped at 0.5.
	/// </summary>
	float InOutCount;	
	/// <summary>
	/// Sets iterations and alpha to zero and lets Update ramp them. InOutCount is not reset, so
	/// calling this during a fade-out resumes climbing from the current count instead of from 0.
	/// </summary>
	public void BlurOn()
	{
		mBlur.iterations = 0;
		mainCamera.GetComponent<Blur>().enabled = true;				
		UIBlind.alpha = 0;
		BlindObject.SetActive(true);
		presentBlurState = BlurState.BlurIn;
	}
	/// <summary>
	/// Only changes state; Update lowers the count and disables the blur and the blind once it
	/// reaches 0.
	/// </summary>
	public void BlurOff()
	{
		presentBlurState = BlurState.BlurOut;
	}
	/// <summary>
	/// Uses scaled Time.deltaTime, so while Time.timeScale is 0 the fade does not advance.
	/// </summary>
	void Update()
	{
		if(presentBlurState == BlurState.BlurIn)
		{
			// Rises by 10 per second, so 0 to 3 takes 0.3 s. At 0.16 s the count is 1.6,
			// iterations round to 2 and alpha is 0.32; alpha reaches its 0.5 cap at count 2.5.
			InOutCount += Time.deltaTime * 10;
			mBlur.iterations = Mathf.RoundToInt(InOutCount);
			UIBlind.alpha = Mathf.Clamp(InOutCount/5,0,0.5f);					
			// Clamps an overshoot from a long frame back to exactly 3 so a later fade-out starts
			// from a known value.
			if(InOutCount >= 3)
			{
				InOutCount = 3;					
				presentBlurState = BlurState.BlurStop;
			}
		}
		else if(presentBlurState == BlurState.BlurOut)
		{										
			InOutCount -= Time.deltaTime * 10;
			mBlur.iterations = Mathf.RoundToInt(InOutCount);
			UIBlind.alpha = Mathf.Clamp(InOutCount/5,0,0.5f);					
			// Blur and blind are turned off only at the end, so they stay visible while fading
			// out.
			if(InOutCount <= 0)
			{
				mainCamera.GetComponent<Blur>().enabled = false;				
				BlindObject.SetActive(false);
				InOutCount = 0;					
				presentBlurState = BlurState.BlurStop;
			}
		}
	}
	
	/// <summary>
	/// Resets the run's coin counter and loads the full-screen ad before GM.Play starts the run, so
	/// coins from an earlier run don't carry over.
	/// </summary>
	public void pushPlay()
	{
		IxtaVan.Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_Start ();
		CoinManager.GetInstance().ResetRunTimeCoin ();
		FullADCheck.GetInstance ().LoadFullAD ();
		RedyUI.SetActive(false);
		PlayUI.SetActive(true);
		GM.Play();		
	}
 	/// <summary>
 	/// Quest and stage results are recorded immediately, while the score label still holds this
 	/// run's score; the scene reload in retryCall happens only after the blind's 0.4 s move ends.
 	/// </summary>
 	public void pushRetry()
	{
		ButtonSoundPlay();
		BlurOff();
		// A fresh copy of the blind slides across the screen, and its completion callback is what
		// reloads the scene.
		GameObject Blind = (GameObject)Instantiate (Blind2Object);
		CMoveBy Blind_C = Blind.GetComponent<CMoveBy>();

		CMoveBy LanelC = GameOverUI.transform.FindChild ("Score_1").GetComponent<CMoveBy>();	
		
		Blind_C.setting(Vector3.left*15,0.4f);		
		Blind_C.addAtion (new CAtion.ation(retryCall));
		Blind_C.run();
		LanelC.setting(Vector3.left*2000,0.2f);
		// clear() is called before run() on the score panel but not on the new blind, whose only
		// queued callback is the one just added.
		LanelC.clear();
		LanelC.run();

		QuestCheck ();
		IxtaVan.Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_Restart ();
	}

	/// <summary>
	/// Feeds the run's results to quests: score to quest 0 and master quests 1, 2 and 10, perfect
	/// count to 3 and 7, run coins to quest 2 and master quests 5 and 6, and skill count to 8, 9,
	/// 11 and 12. Hook reports skills times ten, so 4 skills give 40.
	/// </summary>
	void QuestCheck()
	{
		QuestManager.GetInstance ().SetQuest (0, int.Parse (getScore ()));
		QuestManager.GetInstance ().SetMasterQuest (1, int.Parse (getScore ()));
		QuestManager.GetInstance ().SetMasterQuest (2, int.Parse (getScore ()));
		QuestManager.GetInstance ().SetMasterQuest (3, ComboManager.GetInstance ()._PerfectCount);
		QuestManager.GetInstance ().SetQuest (2, CoinManager.GetInstance ().GetRunTimeCoin());
		QuestManager.GetInstance ().SetMasterQuest (5, CoinManager.GetInstance ().GetRunTimeCoin());
		QuestManager.GetInstance ().SetMasterQuest (6, CoinManager.GetInstance ().GetRunTimeCoin());
		// Instantiated objects get Unity's "(Clone)" suffix, so these names match the spawned
		// character; at most one branch applies per run.
		if (GM.Character.name=="Flora(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (7, ComboManager.GetInstance ()._PerfectCount);
		}
		if (GM.Character.name=="Hook(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (8, ComboManager.GetInstance ()._SkillCount*10);
		}
		if (GM.Character.name=="Skull(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (9, ComboManager.GetInstance ()._SkillCount);
		}
		if (GM.Character.name=="Baba(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (10, int.Parse(getScore ()));
		}
		if (GM.Character.name=="Heath(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (11, ComboManager.GetInstance ()._SkillCount);
		}
		if (GM.Character.name=="Tolphine(Clone)")
		{
			QuestManager.GetInstance ().SetMasterQuest (12, ComboManager.GetInstance ()._SkillCount);
		}

		IxtaVan.Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_GatGEM (FairyManager.GetInstance ().GetGemCount ());
		// Strips the suffix for analytics: "Flora(Clone)" becomes "Flora".
		IxtaVan.Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_CharacterDistance (GM.Character.name.Replace ("(Clone)", string.Empty), GM.Character.GetComponent<PlayCharacter> ().Level, int.Parse (getScore ()));
		IxtaVan.Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_CharacterGold (GM.Character.name.Replace ("(Clone)",string.Empty), GM.Character.GetComponent<PlayCharacter> ().Level, CoinManager.GetInstance ().GetRunTimeCoin()); 
		// StageIndex is advanced by one before it is passed to SetStageClear.
		StageSelect.GetInstance ().SetStageClear (GameManager.GetInstance ().StageIndex + 1);
	}
	/// <summary>
	/// "0+0" is the value OffPresent writes after a present is claimed; with that value the retry
	/// state is set, and any other stored value selects the start state. Both paths then reload
	/// "Game".
	/// </summary>
	void retryCall()
	{
		if (Syverio_DataManager.Shard.Load_Data ("Present") == "0+0") {
			SceneManager.SManager.setRetryState ();				
		} else {
			SceneManager.SManager.setStartState ();
		}
		// Fully qualified because SceneManager in this project refers to a different class with an
		// SManager member.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Game");
	}
	/// <summary>
	/// Continues the current run after a game over: the score panel slides out and againCall hands
	/// control back to play.
	/// </summary>
	public void pushAgain()
	{
		Debug.Log ("pushAgain");
		ButtonSoundPlay();
		BlurOff();
		CMoveBy LanelC = GameOverUI.transform.FindChild ("Score_1").GetComponent<CMoveBy>();	
	
		LanelC.setting(Vector3.left*2000,0.2f);
		LanelC.addAtion(new CAtion.ation(againCall));
		LanelC.run();
		
		// Clears every animation trigger so the revived character starts idle rather than
		// replaying death or run.
		Animator anim = GameManager.GetInstance().PC.GetComponent<Animator>();
		anim.SetBool("Death_Trigger", false);
	    anim.SetBool("Jump_Trigger", false);
	    anim.SetBool("Run_Trigger", false);
	    anim.SetBool("Stop_Trigger", false);	
		// Places the character 0.73 units above the selected character's block, with its rotation
		// zeroed.
		GameManager.GetInstance().PC.transform.localPosition = GameManager.GetInstance().PalyCharacter[GameManager.GetInstance().CharacterIndex].transform.localPosition + Vector3.up * 0.73f;
        GameManager.GetInstance().PC.transform.localEulerAngles = Vector3.zero;
		// Removes the Stick under the current block so a new one can be built from the stick state
		// that againCall sets.
		GameObject.Destroy( GameManager.GetInstance().PresentBlock.GetComponentInChildren<Stick>().gameObject);		
	}

	/// <summary>
	/// The panel slid 2000 units left during pushAgain, so its position is reset to zero for the
	/// next gameOver offset.
	/// </summary>
	void againCall()
	{
		GameOverUI.SetActive(false);
		GameOverUI.transform.FindChild("Score_1").transform.localPosition = Vector3.zero;
		Debug.Log ("dddddd : "+GameOverUI.transform.localPosition);
		PlayUIShow();	
		GameManager.GetInstance().PresentState = GameManager.GameState.StickState;
		GameManager.GetInstance().inputPermit();
		GameManager.GetInstance().PC.SuperMod(false);
	}

	/// <summary>
	/// Toggles only the collider, so the button stays visible but ignores taps.
	/// </summary>
	public void StopButtonActive(bool trigger)
	{
		PlayUI.transform.FindChild("StopButton").GetComponent<BoxCollider>().enabled = trigger;
	}

	/// <summary>
	/// Does nothing if PlayUI is already hidden.
	/// </summary>
	public void PlayUIHide()
	{
		if(PlayUI.activeSelf==true)
		{
			StopButtonActive(false);
			// Each of these moves slides its element 800 units up over 0.2 s; PlayUIShow moves
			// them back down by the same amount.
			CMoveBy Gage_C = PlayUI.transform.FindChild("Gage").GetComponent<CMoveBy>();
			CMoveBy Coin_C = PlayUI.transform.FindChild("Coin_Gem").GetComponent<CMoveBy>();		
			CMoveBy LanelC = PlayUI.transform.FindChild("ScoreLabel").GetComponent<CMoveBy>();	
			CMoveBy StopButtonC = PlayUI.transform.FindChild("StopButton").GetComponent<CMoveBy>();			
			Gage_C.setting(Vector3.up*800,0.2f);
			Gage_C.clear();
			Gage_C.run();		
			Coin_C.setting(Vector3.up*800,0.2f);
			Coin_C.clear();
			Coin_C.run();
			LanelC.setting(Vector3.up*800,0.2f);
			LanelC.clear();
			LanelC.run();
			StopButtonC.setting(Vector3.up*800,0.2f);
			StopButtonC.clear();
			StopButtonC.run();
			// The friend face exists only while FriendOnTrigger is true, so the Find here cannot
			// miss when the flag is set.
			if(FriendOnTrigger == true)
			{
				CMoveBy FriendOnMove = PlayUI.transform.FindChild("Face_Small(Clone)").GetComponent<CMoveBy>();
				FriendOnMove.setting(Vector3.right * 600,0.1f);
				FriendOnMove.clear();
				FriendOnMove.run();
			}
			// Deactivating PlayUI waits 0.25 s so the 0.2 s slides finish first; Invoke runs on
			// scaled time.
			Invoke("playHideCall",0.25f);		
		}
	}
	/// <summary>
	/// Does nothing if PlayUI is already shown. It adds no offset of its own and relies on the last
	/// PlayUIHide having left each element 800 units up.
	/// </summary>
	public void PlayUIShow()
	{
		if(PlayUI.activeSelf==false)
		{
			// Activated first so the children's moves can run.
			PlayUI.SetActive(true);
			StopButtonActive(true);
			CMoveBy Gage_C = PlayUI.transform.FindChild("Gage").GetComponent<CMoveBy>();
			CMoveBy Coin_C = PlayUI.transform.FindChild("Coin_Gem").GetComponent<CMoveBy>();		
			CMoveBy LanelC = PlayUI.transform.FindChild("ScoreLabel").GetComponent<CMoveBy>();	
			CMoveBy StopButtonC = PlayUI.transform.FindChild("StopButton").GetComponent<CMoveBy>();			
			Gage_C.setting(Vector3.down*800,0.2f);
			Gage_C.clear();
			Gage_C.run();		
			Coin_C.setting(Vector3.down*800,0.2f);
			Coin_C.clear();
			Coin_C.run();
			LanelC.setting(Vector3.down*800,0.2f);
			LanelC.clear();
			LanelC.run();
			StopButtonC.setting(Vector3.down*800,0.2f);
			StopButtonC.clear();
			StopButtonC.run();
			if(FriendOnTrigger == true)
			{
				CMoveBy FriendOnMove = PlayUI.transform.FindChild("Face_Small(Clone)").GetComponent<CMoveBy>();
				FriendOnMove.setting(Vector3.left * 600,0.1f);
				FriendOnMove.clear();
				FriendOnMove.run();
			}
		}
	}
	
	void playHideCall()
	{
		PlayUI.SetActive(false);
	}
	
	/// <summary>
	/// Runs only if GameOverUI is inactive, so a second call during a game over is ignored.
	/// </summary>
	public void gameOver()
	{
		if(GameOverUI.activeSelf==false)
		{
            Transform OverPanal = GameOverUI.transform.FindChild("Score_1");
			// Shows either the review prompt or a full-screen ad, never both.
			_Review.ReviewCheck();
			if(_Review.isReview)
			{		
				_Review.ReviewWindowOn();						
			}
			else
			{
				FullADCheck.GetInstance ().ShowFullAD();
			}
			
			FairyManager.GetInstance ().BuffAllStop();

			// The sprite is chosen by name, "GameOver_" followed by the character's DeathData.
			GameOverUI.transform.FindChild("Score_1").FindChild("Name").FindChild("GameOver_Sprite").GetComponent<UISprite>().spriteName = "GameOver_"+GameManager.GetInstance().PC.DeathData;
			// Again is offered only while _AgainCount is 0.
			if (GameManager.GetInstance ()._AgainCount == 0) {
				_AgainButton.isEnabled = true;				
			} else {				
				_AgainButton.isEnabled = false;
			}
			// The panel is pushed 2000 units right before activation and the move of -2000 over
			// 0.2 s slides it back to its resting spot.
			OverPanal.localPosition += Vector3.right*2000;
			GameOverUI.SetActive(true);
			CMoveBy LanelC = OverPanal.GetComponent<CMoveBy>();	
			LanelC.setting(new Vector3(-2000,0,0),0.2f);
			LanelC.clear();
			LanelC.run();
			BlurOn();
			// The score label is read here before PlayUI is reset, and the same value feeds the
			// best, season and ranking updates below.
			OverPanal.FindChild("PresentScore").GetComponent<UILabel>().text = getScore () +"M";
			SetBestScore();
			SetBestCombo();
			SetSeasonScore();	
			SetSeasonCombo ();	
			OverPanal.FindChild("GetGold").GetComponent<UILabel>().text =CoinManager.GetInstance().GetRunTimeCoin ().ToString();
			OverPanal.FindChild("GetGem").GetComponent<UILabel>().text =FairyManager.GetInstance().GetGemCount ().ToString();
			// Sends the character index, the score parsed from the label and the max combo to the
			// ranking component.
			RankingUI.GetComponent<NetRank>().UpdateClick(GameManager.GetInstance().CharacterIndex,int.Parse(getScore()), ComboManager.GetInstance()._MaxCombo);				
		}
	}
	/// <summary>
	/// A missing stored best counts as "0". A higher score is saved and the new-record marker
	/// (child 0 of PresentScore) is shown; a tie keeps the old best. With a best of "120" and a
	/// score of "150", "150" is saved and displayed.
	/// </summary>
	void SetBestScore()
	{
		string BestScore = Syverio_DataManager.Shard.Load_Data ("BestScore");
		if (BestScore == null) {
			BestScore = "0";
		}
		if (int.Parse(BestScore) < int.Parse (getScore())) {
			Syverio_DataManager.Shard.Save_Data ("BestScore", getScore ());
			GameOverUI.transform.FindChild ("Score_1").FindChild ("PresentScore").GetChild (0).gameObject.SetActive (true);
			GameOverUI.transform.FindChild ("Score_1").FindChild ("BestScore").GetComponent<UILabel> ().text = getScore ();

		} else {
			GameOverUI.transform.FindChild ("Score_1").FindChild ("PresentScore").GetChild (0).gameObject.SetActive (false);
			GameOverUI.transform.FindChild ("Score_1").FindChild ("BestScore").GetComponent<UILabel> ().text = BestScore;			
		}	
	}
	/// <summary>
	/// Same rule as SetBestScore, applied to ComboManager's _MaxCombo with no new-record marker.
	/// </summary>
	void SetBestCombo()
	{
		string BestCombo = Syverio_DataManager.Shard.Load_Data ("BestCombo");
		if (BestCombo == null) {
			BestCombo = "0";
		}
		if (int.Parse(BestCombo) < ComboManager.GetInstance ()._MaxCombo) {
			Syverio_DataManager.Shard.Save_Data ("BestCombo", ComboManager.GetInstance ()._MaxCombo.ToString ());
			GameOverUI.transform.FindChild ("Score_1").FindChild ("BestCombo").GetComponent<UILabel> ().text = ComboManager.GetInstance ()._MaxCombo.ToString ();

		} else {
			GameOverUI.transform.FindChild ("Score_1").FindChild ("BestCombo").GetComponent<UILabel> ().text = BestCombo;			
		}		
	}
	/// <summary>
	/// The season record is updated only when the device is reachable, the net check passed and
	/// Ranking reports a nickname; otherwise the "_Not" label replaces the value. With no
	/// reachability at all neither label is touched, so both keep their previous visibility.
	/// </summary>
	void SetSeasonScore()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {		
			if (NetCheckManager.GetInstance ()._isNetCheck) {
				if (Ranking.GetInstance ().isNickName ()) {				
					string SeasonScore = Syverio_DataManager.Shard.Load_Data ("SeasonScore");
					if (SeasonScore == null) {
						SeasonScore = "0";
					}
					if (int.Parse(SeasonScore) < int.Parse (getScore())) {
						Syverio_DataManager.Shard.Save_Data ("SeasonScore", getScore ());
						GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore").GetComponent<UILabel> ().text = getScore ();

					} else {
						GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore").GetComponent<UILabel> ().text = SeasonScore;			
					}
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore").gameObject.SetActive (true);
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore_Not").gameObject.SetActive (false);
				}	
				else{
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore").gameObject.SetActive (false);
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore_Not").gameObject.SetActive (true);
				}		
			}else{
				GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore").gameObject.SetActive (false);
				GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonScore_Not").gameObject.SetActive (true);
			}
		}	
	}
	/// <summary>
	/// Mirrors SetSeasonScore for the max combo under the "SeasonCombo" key.
	/// </summary>
	void SetSeasonCombo()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {		
			if (NetCheckManager.GetInstance ()._isNetCheck) {
				if (Ranking.GetInstance ().isNickName ()) {				
					string SeasonCombo = Syverio_DataManager.Shard.Load_Data ("SeasonCombo");
					if (SeasonCombo == null) {
						SeasonCombo = "0";
					}
					if (int.Parse(SeasonCombo) < ComboManager.GetInstance()._MaxCombo) {
						Syverio_DataManager.Shard.Save_Data ("SeasonCombo", ComboManager.GetInstance()._MaxCombo.ToString ());
						GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo").GetComponent<UILabel> ().text = ComboManager.GetInstance()._MaxCombo.ToString ();

					} else {
						GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo").GetComponent<UILabel> ().text = SeasonCombo;			
					}
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo").gameObject.SetActive (true);
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo_Not").gameObject.SetActive (false);
				}	
				else{
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo").gameObject.SetActive (false);
					GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo_Not").gameObject.SetActive (true);
				}		
			}else{
				GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo").gameObject.SetActive (false);
				GameOverUI.transform.FindChild ("Score_1").FindChild ("SeasonCombo_Not").gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Writes "0" to both season keys, so the next game over shows any positive result as a new
	/// season record.
	/// </summary>
	public void SeasonReset()
	{
		Syverio_DataManager.Shard.Save_Data ("SeasonScore", "0");
		Syverio_DataManager.Shard.Save_Data ("SeasonCombo", "0");
	}
	void adButtonMove()
	{
		CMoveBy adC = GameOverUI.transform.FindChild("Score_1").FindChild("Score_2").FindChild("AD").GetComponent<CMoveBy>();				
		adC.setting(Vector3.down*830,0.2f);
		adC.clear();
		adC.run();
	}
	public void setScore(float score)
	{
        // Rounds to whole units and removes grouping commas: 12345.6 becomes "12,346", then
        // "12346M". The invariant culture keeps the separator a comma, so the Replace works on
        // every device locale.
        PlayUI.transform.FindChild ("ScoreLabel").GetComponent<UILabel> ().text = score.ToString ("N0", System.Globalization.CultureInfo.InvariantCulture).Replace(",", string.Empty)+"M";	           
	}
	/// <summary>
	/// Turns "12346M" back into "12346". Callers int.Parse this, which relies on setScore having
	/// written no separators or decimals.
	/// </summary>
	string getScore()
	{
		return PlayUI.transform.FindChild ("ScoreLabel").GetComponent<UILabel> ().text.Replace ("M", string.Empty);
	}
	public void setGage(float gage)
	{
		Gage_bar.GetComponent<GageBar>().setGage(gage);
	}
		
	/// <summary>
	/// Input is banned while the pause animation plays; stopCall permits it again once the stop
	/// button has moved 530 units right.
	/// </summary>
	public void pushStop()
	{
		ButtonSoundPlay();
		GM.inputBan();
		BlurOn();
		if(FriendOnTrigger == true)
		{
			CMoveBy FriendOffMove = PlayUI.transform.FindChild("Face_Small(Clone)").GetComponent<CMoveBy>();
			FriendOffMove.setting(Vector3.right * 600,0.1f);
			FriendOffMove.clear();
			FriendOffMove.run();
		}

		CMoveBy MovingStatic = PlayUI.transform.FindChild("StopButton").GetComponent<CMoveBy>();				
		MovingStatic.setting(new Vector3(530,0,0),0.25f);
		// The callback is queued before run(), so stopCall fires when this 0.25 s move ends.
		MovingStatic.addAtion(new CAtion.ation(stopCall));

		Transform StopWindow = PlayUI.transform.FindChild("StopWindow");
		// Starts the pause window at (2000, -139); the -2000 move brings it to (0, -139).
		StopWindow.localPosition = new Vector3(0,-139,0) + Vector3.right*2000;
		StopWindow.gameObject.SetActive(true);
		CMoveBy BackWindow = StopWindow.GetComponent<CMoveBy>();		
		BackWindow.setting(new Vector3(-2000,0,0),0.2f);

		MovingStatic.run();
		BackWindow.run();
	}
	/// <summary>
	/// Freezes the game with Time.timeScale 0 after the animation, then re-permits input so the
	/// pause window's buttons respond.
	/// </summary>
	void stopCall()
	{
		Transform friend = PlayUI.transform.FindChild("Face_Small(Clone)");
		if(friend != null)
		{friend.gameObject.SetActive(false);}
		FairyManager.GetInstance().BuffAllStop();
		Time.timeScale = 0f;
		
		// SendMessage calls stopGame on every component of GameWorld that defines it.
		GameWorld.SendMessage("stopGame");			
		StopButton.SetActive(false);
		GM.inputPermit();
	}
	/// <summary>
	/// Restores Time.timeScale before BlurOff so the scaled-time fade-out can advance.
	/// </summary>
	public void pushBack()
	{
		ButtonSoundPlay();
		FairyManager.GetInstance().ReStartBuff();
		Time.timeScale = 1f;
		GameWorld.SendMessage("restartGame");
		if(FriendOnTrigger == true)
		{
			CMoveBy FriendOnMove = PlayUI.transform.FindChild("Face_Small(Clone)").GetComponent<CMoveBy>();
			FriendOnMove.gameObject.SetActive(true);
			FriendOnMove.setting(Vector3.left * 600,0.1f);
			FriendOnMove.clear();
			FriendOnMove.run();
		}

		BlurOff();
		StopButton.SetActive(true);
		CMoveBy MovingStatic = PlayUI.transform.FindChild("StopButton").GetComponent<CMoveBy>();		

		MovingStatic.setting(new Vector3(-530,0,0),0.25f);
		MovingStatic.addAtion(new CAtion.ation(backCall));
		// Blocked until backCall so the stop button can't be tapped again mid-slide.
		MovingStatic.GetComponent<BoxCollider>().enabled = false;

		Transform StopWindow = PlayUI.transform.FindChild("StopWindow");
		StopWindow.gameObject.SetActive(true);
		CMoveBy BackWindow = StopWindow.GetComponent<CMoveBy>();		
		// The window is not repositioned first, so it slides from (0, -139) to (-2000, -139).
		BackWindow.setting(new Vector3(-2000,0,0),0.2f);
		
		MovingStatic.run();
		BackWindow.run();
	}
	void backCall()
	{
		PlayUI.transform.FindChild ("StopButton").GetComponent<BoxCollider> ().enabled = true;
		PlayUI.transform.FindChild ("StopWindow").gameObject.SetActive (false);
		// Adding 2000 returns the window to (0, -139), which pushStop then offsets again.
		PlayUI.transform.FindChild ("StopWindow").localPosition = PlayUI.transform.FindChild ("StopWindow").localPosition + Vector3.right * 2000;

	}
   /// <summary>
   /// Places each element off-screen at an absolute position, then slides it in. The back button
   /// goes from (1285, 1305) to (785, 1305); the coin bar goes from (-490, 2400) to (-490, 1500);
   /// SelectCall then raises the panel 3000 units after the coin bar's 0.22 s move.
   /// </summary>
   public void pushSelect()
   {
		ButtonSound.Play ();
		RedyUI.SetActive (false);
		Transform SelectBackButton = SelectUI.transform.FindChild("SelectBackButton");
		Transform CoinGem = SelectUI.transform.FindChild("Coin_Gem");
		Transform SelectPanel = SelectUI.transform.FindChild ("CharacterPanel");
				
		// Stays disabled until SelectEnd, after the panel has finished arriving.
		SelectBackButton.GetComponent<BoxCollider>().enabled = false;
		SelectBackButton.localPosition = new Vector3(785,1305,0)+Vector3.right*500;
		CoinGem.localPosition = new Vector3(-490,1500,0)+Vector3.up*900;
		SelectPanel.localPosition = new Vector3(0,643,0)+Vector3.down*3000;

		CMoveBy BackCharacter = SelectBackButton.GetComponent<CMoveBy>();				
		CMoveBy Coin = CoinGem.GetComponent<CMoveBy>();		
		BackCharacter.setting(Vector3.left*500,0.2f);
		Coin.setting(Vector3.down*900,0.22f);
		Coin.addAtion(new CAtion.ation(SelectCall));
		// Runs after the panel's y offset of -3000 and keeps that y, changing only x.
		SelectPanelSet ();
		BackCharacter.clear();
		BackCharacter.run();
		Coin.run();
		BlurOn();
		
		SelectUI.SetActive(true);

		// Which banner is created depends on OneStoreCheck; pushSelectBack and pushOptionExit hide
		// or close the same banner.
		if (OneStoreCheck.GetInstance ()._OneStoreCheck) {
			IxtaVan.Syverio_AdsManager.GetInstance ().BannerCreate ();
		}
		else{
			IxtaVan.Syverio_AdsManager.GetInstance ().FaceBookBannerCreate();
		}
   }
	/// <summary>
	/// Scrolls the character panel to the saved character, treating a missing key as "0". With "2"
	/// and a cellWidth of 200, the panel's x becomes -400 and its clipOffset x becomes 400, so the
	/// clip window follows the moved content.
	/// </summary>
	void SelectPanelSet()
	{
		Transform SelectPanel = SelectUI.transform.FindChild ("CharacterPanel");
		UIPanel panel = SelectPanel.GetComponent<UIPanel> ();
		UIGrid SelectGrid = SelectPanel.GetComponent<UIGrid>();		
		string CI = Syverio_DataManager.Shard.Load_Data ("Character");
		if (CI == null) {
			CI = "0";
		}
		SelectPanel.localPosition = new Vector3 (int.Parse (CI) * SelectGrid.cellWidth * -1, SelectPanel.localPosition.y, SelectPanel.localPosition.z);
		panel.clipOffset = new Vector2 (int.Parse(CI) * SelectGrid.cellWidth, panel.clipOffset.y);
	}
	void SelectCall()
	{
		CMoveBy Panel = SelectUI.transform.FindChild("CharacterPanel").GetComponent<CMoveBy>();		
		Panel.setting(Vector3.up*3000,0.2f);
		Panel.addAtion(new CAtion.ation(SelectEnd));
		Panel.run();
	}
	void SelectEnd()
	{
		SelectUI.transform.FindChild("SelectBackButton").GetComponent<BoxCollider>().enabled = true;
	}
	/// <summary>
	/// Re-enables snapping to a child; pushSelectBack disables it before the panel slides out.
	/// </summary>
	void CenterOn()
	{
		SelectUI.transform.FindChild("CharacterPanel").GetComponent<UICenterOnChild>().enabled = true;
	}
	void CenterOff()
	{
		SelectUI.transform.FindChild("CharacterPanel").GetComponent<UICenterOnChild>().enabled = false;
	}
	/// <summary>
	/// Slides each element out by the reverse of its entry move; SelectBackCall runs when the
	/// panel's 0.25 s move ends.
	/// </summary>
	public void pushSelectBack()
	{
		ButtonSound.Play ();
		Transform CharacterBack = SelectUI.transform.FindChild("SelectBackButton");
		Transform Coin = SelectUI.transform.FindChild("Coin_Gem");
		Transform SelectPanel = SelectUI.transform.FindChild("CharacterPanel");

		CMoveBy SelectbackC = CharacterBack.GetComponent<CMoveBy>();
		CMoveBy CoinC = Coin.GetComponent<CMoveBy>();
		CMoveBy PanelC = SelectPanel.GetComponent<CMoveBy>();
		
		SelectbackC.setting(Vector3.right*500,0.2f);
		CoinC.setting(Vector3.up*900,0.2f);
		PanelC.setting(Vector3.down*3000,0.25f);
		PanelC.addAtion(new CAtion.ation(SelectBackCall));
		SelectPanel.GetComponent<UICenterOnChild>().enabled = false;
		
		SelectbackC.clear();
		SelectbackC.run();
		CoinC.clear();
		CoinC.run();
		PanelC.run();
		BlurOff();
		if (OneStoreCheck.GetInstance ()._OneStoreCheck) {
			IxtaVan.Syverio_AdsManager.GetInstance ().BannerShow (false);
		} else {
			IxtaVan.Syverio_AdsManager.GetInstance ().FaceBookBannerExit ();
		}
	}

	/// <summary>
	/// Undoes the exit moves while SelectUI is inactive, putting the elements back at their resting
	/// positions.
	/// </summary>
	void SelectBackCall()
	{
		RedyUI.SetActive(true);

		SelectUI.SetActive(false);
		CenterOn();
		Transform CharacterBack = SelectUI.transform.FindChild("SelectBackButton");
		Transform Coin = SelectUI.transform.FindChild("Coin_Gem");
		Transform SelectPanel = SelectUI.transform.FindChild("CharacterPanel");
		CharacterBack.localPosition = CharacterBack.localPosition + Vector3.left*500;
		Coin.localPosition = Coin.localPosition + Vector3.down*900;
		SelectPanel.localPosition = SelectPanel.localPosition + Vector3.up*3000;
	}
	/// <summary>
	/// Reached from the paused state, so Time.timeScale is restored to 1 before the blind and
	/// PlayUI start moving.
	/// </summary>
	public void pushOptionHome()
	{
		ButtonSoundPlay();
		Time.timeScale = 1;
		BlurOff();

		GameObject Blind = (GameObject)Instantiate (Blind2Object);
		CMoveBy Blind_C = Blind.GetComponent<CMoveBy>();

		// Here PlayUI as a whole slides away, since the game-over panel isn't showing.
		CMoveBy LanelC = PlayUI.GetComponent<CMoveBy>();
		
		Blind_C.setting(Vector3.left*15,0.4f);		
		Blind_C.addAtion (new CAtion.ation(homeCall));
		LanelC.setting(new Vector3(-2000,0,0),0.2f);
		LanelC.clear();
		Blind_C.run();
		LanelC.run();
		QuestCheck ();	
	}
	/// <summary>
	/// Same sequence as pushRetry, except that homeCall always chooses the start state.
	/// </summary>
	public void pushHome()
	{
		ButtonSoundPlay();
		BlurOff();

		GameObject Blind = (GameObject)Instantiate (Blind2Object);
		CMoveBy Blind_C = Blind.GetComponent<CMoveBy>();

		CMoveBy LanelC = GameOverUI.transform.FindChild ("Score_1").GetComponent<CMoveBy>();	
		
		Blind_C.setting(Vector3.left*15,0.4f);		
		Blind_C.addAtion (new CAtion.ation(homeCall));
		Blind_C.run();
		LanelC.setting(Vector3.left*2000,0.2f);
		LanelC.clear();
		LanelC.run();

		QuestCheck ();
	}
	void homeCall()
	{
		SceneManager.SManager.setStartState ();
		Application.LoadLevel("Game");
	}
	
	public void pushRanking() //랭킹
	{
		ButtonSoundPlay ();
		RankingUI.SetActive (true);
	}	
	/// <summary>
	/// Restores GM.Score from the label so the run continues from the displayed distance, then
	/// returns to the stick state.
	/// </summary>
	void Resurrection()
	{
		GM.Score = float.Parse (getScore ());
		GM.inputPermit();
		GM.PC.SuperMod(false);
		GameOverUI.SetActive(false);
		// Moves the whole GameOverUI 2000 units right, not only its Score_1 panel.
		GameOverUI.transform.localPosition = GameOverUI.transform.localPosition + Vector3.right*2000;
		GM.PresentState = GameManager.GameState.StickState;
	}
	/// <summary>
	/// Offsets the present window 2000 units right, then slides it back by the same amount.
	/// </summary>
	public void OnPresent()
	{
		BlurOn();
		PresentUI.SetActive(true);
		GameObject Present = PresentUI.transform.FindChild("Present").gameObject;
		Present.transform.localPosition = Present.transform.localPosition + Vector3.right*2000;
		CMoveBy Present_C = Present.GetComponent<CMoveBy>();
		Present_C.setting (new Vector3 (-2000, 0, 0), 0.2f);
		Present_C.clear();
		Present_C.run();
	}
	public void OffPresent()
	{
		ButtonSoundPlay();
		BlurOff();
		CMoveBy Present_C = PresentUI.transform.FindChild("Present").GetComponent<CMoveBy>();
		Present_C.setting (new Vector3 (-2000, 0, 0), 0.2f);
		Present_C.addAtion(new CAtion.ation(OffPresentCall));
		Present_C.run();

		// The stored value has the form "a+b"; "3+50" would call GetPresent(3, 50).
		string[] Set = Syverio_DataManager.Shard.Load_Data ("Present").Split('+');

		// Reset to "0+0" before the reward is handed out, so retryCall then picks the retry state.
		Syverio_DataManager.Shard.Save_Data("Present","0+0");
		PresentUI.GetComponent<PresentWindow>().GetPresent(int.Parse(Set[0]),int.Parse(Set[1]));		
	}
	/// <summary>
	/// After the exit move the window sits 2000 units left, so adding 2000 puts it back at its
	/// resting position.
	/// </summary>
	void OffPresentCall()
	{
		GameObject Present = PresentUI.transform.FindChild("Present").gameObject;
		Present.transform.localPosition = Present.transform.localPosition + Vector3.right*2000;

		PresentUI.SetActive(false);
		RedyUI.SetActive(true);
	}

	public void pushOption()
	{
		ButtonSound.Play ();
		BlurOn();
		RedyUI.SetActive(false);
		OptionUI.SetActive(true);

		GameObject Option = OptionUI.transform.FindChild("Option").gameObject;
		// Like the pause window, the option panel starts at (2000, -139) and slides to (0, -139).
		Option.transform.localPosition = new Vector3(0,-139,0) + Vector3.right*2000;
		CMoveBy Option_C = Option.GetComponent<CMoveBy>();
		Option_C.setting (new Vector3 (-2000, 0, 0), 0.2f);
		Option_C.clear();
		Option_C.run();
		if (OneStoreCheck.GetInstance ()._OneStoreCheck) {
			IxtaVan.Syverio_AdsManager.GetInstance ().BannerCreate ();
		
		} else {
			IxtaVan.Syverio_AdsManager.GetInstance ().FaceBookBannerCreate ();
		}
	}

	public void pushOptionExit()
	{
		ButtonSound.Play ();
		BlurOff();
		CMoveBy Option_C = OptionUI.transform.FindChild("Option").GetComponent<CMoveBy>();
		Option_C.setting (new Vector3 (-2000, 0, 0), 0.2f);
		Option_C.addAtion(new CAtion.ation(OptionExitCall));
		Option_C.run();
		if (OneStoreCheck.GetInstance ()._OneStoreCheck) {
			IxtaVan.Syverio_AdsManager.GetInstance ().BannerShow (false);
		} else {
			IxtaVan.Syverio_AdsManager.GetInstance ().FaceBookBannerExit ();
		}
	}
	void OptionExitCall()
	{
		GameObject Option = OptionUI.transform.FindChild("Option").gameObject;
		Option.transform.localPosition = Option.transform.localPosition + Vector3.right*2000;
		OptionUI.SetActive(false);
		RedyUI.SetActive(true);
	}
public void pushRankExit( )
	{
		ButtonSound.Play ();
		RankingUI.SetActive(false);
	}
	/// <summary>
	/// Shows at most one friend face. It picks the first friend in list order whose score is above
	/// GM.Score: with scores 100, 250 and 400 and GM.Score 180 it picks 250. If the last friend
	/// scores below GM.Score the rank becomes -1; if it ties, the loop ends at Count. An empty list
	/// leaves the rank at 0, so nothing is shown in any of these cases.
	/// </summary>
	public void FriendOn()
	{
		if(FriendOnTrigger == false)
		{
			int PresentRank;		
			for( PresentRank = 0;  PresentRank <  GM.FriendList.Count ;PresentRank++)
			{	
				if(float.Parse(GM.FriendList[PresentRank].Score) > GM.Score)
				{					
					break;
				}
				if(GM.FriendList.Count-1 == PresentRank)
				{
					if(float.Parse(GM.FriendList[PresentRank].Score) < GM.Score)
					{
						PresentRank = -1;
						break;
					}
				}
			}
			
			
			if(PresentRank != -1 && PresentRank < GM.FriendList.Count)
			{
				// The texture is set on the template before copying so the clone inherits it.
				UITexture Photo = Friend_Small.transform.GetChild(0).GetComponent<UITexture>();
		
				Photo.mainTexture = GM.FriendList [PresentRank].Photo.texture;
				
				GameObject Face_Small = (GameObject)GameObject.Instantiate(Friend_Small) ;
				
				Face_Small.transform.parent = PlayUI.transform;
				Face_Small.transform.localScale = new Vector3(1,1,1);   
				// Spawns at x 1380 and slides 600 left to 780.
				Face_Small.transform.localPosition = Vector3.right*1380;
				Face_Small.transform.FindChild("Score").GetComponent<UILabel>().text = GM.FriendList [PresentRank].Score+"M";
				CMoveBy FriendOnMove = Face_Small.GetComponent<CMoveBy>();
				FriendOnMove.setting(Vector3.left *600,0.2f);
				FriendOnMove.clear();
				FriendOnMove.run();
				
				FriendOnTrigger = true;			
			}
		}
	}
	public void FriendOff()
	{
		if(FriendOnTrigger == true)
		{
			// Located by global name, which works because only one clone exists while the flag is
			// set.
			CMoveBy FriendOnMove = GameObject.Find("Face_Small(Clone)").GetComponent<CMoveBy>();
			FriendOnMove.setting(Vector3.right *600,0.2f);
			FriendOnMove.addAtion(new CAtion.ation(deletFriend));
			FriendOnMove.run();
		}
	}
	/// <summary>
	/// Clearing the flag lets FriendOn show a face again.
	/// </summary>
	void deletFriend()
	{
		Destroy(GameObject.Find("Face_Small(Clone)").gameObject);
		FriendOnTrigger = false;
	}
	bool FriendOnTrigger = false;	
	public void pushGold()
	{
		ButtonSound.Play ();
		// Shop input is blocked while the coin panel is open and restored in pushGoldExit_End.
		SellUI.transform.GetComponentInChildren<ShopWindow>().InputActive(false);
		GameObject Coin_Sell = SellUI.transform.FindChild("Coin_Sell").gameObject;
		// Starts at (2000, -285) and slides to (0, -285); the exit move continues to (-2000,
		// -285), and pushGold resets the position absolutely each time.
		Coin_Sell.transform.localPosition = Vector3.down*285 + Vector3.right*2000;
		Coin_Sell.SetActive(true);
		CMoveBy Coin_SellC = Coin_Sell.GetComponent<CMoveBy>();
		Coin_SellC.setting(Vector3.left*2000,0.2f);
		Coin_SellC.clear();
		Coin_SellC.run();
		
	}
	public void pushGoldExit()
	{
		ButtonSound.Play ();
		GameObject Coin_Sell = SellUI.transform.FindChild("Coin_Sell").gameObject;
		CMoveBy Coin_SellC = Coin_Sell.GetComponent<CMoveBy>();
		Coin_SellC.setting(Vector3.left*2000,0.2f);
		Coin_SellC.addAtion(new CAtion.ation(pushGoldExit_End));
		Coin_SellC.run();
	}
	void pushGoldExit_End()
	{
		SellUI.transform.FindChild("Coin_Sell").gameObject.SetActive(false);
		SellUI.transform.GetComponentInChildren<ShopWindow>().InputActive(true);
	}
	/// <summary>
	/// Same as pushGold for the gem panel.
	/// </summary>
	public void pushGem()
	{
		ButtonSound.Play ();
		SellUI.transform.GetComponentInChildren<ShopWindow>().InputActive(false);
		GameObject Gem_Sell = SellUI.transform.FindChild("Gem_Sell").gameObject;
		Gem_Sell.transform.localPosition = Vector3.down*285 + Vector3.right*2000;
		Gem_Sell.SetActive(true);
		CMoveBy Gem_SellC = Gem_Sell.GetComponent<CMoveBy>();
		Gem_SellC.setting(Vector3.left*2000,0.2f);
		Gem_SellC.clear();
		Gem_SellC.run();
	}
	public void pushGemExit()
	{
		ButtonSound.Play ();
		GameObject Gem_Sell = SellUI.transform.FindChild("Gem_Sell").gameObject;
		CMoveBy Gem_SellC = Gem_Sell.GetComponent<CMoveBy>();
		Gem_SellC.setting(Vector3.left*2000,0.2f);
		Gem_SellC.addAtion(new CAtion.ation(pushGemExit_End));
		Gem_SellC.run();
	}
	void pushGemExit_End()
	{
		SellUI.transform.FindChild("Gem_Sell").gameObject.SetActive(false);
		SellUI.transform.GetComponentInChildren<ShopWindow>().InputActive(true);
	}
	
	public void ButtonSoundPlay()
	{
		ButtonSound.Play();
	}
	
	public void ShowAchivement()
	{
		ButtonSoundPlay ();
		IxtaVan.Syverio_AdsManager.GetInstance ().ShowAchivement ();	
	}
}
