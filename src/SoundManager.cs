using UnityEngine;

/// <summary>
/// Keeps whether each sound layer ("BGM", "Effect") is on, and mutes the SoundPlayers of a layer at once.
/// </summary>
public class SoundManager : MonoBehaviour {
	private static SoundManager instance;

	public static SoundManager GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (SoundManager)) as SoundManager;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	public string GetLayerActive(string layer) {
		string result = Syverio_DataManager.Shard.Load_Data("Sound_" + layer);
		if(result == null)
			return true.ToString();
		return result;
	}

	public void SetLayerActive(string layer, bool active) {
		Syverio_DataManager.Shard.Save_Data("Sound_" + layer, active.ToString());
		foreach(SoundPlayer player in FindObjectsOfType<SoundPlayer>()) {
			if(player._Layer == layer)
				player.Mute(!active);
		}
	}
}
