using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Which direction to animate the tween.
	/// </summary>
	 
	public enum Direction
	{
		/// <summary>
		/// Play the animation backwards.
		/// </summary>
		Reverse = -1,
		
		/// <summary>
		/// Toggle between forward and reverse each time the animation is played. So if it's played forward, it then plays in reverse.
		/// </summary>
		
		Toggle = 0,
		
		/// <summary>
		/// Play the animation forward.
		/// </summary>
		
		Forward = 1,
	}
	
	/// <summary>
	/// What to do with the object when the animation finishes.
	/// </summary>
	 
	public enum DisableCondition
	{
		/// <summary>
		/// After play in reverse the object is usually disabled, otherwise nothing will happen.
		/// </summary>
		
		DisableAfterReverse = -1,
		
		/// <summary>
		/// Do nothing.
		/// </summary>
		
		DoNotDisable = 0,
		
		/// <summary>
		/// After play forward the object is usually disabled, otherwise nothing will happen.
		/// </summary>
		
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// What to do with the object if it's disabled when the animation finishes.
	/// </summary>
	 
	public enum EnableCondition
	{
		
		/// <summary>
		/// Do nothing when the animation starts.
		/// </summary>
		
		DoNothing = 0,
		
		/// <summary>
		/// If the animation finishes while the object is disabled, the object gets enabled first, and the animation plays afterwards.
		/// </summary>
		
		EnableThenPlay = 1,
	}
}
