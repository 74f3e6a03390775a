using UnityEngine;

namespace Syverio_DataManager
{
	/// <summary>
	/// The game's saved data: every value is a string kept in PlayerPrefs, so it survives a restart.
	/// Load_Data gives null for a key that was never saved.
	/// </summary>
	public static class Shard
	{
		public static string Load_Data(string key)
		{
			if (!PlayerPrefs.HasKey(key))
				return null;
			return PlayerPrefs.GetString(key);
		}

		public static void Save_Data(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
	}
}
