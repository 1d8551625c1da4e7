/*
 * Shows floating gold and diamond pickup labels. Each Show call stops any animation still running
 * for that currency and starts it again. The sprite appears at the origin, fully opaque, with the
 * given text, and holds for one second. Over about one more second it rises 20 units while fading
 * out, and then it is hidden. Both sprites start hidden in Awake.
 */
using UnityEngine;
using System.Collections;

public class TextPanel : MonoSingleton<TextPanel> 
{
	public UISprite goldSprite;
	public UILabel goldText;

	public UISprite diamondSprite;
	public UILabel diamondText;

	// Use this for initialization
	void Awake () 
	{
		goldSprite.gameObject.SetActive(false);
		diamondSprite.gameObject.SetActive(false);
	}
	
	public void ShowGold(string val)
	{
		// The string form of StartCoroutine is used so that StopCoroutine by name can cancel the
		// previous run.
		StopCoroutine("ShowGold_Ienum");
		StartCoroutine("ShowGold_Ienum", val);
	}

	IEnumerator ShowGold_Ienum(string val)
	{
		audio.Play();
		float needTime = 1;
		float passTime = 0;

		goldSprite.gameObject.SetActive(true);
		goldSprite.alpha = 1;
		goldSprite.transform.localPosition = Vector3.zero;
		goldText.text = val;
		yield return new WaitForSeconds(1);
		while(passTime < needTime)
		{
			float lep = passTime / needTime;
			float y = Mathf.Lerp(0, 20, lep);
			goldSprite.transform.localPosition = new Vector3(0, y, 0);
			goldSprite.alpha = 1 - lep;
			// Both the one-second hold and the fade use scaled time, so they pause while
			// Time.timeScale is 0.
			passTime += Time.deltaTime;
			yield return null;
		}
		goldSprite.gameObject.SetActive(false);
	}


	public void ShowDiamond(string val)
	{
		// Unlike gold, the diamond sound plays here, before the coroutine restarts. Both use this
		// object's AudioSource.
		audio.Play();
		StopCoroutine("ShowDiamond_Ienum");
		StartCoroutine("ShowDiamond_Ienum", val);
	}
	
	IEnumerator ShowDiamond_Ienum(string val)
	{
		float needTime = 1;
		float passTime = 0;

		diamondSprite.gameObject.SetActive(true);
		diamondSprite.alpha = 1;
		diamondSprite.transform.localPosition = Vector3.zero;
		diamondText.text = val;
		yield return new WaitForSeconds(1);
		while(passTime < needTime)
		{
			float lep = passTime / needTime;
			float y = Mathf.Lerp(0, 20, lep);
			diamondSprite.transform.localPosition = new Vector3(0, y, 0);
			diamondSprite.alpha = 1 - lep;
			passTime += Time.deltaTime;
			yield return null;
		}
		diamondSprite.gameObject.SetActive(false);
	}

	public override void Release()
	{

	}
}
