/*
 * Declares void-returning callback delegates for zero to five arguments and an interface through
 * which an object exposes visibility state and a parent-invalidation hook.
 */
using UnityEngine;

#region Callbacks
/// <summary>
/// Callback function -- Standard types
/// </summary>
public delegate void Callback();
/// <summary>
/// C# tells these overloads apart by type-argument count.
/// </summary>
public delegate void Callback<T>( T arg1 );
public delegate void Callback<T, U>( T arg1, U arg2 );
public delegate void Callback<T, U, V>( T arg1, U arg2, V arg3 );
public delegate void Callback<T, U, V, K>( T arg1, U arg2, V arg3, K arg4 );
public delegate void Callback<T, U, V, K, Z>( T arg1, U arg2, V arg3, K arg4, Z arg5 );
#endregion

public interface IVisibilityBinding
{
	bool Visible { get; }
	bool ObjectVisible { get; }
	bool ComponentVisible { get; }
	void InvalidateParent();
}
