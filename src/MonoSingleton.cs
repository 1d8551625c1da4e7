/*
 * Gives each subclass a single static instance. The inst property finds an existing component or
 * creates a temporary object that holds one. Awake claims the slot for the first instance, and
 * OnDestroy runs Release and the listener check before clearing the slot if it held this object.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MyBehaviour where T : MonoSingleton<T>
{
	private static T _Instance;

	public static T inst
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = GameObject.FindObjectOfType(typeof(T)) as T;
				if (_Instance == null)
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString() + ", a temporary one is created.");
					_Instance = new GameObject("A Temp Instance of " +
											   typeof(T).ToString(), typeof(T)).GetComponent<T>();
					if (_Instance == null)
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
				}
			}
			return _Instance;
		}
	}

	public static bool Exist()
	{
		return (_Instance != null);
	}

	void Awake()
	{
		if (_Instance == null)
		{
			_Instance = this as T;
		}
	}

	void OnDestroy()
	{
		if (_Instance == null)
		{
			_Instance = this as T;
		}
		Release();
		CheckEvents();
		if (_Instance == this)
			_Instance = null;
	}
}
