/*
 * Base class that adds Messenger listeners through wrappers that record each event name, so an
 * object can be checked for listeners it never removed. Every overload, from zero to five callback
 * arguments, rejects a name that is already recorded and refuses to remove a name that is not,
 * logging an error in either case. When the object is destroyed, Release runs first and then
 * CheckEvents reports every name still recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MyBehaviour : MonoBehaviour
{
	/// <summary>
	/// Only names are recorded, not handlers or argument types, so a name cannot be added twice
	/// even with a different callback signature.
	/// </summary>
	public List<string> events = new List<string>();

	//CEvent
	public void AddListener(string eventType, Callback handler)
	{
		// A duplicate name returns before reaching Messenger, so the first handler stays the only
		// one this object added under that name.
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger.AddListener(eventType, handler);
		events.Add(eventType);
	}
	public void AddListener<T>(string eventType, Callback<T> handler)
	{
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger<T>.AddListener(eventType, handler);
		events.Add(eventType);
	}
	public void AddListener<T, U>(string eventType, Callback<T, U> handler)
	{
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger<T, U>.AddListener(eventType, handler);
		events.Add(eventType);
	}
	public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
	{
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger<T, U, V>.AddListener(eventType, handler);
		events.Add(eventType);
	}
	public void AddListener<T, U, V, K>(string eventType, Callback<T, U, V, K> handler)
	{
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger<T, U, V, K>.AddListener(eventType, handler);
		events.Add(eventType);
	}
	public void AddListener<T, U, V, K, Z>(string eventType, Callback<T, U, V, K, Z> handler)
	{
		if (events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Already exists", eventType));
			return;
		}
		Messenger<T, U, V, K, Z>.AddListener(eventType, handler);
		events.Add(eventType);
	}

	public void RemoveListener(string eventType, Callback handler)
	{
		// An unknown name returns before reaching Messenger, so nothing is removed.
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}
	public void RemoveListener<T>(string eventType, Callback<T> handler)
	{
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger<T>.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}
	public void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
	{
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger<T, U>.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}
	public void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
	{
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger<T, U, V>.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}
	public void RemoveListener<T, U, V, K>(string eventType, Callback<T, U, V, K> handler)
	{
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger<T, U, V, K>.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}
	public void RemoveListener<T, U, V, K, Z>(string eventType, Callback<T, U, V, K, Z> handler)
	{
		if (!events.Contains(eventType))
		{
			Debug.LogError(string.Format("{0} Does not exist", eventType));
			return;
		}
		Messenger<T, U, V, K, Z>.RemoveListener(eventType, handler);
		events.Remove(eventType);
	}

	void OnDestroy()
	{
		// Release runs before the check so subclasses can remove their listeners there and avoid
		// the error report.
		Release();
		CheckEvents();
	}

	/// <summary>
	/// Logs an error banner, each leftover name, and a closing banner; an empty record logs
	/// nothing.
	/// </summary>
	public void CheckEvents()
	{
		if (events.Count > 0)
		{
			Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
			foreach (string item in events)
			{
				Debug.Log(item);
			}
			Debug.LogError(string.Format("Script {0} events still has something  ===========", GetType().Name));
		}
	}

	/// <summary>
	/// Every subclass must implement Release, even as an empty method, because it is called on
	/// destroy.
	/// </summary>
	public abstract void Release();
}
