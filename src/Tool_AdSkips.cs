/*
 * Shows either an ad-skip toggle labelled with the stored skip count or a watch-an-ad label, and
 * saves the toggle choice in PlayerPrefs. Enabling refreshes the labels at once, then every 0.2
 * seconds while the toggle is on; disabling cancels the repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_AdSkips : MonoBehaviour
{
	public Helper2 helper;
	public GameObject go_toggle;
	public Toggle toggle;
	public Text text_toggle;
	public Text text_watch;
	public bool small;
	public bool hideWatch;

	private void Start()
	{
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}
	private void OnEnable()
	{
		updateText();
		InvokeRepeating("invokeText",0.0f,0.2f);
	}
	private void OnDisable()
	{
		CancelInvoke();
	}

	public void toggleChanged(bool newValue)
	{
		// The value is stored inverted: on saves 0 and off saves 1, so a missing key reads as on.
		if (newValue)
		{
			print("toggleChanged_adSkips to true");
			PlayerPrefs.SetInt("settings_adSkips",0);
		}
		else
		{
			print("toggleChanged_adSkips to false");
			PlayerPrefs.SetInt("settings_adSkips",1);
		}
	}
	public void invokeText()
	{
		if (toggle.isOn)
		{
			updateText();
		}
	}
	public void updateText()
	{
		int adSkips = PlayerPrefs.GetInt("adskips", 0);
		if (adSkips > 0)
		{
			go_toggle.SetActive(true);
			text_watch.gameObject.SetActive(false);
			if (!small)
			{
				text_toggle.text = "Use Ad Skip (" + adSkips + ")";
			}
			else
			{
				text_toggle.text = "Use Ad\nSkip (" + adSkips + ")";
			}
			// This uses the same encoding as toggleChanged, so a saved 0 or no saved value turns
			// the toggle on.
			if(PlayerPrefs.GetInt("settings_adSkips", 0) == 0)
			{
				toggle.isOn = true;
			}
			else
			{
				toggle.isOn = false;
			}
		}
		else
		{
			go_toggle.SetActive(false);
			// When hideWatch is set, the watch label keeps whatever active state it already had.
			if (!hideWatch)
			{
				text_watch.gameObject.SetActive(true);
				if (!small)
				{
					text_watch.text = "Watch an ad";
				}
				else
				{
					text_watch.text = "Watch\nan ad";
				}
			}
		}
	}
}
