/*
 * Keeps one persistent Http object that hands each POST or asset-bundle download to a fresh
 * GameObject carrying a Post or AssetDownload component, which then runs its own coroutine and
 * owns its lifetime. It also holds the key that Post uses to decrypt replies.
 */
using UnityEngine;
using LitJson;

namespace CalsaRa {
	public sealed class Http : MonoBehaviour {
		static private Http			_ISingle;
		static private GameObject	_Container;
		static private bool			isShuttingDown = false;
		
		private byte[]				_SeedKey = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

		public byte[]				SeedKey {
			get { return _SeedKey; }
		}
		
		private void OnApplicationQuit()
		{
			isShuttingDown = true;
		}
		
		static public Http ISingle {
			get {
				// Once OnApplicationQuit has set the flag, no new container is made, so late
				// callers during shutdown get the stored reference instead of a fresh object.
				if (_ISingle == null && !isShuttingDown) {
					_Container = new GameObject ();
					_Container.name = "Http";
					_ISingle = _Container.AddComponent (typeof(Http)) as Http;
				}

				return _ISingle;
			}
		}

		private void Awake() {
			if (_ISingle != null)
				Destroy (this);
			
			_ISingle = this;
			DontDestroyOnLoad (this);
		}
		
		public void	POST(Post.NeedData needdata)
		{
			GameObject container = new GameObject ();
			container.name = "PostBehaviour";
			
			Post comp = container.AddComponent (typeof(Post)) as Post;
			comp.Action(needdata);
		}

		public void	Download(AssetDownload.NeedData needdata)
		{
			GameObject container = new GameObject ();
			container.name = "DownloadBehaviour";
			
			AssetDownload comp = container.AddComponent (typeof(AssetDownload)) as AssetDownload;
			comp.Action(needdata);
		}
	}
}
