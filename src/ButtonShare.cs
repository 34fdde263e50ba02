/*
 * Shares the saved best score and a link through NativeShare, adding that component on first use.
 */
using UnityEngine;


public class ButtonShare : TalroDorButtonBase
{


	public Texture2D textureForPost;
	public string URL = "http://studio.example"; 
	
	public override void OnClicked()
	{
		int best = PlayerPrefs.GetInt("BEST_SCORE");
		string text = "My best score: " + best + ". Get it for free: " + URL;

		NativeShare shareScript = GetComponent<NativeShare>();
		if (shareScript == null)
		{
			gameObject.AddComponent<NativeShare>();
		}
		// Fetched again because the component added above was not assigned to shareScript.
		shareScript = GetComponent<NativeShare>();
		shareScript.Share("COLOR SWIPE", string.Empty, URL, text);
	}
}
