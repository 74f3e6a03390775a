/*
 * Shows and hides one tutorial text label. With a callback, Off plays an animator trigger and
 * stores the callback. OffEvent then deactivates the label and runs the callback.
 */
using UnityEngine;

public class TutorialLabel : MonoBehaviour
{
	public Animator _Ani;

	event TextDelegate _TextOffEvent;

	public delegate void TextDelegate();

	#region public functions
	public void On()
	{
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each call replaces any stored callback. Without one, the label hides at once. With one,
	/// hiding and the callback wait until OffEvent is called from outside this method.
	/// </summary>
	public void Off(TextDelegate textOffEvent = null)
	{
		_TextOffEvent = textOffEvent;

		if (_TextOffEvent == null)
			OffEvent();
		else
			_Ani.SetTrigger("Off_Trigger");
	}
	#endregion

	void OffEvent()
	{
		this.gameObject.SetActive(false);

		if (_TextOffEvent != null)
			_TextOffEvent();
	}
}
