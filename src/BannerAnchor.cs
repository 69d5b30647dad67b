using UnityEngine;
using UnityEngine.Advertisements;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class BannerAnchor : MonoBehaviour
{
    // バナータイプ. Sprite2D or NGUI
    public enum Type { Sprite2D, NGUI }
    // アンカー座標. TopCenter or BottomCenter
    public enum Point { TopCenter, BottomCenter, }

    // trueの場合、LateUpdateでの位置更新を行わない.
    // 変数がpublicなので、他スクリプトから自由に変えることができます。
    public bool timing = false;

    // エディタ上で変更するバナータイプ
    public Type type = Type.Sprite2D;
    // エディタ上で変更するアンカー地点
    public Point point = Point.TopCenter;

    // Mainカメラを用意してください.
    // インスペクタに登録してください.
    public Camera main_camera = null;
    // NGUIを採用している場合は、UIカメラを用意してください.
    // ここでも、インスペクタに登録してください.
    public Camera ui_camera = null;

    // private
    // バナー位置 
    private Vector3 banner_point = Vector3.zero;

    private void Start()
    {
        Init();
        // 起動処理
        UpdatePosition();
    }

    // 起動処理
    private void Init()
    {
        // 基準Ratio
        float ratio = DeviceInfo.WebDpiRatio;
        float height = (ratio <= 0.5f) ? 100.0f : (50.0f * ratio);

        banner_point.y = height + PlayerPrefs.GetInt("ToolPos", 0);
    }

    // ポジションの更新
    private void UpdatePosition()
    {
        if (point == Point.TopCenter)
        {
            if (main_camera == null)
            {
                return;
            }
        }
        else
        {
            if (type == Type.NGUI)
            {
                // 描画カメラがなかったら終了
                if (main_camera == null)
                {
                    return;
                }

                // UIカメラがなかったら終了
                if (ui_camera == null)
                {
                    return;
                }
            }
        }

        var pos = Vector3.zero;

        if (point == Point.TopCenter)
        {
            // バナーの位置取得
            var screen_point = banner_point;
            screen_point.y = Screen.height - banner_point.y;

            // スクリーン座標(バナーの位置)をワールド座標変換
            pos = main_camera.ScreenToWorldPoint(screen_point);
        }
        else
        {
            // スクリーン座標(バナーの位置)をワールド座標変換
            pos = main_camera.ScreenToWorldPoint(banner_point);
        }

        // 配置オブジェクト
        Vector3 object_pos = this.transform.position;

        if (type == Type.NGUI)
        {
            // NGUI配置ようにバナーのスクリーン座標位置を取得
            Vector3 scrpos = main_camera.WorldToScreenPoint(pos);
            // NGUIにバナーのスクリーン座標系 yを渡す
            object_pos.y = ui_camera.ScreenToWorldPoint(scrpos).y;
        }
        else
        {
            object_pos.y = pos.y;
        }

        // 配置                
        this.transform.position = object_pos;
    }

    // メインカメラの処理 もしかしたら、MonoBehaviourのUpdateより先に呼び出されるかもしれないので、一応LateUpddateにしときます。2015.04.08
    private void LateUpdate()
    {
        if (timing)
        {
            return;
        }

        UpdatePosition();
    }
}
