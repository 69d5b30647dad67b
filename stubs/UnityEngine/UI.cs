// Stand-in for Unity's UI (UnityEngine.UI Graphic/Image/RawImage/Text/Mask, Canvas), UnityEngine.Events
// (UnityAction, UnityEvent), UnityEngine.EventSystems (UIBehaviour) and UnityEngine.Playables: values kept, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public static void ForceUpdateCanvases() { }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		Material mat;
		// Unity gives a graphic with no material of its own the default UI material, never null.
		public virtual Material material { get { return mat ?? (mat = new Material { name = "Default UI Material" }); } set { mat = value; } }
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }
	public class Image : MaskableGraphic { }
	public class RawImage : MaskableGraphic { }
	public class Text : MaskableGraphic { public string text { get; set; } = ""; }
	public class Mask : EventSystems.UIBehaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.Playables
{
	// Only the namespace is used (SceneMerge); a director with no timeline data.
	public class PlayableDirector : Behaviour { }
}
