using UnityEngine;

public abstract class MonoSingleton<T> : MyBehaviour where T : MonoSingleton<T>
{
	private static T _Instance;

	public static T inst
	{
		get
		{
			if (MonoSingleton<T>._Instance == null)
			{
				MonoSingleton<T>._Instance = GameObject.FindObjectOfType(typeof(T)) as T;
				if (MonoSingleton<T>._Instance == null)
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString() + ", a temporary one is created.");
					MonoSingleton<T>._Instance = new GameObject("A Temp Instance of " +
															   typeof(T).ToString(), typeof(T)).GetComponent<T>();
					if (MonoSingleton<T>._Instance == null)
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
				}
			}
			return MonoSingleton<T>._Instance;
		}
	}

	public static bool Exist()
	{
		return (MonoSingleton<T>._Instance != null);
	}

	void Awake()
	{
		if (MonoSingleton<T>._Instance == null)
		{
			MonoSingleton<T>._Instance = this as T;
		}
	}

	void OnDestroy()
	{
		if (MonoSingleton<T>._Instance == null)
		{
			MonoSingleton<T>._Instance = this as T;
		}
		Release();
		CheckEvents();
		if (MonoSingleton<T>._Instance == this)
			MonoSingleton<T>._Instance = null;
	}
}
