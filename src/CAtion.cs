/*
 * Base class for timed actions. A subclass starts in run by setting trigger and animates in
 * Update. ending clears trigger and calls the single chained callback. addAtion replaces that
 * callback instead of adding another.
 */
using UnityEngine;

public abstract class CAtion : MonoBehaviour {

	public bool trigger = false;
	public delegate void ation();
	public ation nextAtion;

	abstract public void run(); 

	public void ending()
	{
		trigger = false;

		if(nextAtion != null)
		{
			nextAtion();
		}
	}
	public void addAtion(ation nextAtion)
	{
		this.nextAtion = nextAtion;
	}

	/// <summary>
	/// stop halts the action without calling the chained callback.
	/// </summary>
	public void stop()
	{
		trigger = false;
	}

	public void clear()
	{		
		nextAtion = null;
	}
}
