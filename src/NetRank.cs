/*
 * Talks to a ranking server to register a nickname, fetch score and combo leaderboards, submit
 * results and claim rewards, and writes the replies into the Ranking component on the same object.
 * Each request method builds a NeedData with a post name and form fields encrypted by SEED with
 * ISingle.SeedKey, sets a callback and passes it to ISingle.POST. The callback decrypts the reply
 * with the same key, maps the JSON with LitJson and changes the UI only for the state strings it
 * expects. _NickName is the shared identity: Awake loads it, every request sends it as userid, a
 * successful registration saves it and an AlreadyID reply clears it.
 */
using UnityEngine;
using System;

using CalsaRa;
using static CalsaRa.Post;
using static CalsaRa.Http;

using LitJson;

public class NetRank : MonoBehaviour 
{
    /// <summary>
    /// Every reply handler writes into this component, so the GameObject must carry a Ranking.
    /// </summary>
    private Ranking _RankUI;
    
    /// <summary>
    /// Null or empty means no name is registered, and UpdateClick then submits nothing.
    /// </summary>
    public string _NickName = string.Empty;

    void Awake()
    {
        _RankUI = GetComponent<Ranking>();

        // Restores the name that MakeIDRequest saved after an earlier accepted registration, so a
        // returning player keeps the same userid.
        _NickName = Syverio_DataManager.Shard.Load_Data("NickName");
    }

    // 닉네임 만들기
    public void SetNickName(string name)
    {
        // Stored before the request so that MakeIDClick sends it and MakeIDRequest can persist it
        // on success.
        _NickName = name;
        MakeIDClick();
    }

    /// <summary>
    /// Sends the nickname together with GameManager's current character index; the reply is handled
    /// by MakeIDRequest.
    /// </summary>
    public void MakeIDClick()
    {
        NeedData md = new NeedData();

        md.mPostName = "MakeID";
        md.mWWWForm.AddField("userid", SEED.Encrypt(_NickName, ISingle.SeedKey));
        md.mWWWForm.AddField("playcharacter", SEED.Encrypt(GameManager.GetInstance().CharacterIndex.ToString(), ISingle.SeedKey));
        md.mRequest = MakeIDRequest;

        ISingle.POST(md);
    }

    public void MakeIDRequest(string data)
    {
        try
        {
            PT_MakeID result = JsonMapper.ToObject<PT_MakeID>(SEED.Decrypt(data, ISingle.SeedKey));
            // Set as soon as the reply parses, whatever state it reports.
            _RankUI._NickNameInput = true;

            // Any state other than Success or AlreadyID changes nothing beyond the flag above.
            if (result._STATE == "Success")
            {
                // The only place the name is persisted, so Awake reloads a name only after the
                // server has accepted it.
                Syverio_DataManager.Shard.Save_Data("NickName", _NickName);

                _RankUI.NickNameWindowOff();
                _RankUI.SetRankingButton();
            }
            else if (result._STATE == "AlreadyID")
            {
                // Clearing the name blocks UpdateClick until another name is registered; the first
                // error text is shown and the second hidden.
                _NickName = null;
                _RankUI._ErrorText1.SetActive(true);
                _RankUI._ErrorText2.SetActive(false);
            }
        }
        catch
        {
            // 포스트 파일 레이아웃이 변경되었습니다.
        }
    }

    /// <summary>
    /// Asks for the top-score board and the player's own entry; ScoreRankRequest handles the reply.
    /// </summary>
    public void GetScoreRankClick()
    {
        NeedData sr = new NeedData();
        sr.mPostName = "GetScoreRank";
        sr.mWWWForm.AddField("userid", SEED.Encrypt(_NickName, ISingle.SeedKey));
        // The season id is a fixed string, so the score, combo and update requests all address the
        // same season.
        sr.mWWWForm.AddField("seasonid", SEED.Encrypt("StickSeason_1", ISingle.SeedKey));
        sr.mRequest = ScoreRankRequest;

        ISingle.POST(sr);
    }

