// Stand-in for 2D Toolkit (tk2dBaseSprite, tk2dSprite, tk2dClippedSprite, tk2dTextMesh, tk2dSpriteAnimator,
// tk2dSpriteAnimationClip): sprites keep colour and scale, text meshes their text; the animator records the
// clip it plays and reports it completed when told (Complete), as the clip's end would.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public void Play() { Play(DefaultClip); }

	public void Play(tk2dSpriteAnimationClip clip)
	{
		CurrentClip = clip;
		Playing = true;
	}

	public void StopAndResetFrame() { Playing = false; }

	// The end of the playing clip (the player or a test tells it): stops and runs AnimationCompleted.
	public void Complete()
	{
		Playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}
}
