using UnityEngine;

namespace UIQuestionnaire
{
	/// <summary>
	/// !!!質問入力方法を作るなら必ず継承すること!!!
	/// </summary>
	public class AnswerTypeBase : MonoBehaviour
	{
		/// <summary>
		/// アクティブ判定
		/// </summary>
		/// <value> trueになると表示 </value>
		public bool IsActive { get { return CacheGameObject.activeSelf; } set { CacheGameObject.SetActive(value); } }


		/// <summary>
		/// キャッシュ GameObject
		/// </summary>
		/// <value>GameObject</value>
		public GameObject CacheGameObject { get { if (cache_gameobj == null) { cache_gameobj = gameObject; } return cache_gameobj; } }
		/// <summary>
		/// キャッシュ GameObjectのフィールド
		/// </summary>
		GameObject cache_gameobj;


		/// <summary>
		/// キャッシュ Transform
		/// </summary>
		/// <value>Transform</value>
		public Transform    CacheTransform   { get { if (cache_transform == null)   { cache_transform = transform; }     return cache_transform;   } }
		/// <summary>
		/// キャッシュ Transform
		/// </summary>
		Transform cache_transform;

	}
}
