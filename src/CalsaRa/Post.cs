/*
 * Posts a form to the server address plus a page name, then in a coroutine waits for the reply,
 * sets the net-check flag from its decrypted state, hands the raw text to the callback and
 * destroys its GameObject.
 */
using System.Collections;
using UnityEngine;
using LitJson;

namespace CalsaRa {
	
	public class Post : MonoBehaviour {

		public delegate void RequestDelegate(string data);
		
		public class NeedData {
			public WWW 			mWWW;
			public WWWForm		mWWWForm = new WWWForm();
			public string		mPostName;
			public RequestDelegate mRequest;
		}

		public Post.NeedData	Action(Post.NeedData needdata)
		{
			needdata.mWWW = new WWW (ServerAddress + needdata.mPostName, needdata.mWWWForm);
			
			if (needdata.mRequest != null) {
				StartCoroutine (WaitForRequest (needdata));
			} else {
				Destroy (this.gameObject);
			}

			return needdata;
		}

		string ServerAddress = "http://game-server.example/Dorvofen/Provider/StickMan/"; // Dev
		IEnumerator WaitForRequest(Post.NeedData needdata)
		{
			yield return needdata.mWWW;

			// Replies that fail to decrypt or parse are ignored, which leaves the flag unchanged;
			// the callback still gets the raw, undecrypted text.
			try	//JSON to 구조체 -> 여기선 LB 확인하려고 처리한다. 
			{
				ProtocolADT _ADT = JsonMapper.ToObject<PT_StartCheck> (SEED.Decrypt (needdata.mWWW.text, Http.ISingle.SeedKey));

				if (_ADT._STATE == "CheckingServer")
				{
					NetCheckManager.GetInstance ()._isNetCheck = false;
				}
				else 
				{
					NetCheckManager.GetInstance ()._isNetCheck = true;
				}
			}
			catch
			{
			}

			needdata.mRequest(needdata.mWWW.text);
			
			Destroy (this.gameObject);
		}
	}

}
