// Stand-in for NGUI's EventDelegate: a callback kept in the lists NGUI components run (onFinished, onChange ...),
// either code's or, as the inspector sets it, a target's method by name with its parameters.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Object[] mParameters;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName, params Object[] parameters)
	{
		mTarget = target;
		mMethodName = methodName;
		mParameters = parameters;
	}

	public bool Execute()
	{
		if (mTarget != null)
		{
			mTarget.GetType().GetMethod(mMethodName).Invoke(mTarget, mParameters.Length == 0 ? null : mParameters);
			return true;
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null) list[i].Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		EventDelegate del = new EventDelegate(call);
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		Add(list, call);
	}
}
