/*
 * Exposes a serialized UILabel's text, width and alpha; each enable resets alpha to 1 and clears
 * IsFinish, which OnAnimationFinish sets.
 */
using UnityEngine;

public class NumberTextScript : BaseObject {
	[SerializeField]
	UILabel label;
	public string Text {
		get {
			return label.text;
		}
		set {
			label.text = value;
		}
	}

	public int Width {
		get {
			return label.width;
		}
	}

	public float Alpha {
		get {
			return label.alpha;
		}
		set {
			label.alpha = value;
		}
	}

	public bool IsFinish {
		get;
		private set;
	}

	void OnEnable() {
		IsFinish = false;
		Alpha = 1;
	}

	void OnAnimationFinish() {
		IsFinish = true;
	}
}
