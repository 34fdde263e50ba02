/*
 * Shows which version is available. On Android, openStore opens the app's store page by its bundle
 * identifier, and the dialog closes on every platform.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_NewVersion : MonoBehaviour
{
	public void setContent(string newVersion)
	{
		this.text_header.text = "Version " + newVersion + " available";
	}

	public void openStore()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
		}
		base.gameObject.SetActive(false);
	}

	public Text text_header;
}
