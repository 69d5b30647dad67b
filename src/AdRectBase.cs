/*
 * Collects the ad placement areas under this object. SetUp rebuilds BaseObjList from the direct
 * children that carry AdRectBaseoObj, moves each of them to the "Ad" layer and keeps them in name
 * order.
 */
using System.Linq;
using Ad.Extension;

[UnityEngine.AddComponentMenu("Ad/Base")]
public class AdRectBase : UnityEngine.MonoBehaviour {
    //基準エリアタグ
    [UnityEngine.SerializeField]
    private string adtag;

    //基準エリアリスト
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<AdRectBaseoObj> adbases = new System.Collections.Generic.List<AdRectBaseoObj>();

    public string GetTag {
        get { return this.adtag; }
    }

    public System.Collections.Generic.List<AdRectBaseoObj> BaseObjList
    {
        get { return this.adbases; }
    }
    //初期化設定
    public void SetUp() {
        adbases.Clear();

        // Enumerating a Transform yields only direct children, inactive ones included. OrderBy
        // compares names as strings, so "Area10" comes before "Area2".
        var objs = transform
            .Cast<UnityEngine.Transform>()
            .OrderBy(t => t.name);

        foreach (var obj in objs)
        {
            var adbase = obj.GetComponent<AdRectBaseoObj>();

            if (adbase != null)
            {
                adbase.SetAdLayer();
                adbases.Add(adbase);
            }
        }
    }
}
