/*
 * Each time the dialog is enabled, fills two texts with the stored partner name from
 * rev_love_wife, with its first letter capitalized.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Marriage : MonoBehaviour
{
	private void OnEnable()
	{
		this.setTexts();
	}

	public void setTexts()
	{
		this.wife = this.uppercaseFirst(PlayerPrefs.GetString("rev_love_wife", string.Empty));
		this.texts[0].text = "You are now a team of two. Hope " + this.wife + " and you will have a long and happy life together.";
		this.texts[1].text = "Sir, " + this.wife + " and you are a great couple. ";
	}

	/// <summary>
	/// Uppercases only the first character, e.g. "abc" becomes "Abc". Null or empty input is
	/// returned as it is.
	/// </summary>
	private string uppercaseFirst(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return s;
		}
		char[] chars = s.ToCharArray();
		chars[0] = char.ToUpper(chars[0]);
		return new string(chars);
	}

	public Text[] texts;

	private string wife;
}
