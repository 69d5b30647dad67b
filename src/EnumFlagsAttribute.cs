using UnityEngine;

/// <summary>
/// [Flags]のenumをインスペクターで複数選べるようにする印(CollisionBase.衝突検出)。データは持たない。
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{

}