    public void ScoreRankRequest(string data)
    {
        try
        {
            PT_ScoreRank result = JsonMapper.ToObject<PT_ScoreRank>(SEED.Decrypt(data, ISingle.SeedKey));

            // A SeasonUpdate reply is handled exactly like Success, so it must carry the same list
            // and own-entry fields.
            if (result._STATE == "Success" || result._STATE == "SeasonUpdate")
            {
                // Cleared first so that a repeated request replaces the board instead of appending
                // to it.
                _RankUI._DistanceList.Clear();

                // Copies however many entries the server sent; an empty list leaves the board
                // empty.
                for (int i = 0; i < result._TopScore50.Count; i++)
                {
                    _RankUI._DistanceList.Add(new Ranking.PlayerData(
                        result._TopScore50[i]._Character,
                        result._TopScore50[i]._UserID,
                        (int)result._TopScore50[i]._TopScore));
                }

                // The player's own entry uses the four-argument constructor, which also takes the
                // rank returned by the server.
                _RankUI._MyDistance = new Ranking.PlayerData(
                        result._Rank,
                        result._MyScore._Character,
                        result._MyScore._UserID,
                        (int)result._MyScore._TopScore);

                _RankUI.SetView(Ranks.Distance);

                Debug.Log("Call NetRank(Score)!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }
        }
        catch
        {
            // 포스트 파일 레이아웃이 변경되었습니다.
        }
    }


    /// <summary>
    /// Same request shape as GetComboRank's score counterpart; ComboRankRequest handles the reply.
    /// </summary>
    public void GetComboRankClick()
    {
        NeedData cr = new NeedData();
        cr.mPostName = "GetComboRank";
        cr.mWWWForm.AddField("userid", SEED.Encrypt(_NickName, ISingle.SeedKey));
        cr.mWWWForm.AddField("seasonid", SEED.Encrypt("StickSeason_1", ISingle.SeedKey));
        cr.mRequest = ComboRankRequest;

        ISingle.POST(cr);
    }

    public void ComboRankRequest(string data)
    {
        try
        {
            PT_ComboRank result = JsonMapper.ToObject<PT_ComboRank>(SEED.Decrypt(data, ISingle.SeedKey));

            if (result._STATE == "Success" || result._STATE == "SeasonUpdate")
            {
                // Same rebuild as in ScoreRankRequest, applied to the combo list and the player's
                // best combo.
                _RankUI._ComboList.Clear();

                for (int i = 0; i < result._TopCombo50.Count; i++)
                {
                    _RankUI._ComboList.Add(new Ranking.PlayerData(
                        result._TopCombo50[i]._Character,
                        result._TopCombo50[i]._UserID,
                        (int)result._TopCombo50[i]._TopCombo));
                }

                _RankUI._MyCombo = new Ranking.PlayerData(
                        result._Rank,
                        result._MyCombo._Character,
                        result._MyCombo._UserID,
                        (int)result._MyCombo._TopCombo);

                _RankUI.SetView(Ranks.Distance);

                Debug.Log("Call NetRank(Combo)!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }
        }
        catch
        {
            // 포스트 파일 레이아웃이 변경되었습니다.
        }

    }


    public void UpdateClick(int character, int score, int combo)
    {
        // The OS must report a network and NetCheckManager's flag must be set; if either fails,
        // the result is dropped without any request.
        if (Application.internetReachability != NetworkReachability.NotReachable
            && NetCheckManager.GetInstance()._isNetCheck)
        {
            // Without a registered name there is no userid to submit under, so nothing is sent.
            if (_NickName != null && _NickName != string.Empty)
            {
                NeedData sc = new NeedData();
                sc.mPostName = "ScoreComboUpdate";
                sc.mWWWForm.AddField("userid", SEED.Encrypt(_NickName, ISingle.SeedKey));
                sc.mWWWForm.AddField("seasonid", SEED.Encrypt("StickSeason_1", ISingle.SeedKey));
                sc.mWWWForm.AddField("playcharacter", SEED.Encrypt(character.ToString(), ISingle.SeedKey));
                sc.mWWWForm.AddField("score", SEED.Encrypt(score.ToString(), ISingle.SeedKey));
                sc.mWWWForm.AddField("combo", SEED.Encrypt(combo.ToString(), ISingle.SeedKey));
                sc.mRequest = ScoreComboUpdateRequest;

                ISingle.POST(sc);
            }
        }
    }

    public void ScoreComboUpdateRequest(string data)
    {
        try
        {
            PT_ScoreComboUpdate result = JsonMapper.ToObject<PT_ScoreComboUpdate>(SEED.Decrypt(data, ISingle.SeedKey));
        }
        catch
        {
            // 포스트 파일 레이아웃이 변경되었습니다.
        }
    }

    ///////////////////////////////////////////////////////////////////

    public void GetReward()
    {
        // Only OS reachability gates this request; the nickname is sent as it stands.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            NeedData need = new NeedData();

            need.mPostName = "GetReward";
            need.mWWWForm.AddField("userid", SEED.Encrypt(_NickName, ISingle.SeedKey));
            need.mRequest = Reward;

            ISingle.POST(need);
        }
    }

    /// <summary>
    /// Splits the reward string into sections that open with the marker letters A, R, G and C, then
    /// shows them in the reward window.
    /// </summary>
    void Reward(string data)
    {
        try
        {
            PT_Reward result = JsonMapper.ToObject<PT_Reward>(SEED.Decrypt(data, ISingle.SeedKey));

            if (result._STATE.Equals("OK"))
            {
                string char_ = "";
                string rank_ = "";
                string gem_ = "";
                string gold_ = "";

                // All flags start false, so any characters before the first marker are dropped.
                bool gCharacter = false;
                bool gRank = false;
                bool gGem = false;
                bool gGold = false;

                // Each character is first appended to the open section and only then tested as a
                // marker. For "A3R12G50C100" this gives char_ "3", rank_ "12", gem_ "50" and gold_
                // "100", and no marker letter is copied.
                foreach (char i in result._RewordInfo)
                {
                    // A section stops only at the marker that follows it in A, R, G, C order; any
                    // other marker letter is appended to the section and then still switches
                    // sections, and gold takes everything after C.
                    if (gCharacter && (i != 'R'))
                    {
                        char_ += i;
                    }
                    else if (gRank && (i != 'G'))
                    {
                        rank_ += i;
                    }
                    else if (gGem && (i != 'C'))
                    {
                        gem_ += i;
                    }
                    else if (gGold)
                    {
                        gold_ += i;
                    }

                    if (i == 'A')
                    {
                        gCharacter = true;
                        gRank = false;
                        gGem = false;
                        gGold = false;
                    }
                    else if (i == 'R')
                    {
                        gCharacter = false;
                        gRank = true;
                        gGem = false;
                        gGold = false;
                    }
                    else if (i == 'G')
                    {
                        gCharacter = false;
                        gRank = false;
                        gGem = true;
                        gGold = false;
                    }
                    else if (i == 'C')
                    {
                        gCharacter = false;
                        gRank = false;
                        gGem = false;
                        gGold = true;
                    }
                }

                Debug.Log("CAHRACTER : " + char_ + " RANK : " + rank_ + " GEM : " + gem_ + " GOLD : " + gold_);
                // int.Parse throws if the gem or gold section is empty or not numeric; the catch
                // then drops the reply and the window does not open.
                Ranking.GetInstance().RewardWindowOn(char_, rank_, int.Parse(gem_), int.Parse(gold_));
            }
        }
        catch
        {
            // 포스트 파일 레이아웃이 변경되었습니다.
        }
    }
}
