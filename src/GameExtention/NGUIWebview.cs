/*
 * Lays a native web view over the screen area of an NGUI sprite and loads a URL built from a
 * configured path and query parameters. Awake names the object with a timestamp and finds the
 * sprite, its collider and the UI camera. Init runs from Start when auto-show is on, or can be
 * called directly; it turns the sprite's screen rectangle into margins and creates the web view
 * once. Show and Hide go through ViewStat, which also toggles a background collider object.
 */
using System;
using System.Collections.Generic;
using GameExtention;
using UnityEngine;

namespace GameExtention
{
	public class NGUIWebview : MonoBehaviour
	{
		#region Enum Inspector

		/// <summary>
		/// ON puts ServerExamination.BaseURL before accessurl, while OFF uses accessurl as the
		/// whole address.
		/// </summary>
		public enum ServerMode
		{
			OFF = 0,
			ON = 1,
		}

		public enum AutoShow{
			OFF = 0,
			ON = 1,
		}
		#endregion

		[Serializable]
		public class GetDataObj
		{
			public PririVan.GetData data; 
			public bool isdelete;
			public bool isfoldout;
			public GetDataObj(PririVan.GetData newdata)
			{
				data = newdata;
				this.isdelete = false;
			}
		}
		#region SerializeField
		[SerializeField]
		private ServerMode servermode;
		[SerializeField]
		private string accessurl;
		[SerializeField]
		private AutoShow autoshow;
		public List<GetDataObj> getdatas = new List<GetDataObj>();
		public List<EventDelegate> errdelegate = new List<EventDelegate>();

		[SerializeField]
		private string reloadurl;

		[SerializeField]
		private UIBasicSprite ngui_sprite;
		[SerializeField]
		private GameObject bgcoll;
		#endregion

		private Collider2D spritecoll2d;

		private Camera ui_camera;

		public ServerMode IsServerMode { get { return this.servermode; } set{ this.servermode = value; } }

		private UniWebView uniwebview;

		WebViewObject webviewobj;

		private AdSettings.WebView.AdWebViewSettings.Margin margin;

		private bool isinit;
		public bool ViewStat
		{
			get
			{
				return this.view_stat;
			}
			set
			{
				// isinit becomes true only after LoadURLWithData runs without throwing, so until
				// then Show and Hide only log this warning.
				if(isinit == false)
				{
					DebugEx.AdLogWarning("NGUIWebview--->Init Err!!");
					return;
				}
				this.view_stat = value;
				this.IsColl2D = this.view_stat;
				if(webviewobj != null)
					webviewobj.SetVisibility(view_stat);
			}
		}
		private bool view_stat;

		/// <summary>
		/// Mirrors the active state of bgcoll, so bgcoll must be assigned before this property or
		/// ViewStat is used.
		/// </summary>
		public bool IsColl2D{ get{ return this.bgcoll.activeSelf; } set{ this.bgcoll.SetActive (value); } }



		private void Awake()
		{
			var time = DateTime.Now.ToLongTimeString();
			// A time shown as 12:34:56 gives the name NGUIWebview_123456.
			string timer = time.Replace (":", string.Empty);
			this.gameObject.name = PublicMethod.StringBuild ("NGUIWebview_", timer);

			if(this.ngui_sprite == null)
			{
                this.ngui_sprite = this.gameObject.GetComponentInChildren<UIBasicSprite>();
			}
			this.ui_camera = UICamera.mainCamera;
			this.spritecoll2d = this.ngui_sprite.GetComponent<Collider2D>();
			this.uniwebview = this.GetComponent<UniWebView> ();
		}

		private void Start()
		{
			if(autoshow == AutoShow.ON)
			{
				Init();
			}
		}

		public void Init()
		{

			SetMargin ();
			WebViewCreate ();
		}

		private void SetMargin()
		{
			if(this.spritecoll2d == null)
			{
				spritecoll2d = ngui_sprite.gameObject.AddComponent<BoxCollider2D>();
				ngui_sprite.autoResizeBoxCollider = true;
				ngui_sprite.ResizeCollider();
			}
			// Screen points have their origin at the bottom-left, so top here holds the gap from
			// the bottom edge. Bounds from x 100 to 980 on a 1080-wide screen give left 100 and
			// right 100.
			var min = ui_camera.WorldToScreenPoint(spritecoll2d.bounds.min);
			var max = ui_camera.WorldToScreenPoint(spritecoll2d.bounds.max);
			var left = (int)min.x;
			var top = (int)min.y;
			var right = Screen.width - (int)max.x;
			var bottom = Screen.height - (int)max.y;

			this.margin = new AdSettings.WebView.AdWebViewSettings.Margin(left,bottom,right,top);

			// Only the bounds were needed, so the collider is disabled and no longer takes
			// touches.
			this.spritecoll2d.enabled = false;
		}

		private string DataCreate()
		{
			if(string.IsNullOrEmpty(accessurl) == true)
			{
				return string.Empty;
			}
			string data = string.Empty;
			string _aid = "ANDROID_APP_ID";
			data = PublicMethod.StringBuild("?os=",
			                                "android",
			                                "&aid=",
			                                _aid);
			getdatas.ForEach(getdata => {
				if(!string.IsNullOrEmpty(getdata.data.Key) && !string.IsNullOrEmpty(getdata.data.Value))
				{
					data = PublicMethod.StringBuild(data,getdata.data.ToString());
				}});
			return data;
		}

		private string GetAccessURL()
		{
			string result = string.Empty;
			// In ON mode with accessurl a.php, the result is the base URL, then a.php, then the
			// query from DataCreate.
			if(servermode == ServerMode.ON)
			{
				result = PublicMethod.StringBuild(ServerExamination.BaseURL,
				                                  accessurl,
				                                  this.DataCreate());
			}
			else
			{
				result = PublicMethod.StringBuild(accessurl,this.DataCreate());
			}
			Debug.Log("NGUItoWebview----->URL：" + result);
			return result;
		}

		private void WebViewCreate()
		{
			string url = GetAccessURL();

			// Margins reach the view only when it is first created; a later Init measures again
			// but leaves an existing view where it is.
			if(webviewobj == null)
			{
				webviewobj = this.gameObject.AddComponent<WebViewObject>();
			    webviewobj.Init(
		            (msg) => {
		                Debug.Log(string.Format("CallFromJS[{0}]", msg));
		            }
			        );
				webviewobj.SetMargins(margin.Left,margin.Top,margin.Right,margin.Bottom);
				try{
				if(!string.IsNullOrEmpty(url))
				{
					webviewobj.LoadURLWithData(url);
					isinit = true;
				}
				else
				{
					isinit = false;
				}
				}
				catch(Exception)
				{
					isinit = false;
				}
			}
		}

			public void Show()
		{
			DebugEx.AdLog("NGUItoWebview--->Show");
			ViewStat = true;
		}

		public void Hide()
		{
			DebugEx.AdLog("NGUItoWebview--->Hide");
			ViewStat = false;
		}

		public void UniWebViewReload(string url)
		{
		}

		public void UniWebViewReload()
		{
		}
	}
}
