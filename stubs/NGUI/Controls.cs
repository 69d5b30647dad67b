// Stand-in for NGUI's controls and helpers (UIToggle, UIInput, UIEventTrigger, UICamera, NGUITools): toggles and
// inputs keep their values and run their delegates; OnClick/OnPress messages run the trigger's lists.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	// Toggles sharing a non-zero group are radio buttons: turning one on turns the others off.
	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			if (value && group != 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != this && list[i].group == group) list[i].value = false;
				}
			}
			mValue = value;
			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	// A tap flips a check box; a radio button that is on stays on.
	void OnClick()
	{
		if (group != 0 && mValue) return;
		value = !value;
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			Run(onChange);
		}
	}


	void Run(List<EventDelegate> dels)
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(dels);
		current = before;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }

	void OnClick() { Run(onClick); }

	void Run(List<EventDelegate> dels)
	{
		UIEventTrigger before = current;
		current = this;
		EventDelegate.Execute(dels);
		current = before;
	}
}

public class UICamera : MonoBehaviour
{
	// The Camera on the scene's UICamera object; null when the scene has none.
	public static Camera mainCamera
	{
		get
		{
			UICamera cam = FindObjectOfType<UICamera>();
			return cam != null ? cam.GetComponent<Camera>() : null;
		}
	}
}

public static class NGUITools
{
	// A copy of prefab under parent, at its local origin, with the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
