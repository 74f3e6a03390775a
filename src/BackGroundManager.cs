/*
 * Gathers the child background layers named BG{n}_P and BG{n}_C, assuming the children come in
 * pairs. run and stop are forwarded to every non-null layer, and _isRun records the result.
 * endCheck asks each _P layer to check its own end and then resolves all the children again.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour {

	public BackGround[] BGs_P;
	public BackGround[] BGs_C;
	public bool _isRun;
	void Awake(){
		// With six children each array holds three layers, filled by BG1_P..BG3_P and
		// BG1_C..BG3_C.
		BGs_P = new BackGround[transform.childCount / 2];
		BGs_C = new BackGround[transform.childCount / 2];

		this.updateBackGrounds ();
	}
	public void updateBackGrounds(){
		for (int i = 0; i < transform.childCount / 2; i++)
		{
			string name = "BG" + (i + 1) + "_P";
			BGs_P[i] = transform.FindChild(name).GetComponent<BackGround>();


			string name2 = "BG" + (i + 1) + "_C" ;
			BGs_C[i] = transform.FindChild(name2).GetComponent<BackGround>();
		}
	}
	public void run(){
		for (int i = 0; i < transform.childCount / 2; i++) {
			// A slot is skipped when the named child has no BackGround component.
			if(BGs_P[i] != null){
				BGs_P[i].GetComponent<BackGround> ().run ();
			}
			if (BGs_C [i] != null) {
				BGs_C [i].GetComponent<BackGround> ().run ();
			}
		}
		_isRun = true;
	}
	public void stop(){
		for (int i = 0; i < transform.childCount / 2; i++) {
			if(BGs_P[i] != null){
				BGs_P[i].GetComponent<BackGround> ().stop ();
			}
			if (BGs_C [i] != null) {
				BGs_C [i].GetComponent<BackGround> ().stop ();
			}
		}
		_isRun = false;
	}
	void endCheck(){
		for (int i = 0; i < transform.childCount / 2; i++) {
			if(BGs_P[i] != null){
				BGs_P[i].GetComponent<BackGround> ().endCheck ();
			}
		}
		// Resolving the children again after the checks refreshes the arrays if any layers were
		// replaced.
		updateBackGrounds ();
	}


}
