using UnityEngine;
using System;
using TnkAd;

public class MyTnkHandler : EventHandler
{

	public override void onClose(int type)
	{
		// Type 2 quits, type 0 resets the Title_Back flags, and other types do nothing.
		if (type == 2) // 타이틀화면에서 종료버튼을 통한 종료
		{
			Application.Quit();
			// 종료 광고 닫힘에 대한 이벤트
		}
		else if (type == 0) // 게임 플레이 중 back버튼으로 인하여 타이틀 화면에서 종료 버튼으로 이동
		{
			Title_Back _Back = GameObject.FindGameObjectWithTag("Tile_Back").GetComponent<Title_Back>();
			_Back.Trigger = false;
			_Back._isClose = true;
		}
	}

	public override void onFailure(int errCode)
	{
		// A failed exit ad still quits the app.
		Application.Quit();
		// 광고가 네트워크 오류, 광고인벤토리 없음, 타임아우 등의 이유로 노출에 실패한 경우입니다.
	}

	public override void onLoad()
	{
		TnkAd.Plugin.Instance.showInterstitialAd("on_exit");
		// 컨텐츠를 로딩 완료해서 띄울 수 있음을 알려줍니다.
	}

	public override void onShow()
	{
		// 광고가 열림에 대한 이벤트
	}

}
