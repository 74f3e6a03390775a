/*
 * Shows this object for one second on its first Awake, then hides it instantly afterwards.
 */
using UnityEngine;

public class RedyCheck : MonoBehaviour {


	static bool StartCheck = true;

	void Awake()
	{
		if(StartCheck)
		{
			Invoke("Off",1.0f);
		}
		else
			Off();
	}

	void Off()
	{
		StartCheck = false;
		gameObject.SetActive(false);
	}


}
