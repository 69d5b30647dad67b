// Stand-in for Unity's Animator, Animation and AnimationCurve: no clip data. Play records the state/clip
// name; clip events (e.g. DoorAnimaEnd) are sent by the player, as a clip would send them.

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		string state = "";
		// As in Unity, an animator on an inactive object does not play.
		public void Play(string stateName)
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Animator.Play(\"" + stateName + "\") ignored: '" + name + "' is not active"); return; }
			state = stateName;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	// With no clip data a clip ends as soon as it starts; playedClip tells the host/tests what was played.
	public class Animation : Behaviour
	{
		public string playedClip { get; private set; }
		public bool isPlaying { get { return false; } }
		public bool Play() { return Play("default"); }
		public bool Play(string animation) { playedClip = animation; return true; }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Evaluate is linear between keys (Unity's tangents are not kept) and clamped outside them.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float t)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) return Mathf.LerpUnclamped(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}
}
