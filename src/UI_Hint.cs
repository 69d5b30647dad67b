/*
 * Holds no logic; the panel is shown and hidden by toggling obj.
 */
using UnityEngine;

/// <summary>
/// ヒント選択パネル。EventManager.HintSelectShow/HintSelectCloseがobjを出し入れする。
/// </summary>
public class UI_Hint : MonoBehaviour
{
	public GameObject obj;
}
