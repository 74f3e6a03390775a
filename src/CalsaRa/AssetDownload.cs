/*
 * Loads an asset bundle through Unity's cache-or-download call on a throwaway GameObject, reports
 * progress each frame while loading, then passes the bundle to the caller's callback and destroys
 * its own GameObject.
 */
using System.Collections;
using UnityEngine;

namespace CalsaRa {
	public class AssetDownload : MonoBehaviour {
		public delegate void ProgressDelegate(float progress);
		public delegate void RequestDelegate(AssetBundle data, string url, int version);
		
		public class NeedData {
			public string mURL;
			public int mVersion;
			public ProgressDelegate mProgress;
			public RequestDelegate mRequest;
		}

		/// <summary>
		/// Loading only starts when a result callback is set, and the same NeedData is handed back
		/// to the caller.
		/// </summary>
		public AssetDownload.NeedData Action(AssetDownload.NeedData needdata) {
			if (needdata.mRequest != null) {
				StartCoroutine (WaitForRequest (needdata));
			}
			
			return needdata;
		}
		
		IEnumerator WaitForRequest(AssetDownload.NeedData needdata) {
			using (WWW www = WWW.LoadFromCacheOrDownload(needdata.mURL, needdata.mVersion)) {
				while(!www.isDone) {
					if (needdata.mProgress != null) {
						needdata.mProgress(www.progress);
					}
					
					yield return true;
				}
	
				// On failure the callback gets a null bundle, the error text in the url slot and
				// version 0.
				if (www.error != null) {
					needdata.mRequest(null, www.error, 0);
					Destroy (this.gameObject);
					yield break;
				}
	
				AssetBundle bundle = www.assetBundle;
				needdata.mRequest(bundle, needdata.mURL, needdata.mVersion);
			}
			Destroy (this.gameObject);
		}
	}
}
