using UnityEngine;

/// <summary>
/// Plays one of its clips, picked by name, on its AudioSource; muted while its layer is switched off.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	public string _Layer = "Effect";
	public AudioClip[] _Clips;

	AudioSource _Source;

	void Awake() {
		_Source = GetComponent<AudioSource>();
		if(_Source == null)
			_Source = gameObject.AddComponent<AudioSource>();
		if(_Source.clip == null && _Clips != null && _Clips.Length > 0)
			_Source.clip = _Clips[0];
	}

	public void SetAudio(string name) {
		foreach(AudioClip clip in _Clips) {
			if(clip.name == name) {
				_Source.clip = clip;
				return;
			}
		}
		Debug.LogWarning("No clip " + name + " on " + gameObject.name);
	}

	public void Play() {
		Mute(!bool.Parse(SoundManager.GetInstance().GetLayerActive(_Layer)));
		_Source.Play();
	}

	public void Mute(bool mute) {
		_Source.mute = mute;
	}
}
