/*
 * Generic base giving each MonoBehaviour subclass T one shared instance, found lazily in the scene
 * or claimed in CheckInstance.
 */
using UnityEngine;


public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	protected static T instance;
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				
				if (instance == null)
				{
					Debug.LogWarning(typeof(T) + " is nothing");
					return null;
				}
			}
			return instance;
		}
	}

	protected bool CheckInstance()
	{
		if (instance == null)
		{
			instance = (T)this;
			return true;
		}
		else if (Instance == this)
		{
			return true;
		}
		// A second copy destroys its whole GameObject and reports false.
		Destroy(this.gameObject);
		return false;
	}
}
