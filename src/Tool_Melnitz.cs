/*
 * On enable, puts a thank-you with the saved name, or a default, into the first child's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_Melnitz : MonoBehaviour
{
	void OnEnable()
	{
		Text text_end = transform.GetChild(0).GetComponent<Text>();
		text_end.text = "Thanks, " + PlayerPrefs.GetString("friendshipJanine","Miss Melnitz");
	}
}
