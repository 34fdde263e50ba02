/*
 * When event_boost is 1, every "100" in this Text becomes "150" on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_EventBoostText : MonoBehaviour
{
	void OnEnable()
	{
		if(PlayerPrefs.GetInt("event_boost",0) == 1)
		{
			GetComponent<Text>().text = GetComponent<Text>().text.Replace("100","150");
		}
	}
}
