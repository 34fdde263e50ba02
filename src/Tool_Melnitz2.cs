using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On enable, sets this Text to the template with every # replaced by the saved name.
/// </summary>
public class Tool_Melnitz2 : MonoBehaviour
{
	public string text;
	void OnEnable()
	{
		Text text_tmp = GetComponent<Text>();
		text_tmp.text = text.Replace("#",PlayerPrefs.GetString("friendshipJanine","Miss Melnitz"));
	}
}
