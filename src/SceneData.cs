using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// シーンの一覧を格納するスクリプタブルオブジェクト
/// </summary>
public class SceneData : ScriptableObject
{
    /// <summary>
    /// parentヒエラルキーのパス
    /// </summary>
    [SerializeField]
    public string folderpath;

    /// <summary>
    /// シーンのデータを格納
    /// </summary>
	[SerializeField]
    List<SceneInfo> sceneinfos = new List<SceneInfo>();

	/// <summary>
	/// シーンのデータ格納用
	/// </summary>
	/// <value>シーンのデータ</value>
    public List<SceneInfo> SceneInfos { get { return sceneinfos; } }

    /// <summary>
    /// シーン格納情報をシーンの名前を元に並び替えを行う
    /// </summary>
    public void InfoSort()
    {
        if (sceneinfos.Count > 0)
        {
            // Sorting uses the default string comparer, so "Scene10" comes before "Scene2".
            sceneinfos = sceneinfos.OrderBy(info => info.name).ToList();
        }
    }

    /// <summary>
    /// シーンのデータを格納する
    /// </summary>
    [System.Serializable]
    public class SceneInfo
    {
        /// <summary>
        /// シーンの名前
        /// </summary>
        public string name;

        /// <summary>
        /// 現在のシーンデータのオン・オフ
        /// </summary>
        /// <value>trueのとき作成完了しているか</value>
        public bool iseneble;

		/// <summary>
		/// シーンデータを渡した時に格納
		/// </summary>
		/// <param name="_name">名前</param>
		/// <param name="_iseneble">シーンのデータのオン・オフ</param>
		public SceneInfo(string _name , bool _iseneble)
        {
            name = _name;
            iseneble = _iseneble;
        }
    }
}
