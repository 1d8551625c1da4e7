/*
 * Picks a font and letter spacing for this object's UILabel once, in Start, from its flags and the
 * current language. Number labels use Impact, and Chinese text uses a Chinese font with spacing 2.
 * Other titles use Impact, and all remaining text uses DejaVu Sans.
 */
using UnityEngine;

public class LabelControl : MonoBehaviour 
{
	UILabel label;
	Font font;
	public bool isTitle;
	public bool isNuml;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start () 
	{
		if(isNuml)
		{
			font = MonoSingleton<LoadData>.inst.GetFont("Impact");
			label.fontStyle = FontStyle.Normal;
			label.spacingX = 0;
		}
		else
		{
			label.fontStyle = FontStyle.Normal;
			// Language is checked before isTitle, so Chinese titles also get the Chinese font.
			if(LanguageManager.inst.language == SystemLanguage.Chinese)
			{
				font = MonoSingleton<LoadData>.inst.GetFont("FZZhengHeiS-B-GB");
				label.spacingX = 2;
			}
			else if(isTitle)
			{
				font = MonoSingleton<LoadData>.inst.GetFont("Impact");
				label.spacingX = 0;
			}
			else
			{
				font = MonoSingleton<LoadData>.inst.GetFont("DejaVu Sans");
				label.spacingX = 0;
			}
		}
		label.trueTypeFont = font;
	}
}
