/*
 * On each enable, exactly one outfit image is shown, picked from helper's seasonal flags.
 * Halloween wins over Christmas, and the normal image is used otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_AvatarOutfits : MonoBehaviour
{
	public Helper2 helper;
	public GameObject image_normal;
	public GameObject image_halloween;
	public GameObject image_christmas;

	private void OnEnable()
	{
		// The helper is looked up only when none was assigned, so an inspector reference is kept.
		if(helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		disableAllOutits();
		if(helper.halloweenActive)
		{
			image_halloween.SetActive(true);
		}
		else if(helper.christmasActive)
		{
			image_christmas.SetActive(true);
		}
		else
		{
			image_normal.SetActive(true);
		}
	}
	private void disableAllOutits()
	{
		image_normal.SetActive(false);
		image_halloween.SetActive(false);
		image_christmas.SetActive(false);
	}
}
