/*
 * Shows the season reward list in a sliding popup. SetShow posts the locally stored list version,
 * encrypted with SEED, as a GetRewardList request, and RewardList handles the reply. On "Update"
 * with a new version it rebuilds the bars from the response and saves each row, the count and the
 * version through Shard. Otherwise it rebuilds from saved rows if a list was ever stored. The
 * method always ends with WindowOn, which hides the ranking window and slides this one in.
 */
using UnityEngine;
using CalsaRa;
using static CalsaRa.Post;
using static CalsaRa.Http;
using Syverio_DataManager;
using LitJson;

public class SeasonReward : MonoBehaviour {

    public Transform RewardListGrid;

    public GameObject RewardBar;

    /// <summary>
    /// Set only after bars are rebuilt from saved data, so later responses in the same session skip
    /// rebuilding.
    /// </summary>
    private bool _isRewardListCreate;

    public void SetShow()
    {
        // 있으면 가져옴
        string _version = Shard.Load_Data("RewardList_Vesion");

        // 없으면 0으로 저장함
        if (_version == null)
        {
            // A first run has no stored version, so "0" is saved and sent.
            _version = "0";
            Shard.Save_Data("RewardList_Vesion", _version);
        }

        NeedData needdata = new NeedData();
        needdata.mPostName = "GetRewardList";
        needdata.mWWWForm.AddField("version", SEED.Encrypt(_version, ISingle.SeedKey));
        // RewardList runs with the response data.
        needdata.mRequest = RewardList;

        ISingle.POST(needdata);
    }

