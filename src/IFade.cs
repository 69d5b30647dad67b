/// <summary>
/// マスクで切り抜くフェード(FadeImage、FadeUI)。rangeでマスクの切り抜き具合を変える。
/// </summary>
public interface IFade
{
	/// <summary>
	/// Read-only here; changes go through UpdateMaskCutout.
	/// </summary>
	float Range { get; }

	void UpdateMaskCutout(float range);
}
