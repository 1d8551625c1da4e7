/*
 * Plays the shared click sound through AudioManager each time this object receives NGUI's OnClick
 * message.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour 
{
	void OnClick()
	{
		MonoSingleton<AudioManager>.inst.PlayClickSound();
	}
}