    public void RewardList(string data)
    {
        PT_RewardList _Data = JsonMapper.ToObject<PT_RewardList>(SEED.Decrypt(data, ISingle.SeedKey));

        string _VersionCheck = Shard.Load_Data("RewardList_Vesion");

        string _VersionUpdateCheck = Shard.Load_Data("RewardList_VersionUpdateCheck");

        // When the server version differs from the stored one, RewardList_VersionUpdateCheck is
        // set to "True", the count is saved, the grid is cleared and one bar is built and saved
        // per row, and the new version is stored last. _isRewardListCreate is not set on this
        // path, so a later response rebuilds once from storage.
        if (_Data._STATE.Equals("Update"))
        {
            // 버전이 올라간 상황
            if (_Data._Version != _VersionCheck)
            {
                // 버전 업데이트 체크 모드 ON
                Shard.Save_Data("RewardList_VersionUpdateCheck", "True");

                // 받아온 리스트 카운트를 저장함
                Shard.Save_Data("RewardListBar_Count", _Data._RewardList.Count.ToString());

                // 다 지우고 생성하기
                SetRewardBarList_Clear();

                // 받아온 보상 리스트 만큼 생성함
                for (int i = 0; i < _Data._RewardList.Count; i++)
                {
                    // 보상 리스트를 생성하고
                    SetRewardBar(i, _Data._RewardList[i]._Gem, _Data._RewardList[i]._Gold, _Data._RewardList[i]._Rank);

                    // 보상 리스트를 저장함
                    Shard.Save_Data("RewardListBar_" + i + "_Gem", _Data._RewardList[i]._Gem.ToString());
                    // Each row is saved under keys built from its index, such as
                    // RewardListBar_2_Gem, _Gold and _Rank for row 2, which the rebuild loops read
                    // back.
                    Shard.Save_Data("RewardListBar_" + i + "_Gold", _Data._RewardList[i]._Gold.ToString());
                    Shard.Save_Data("RewardListBar_" + i + "_Rank", _Data._RewardList[i]._Rank);
                }

                // 버전을 업데이트 시킴
                Shard.Save_Data("RewardList_Vesion", _Data._Version);
            }
            else
            {
                // 업데이트를 처음으로 한 상황
                if (_VersionUpdateCheck != null && _VersionUpdateCheck == "True")
                {
                    // The version matches the stored one, so bars are rebuilt from storage only if
                    // a list was saved at some point. When they are already built this session,
                    // WindowOn runs here and again at the end of the method.
                    if(_isRewardListCreate == true)
                    {
                        // 이미 생성한 상태이므로 넘어감
                        WindowOn();
                    }
                    else
                    {
                        // 저장된 카운트를 받아옴
                        string _Count = Shard.Load_Data("RewardListBar_Count");

                        // 있으면 가져옴
                        if (_Count != null)
                        {
                            // int.Parse throws if the saved count, gem or gold value is missing or
                            // not numeric.
                            int _Counter = int.Parse(_Count);

                            SetRewardBarList_Clear();

                            for (int i = 0; i < _Counter; i++)
                            {
                                int _gem = int.Parse(Shard.Load_Data("RewardListBar_" + i + "_Gem"));
                                int _gold = int.Parse(Shard.Load_Data("RewardListBar_" + i + "_Gold"));
                                string _rank = Shard.Load_Data("RewardListBar_" + i + "_Rank");

                                // 보상 리스트를 생성하고
                                SetRewardBar(i, _gem, _gold, _rank);
                            }

                            _isRewardListCreate = true;
                        }
                        // 없으면 에러
                        else
                        {
                            Debug.Log("RewardListBar_Count : NULL");
                        }
                    }
                }
            }
        }
        else if (_Data._STATE.Equals("OK"))
        {
            // 업데이트를 처음으로 한 상황
            if (_VersionUpdateCheck != null && _VersionUpdateCheck == "True")
            {
                // "OK" is handled like an unchanged version: the list is rebuilt from storage once
                // per session when one was saved.
                if (_isRewardListCreate == true)
                {
                    // 이미 생성한 상태이므로 넘어감
                    WindowOn();
                }
                else
                {
                    // 저장된 카운트를 받아옴
                    string _Count = Shard.Load_Data("RewardListBar_Count");

                    // 있으면 가져옴
                    if (_Count != null)
                    {
                        int _Counter = int.Parse(_Count);

                        SetRewardBarList_Clear();

                        for (int i = 0; i < _Counter; i++)
                        {
                            int _gem = int.Parse(Shard.Load_Data("RewardListBar_" + i + "_Gem"));
                            int _gold = int.Parse(Shard.Load_Data("RewardListBar_" + i + "_Gold"));
                            string _rank = Shard.Load_Data("RewardListBar_" + i + "_Rank");

                            // 보상 리스트를 생성하고
                            SetRewardBar(i, _gem, _gold, _rank);
                        }

                        _isRewardListCreate = true;
                    }
                    // 없으면 에러
                    else
                    {
                        Debug.Log("RewardListBar_Count : NULL");
                    }
                }
            }
        }

        // Any other outcome, including an unchanged version with nothing stored, still shows the
        // popup with whatever bars the grid already holds.
        WindowOn();
    }

    public void SetRewardBarList_Clear()
    {
        RewardListGrid.DestroyChildren();
    }

    public void SetRewardBar(int _index, int gem, int gold ,string rank)
    {
        // Each bar is a new instance under the grid, and RewardBar places it by its index.
        GameObject _reward = Instantiate(RewardBar, RewardListGrid) as GameObject;

        _reward.GetComponent<RewardBar>().SetRewardBar(_index, gem, gold, rank);
    }

    private void WindowOn()
    {
        // The popup starts 2000 units to the right and slides -2000 over 0.2 seconds. The ranking
        // window stays hidden until SeasonDetailPopupOffEnd shows it again.
        transform.localPosition = Vector3.right * 2000.0f;
        Ranking.GetInstance()._RankingWindow.SetActive(false);
        gameObject.SetActive(true);

        CMoveBy CMB = GetComponent<CMoveBy>();

        CMB.setting(new Vector3(-2000.0f, 0.0f, 0.0f), 0.2f);
        CMB.clear();
        CMB.run();
    }
}
